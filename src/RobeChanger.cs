/*
 * Pickup that gives the player its robeType and is offered only while the player wears a different
 * robe. CanInteract is virtual so subclasses can narrow it.
 */
using UnityEngine;

public class RobeChanger : MonoBehaviour, IInteractable
{
    [SerializeField] protected RobeTypes robeType = RobeTypes.White;

    public void Interact(GameObject interactor, GameObject hint)
    {
        SoundService.Play("ItemPickup");

        MainCharacterParameters.Instance.SetRobe(robeType);
        Destroy(gameObject);
    }

    public virtual bool CanInteract()
    {
        return MainCharacterParameters.Instance.GetRobeType() != robeType;
    }
}
