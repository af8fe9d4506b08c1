/*
 * Moves the player between the game room and a boss room behind a fade, swapping which health
 * display is shown. It switches the boss and its attack objects on for the fight and off
 * afterwards. A single instance is kept in the static Instance so other code can trigger the
 * moves.
 */
using UnityEngine;

public class MoveMainCharacter : MonoBehaviour
{
    [SerializeField] private GameObject attackController;
    [SerializeField] private GameObject attackList;
    [SerializeField] private GameObject boss;
    [SerializeField] private GameObject healthController;
    [SerializeField] private GameObject healthProgressBarController;
    [SerializeField] private GameObject healthBossProgressBarController;
    [SerializeField] private GameObject mainCharacter;
    [SerializeField] private Transform bossRoom; //позиция главного героя
    [SerializeField] private Transform gameRoom;
    [SerializeField] private Animator fadeTransition; //для перехода перед перемещением

    public static MoveMainCharacter Instance { get; private set; } //ссылка на другие скрипты

    private void Awake()
    {
        // A second instance destroys itself and returns before it can replace Instance.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    public void MoveToBossRoom()
    {
        fadeTransition.SetTrigger("Transition");
        mainCharacter.transform.position = bossRoom.position;
        healthController.SetActive(false);
        healthProgressBarController.SetActive(true);
        healthBossProgressBarController.SetActive(true);
        boss.SetActive(true);
        attackController.SetActive(true);
        attackList.SetActive(true);
    }

    public void MoveFromBossRoom()
    {
        fadeTransition.SetTrigger("Transition");
        mainCharacter.transform.position = gameRoom.position;
        // Resets the character's scale to the default on the way out, whatever it was set to in
        // the boss room.
        mainCharacter.transform.localScale = Vector3.one;
        // The boss and its health bar are deactivated here, as entry activates them.
        healthController.SetActive(true);
        healthProgressBarController.SetActive(false);
        healthBossProgressBarController.SetActive(false);
        boss.SetActive(false);
        attackController.SetActive(false);
        attackList.SetActive(false);
    }
}
