/*
 * Toggles a panel UI on each interaction, freezing the player's movement while it is open. On the
 * first toggle it also plays a scare sound and reveals a ghost object.
 */
using UnityEngine;

public class ElectricalPanelLock : MonoBehaviour, IInteractable
{
   [SerializeField] private GameObject electricalPanelLockUI;
   [SerializeField] private GameObject ghost;
   
   private MainCharacterMovement _mainCharacterMovement;
   private GameObject _hint;
   private bool opened = false;
   private bool appearedGhost = false;
   
   public void Interact(GameObject interactor, GameObject hint)
   {
      if (CanInteract())
      {
         _hint = hint;
         _mainCharacterMovement = interactor.GetComponent<MainCharacterMovement>();
         CastleLock();
      }
   }

   public bool CanInteract()
   {
      return gameObject.activeSelf;
   }

   public void CastleLock()
   { 
      // Each call flips the state, so one Interact opens the panel and the next closes it.
      // Movement and the hint are always set to the inverse of the panel.
      opened = !opened;
      _mainCharacterMovement.enabled = !opened;
      electricalPanelLockUI.SetActive(opened);
      _hint.SetActive(!opened);
      if (!appearedGhost)
      {
         SoundService.Play("FirstFloorLockScary");
         AppearedGhost();
      }

      if (opened)
      {
         SoundService.Play("FirstFloorLockShowPanel");
      }
   }

   public void AppearedGhost()
   {
      appearedGhost = !appearedGhost;
      //Ghost
      ghost.SetActive(true);
   }
}
