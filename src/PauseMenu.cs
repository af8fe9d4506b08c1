/*
 * Pauses and resumes on the pause input action. It swaps the pause and game UI, freezes or frees
 * the player, and sets GameState and Time.timeScale together. The key is ignored while the journal
 * UI is open, or when the state is neither isGame nor isPause, such as during loading.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject pauseMenuUI;
    [SerializeField] private GameObject gameUI;
    [SerializeField] private GameObject journalUI;
    [SerializeField] private InputActionReference inputActionPause;
    [SerializeField] private MainCharacterMovement mainCharacterMovement;
    private bool gameIsPause = false;

    private void OnEnable()
    {
        inputActionPause.action.Enable();
    }
    private void OnDisable()
    {
        inputActionPause.action.Disable();
    }

    private void Update()
    {
        if (!journalUI.activeSelf)
        {
            if (inputActionPause.action.triggered)
            {
                if (GameState.gameState == State.isGame || GameState.gameState == State.isPause)
                {
                    if (gameIsPause)
                    {
                        ContinueGame();
                    }
                    else
                    {
                        PauseGame();
                    }
                }
            }
        }
    }

    public void ContinueGame()
    {
        pauseMenuUI.SetActive(false);
        gameUI.SetActive(true);

        mainCharacterMovement.enabled = true;

        gameIsPause = false;
        GameState.gameState = State.isGame;

        // A timeScale of 1 makes Time.deltaTime non-zero again, so ghosts and syringes resume
        // moving.
        Time.timeScale = 1;
    }

    private void PauseGame()
    {
        pauseMenuUI.SetActive(true);
        gameUI.SetActive(false);

        mainCharacterMovement.enabled = false;

        gameIsPause = true;
        GameState.gameState = State.isPause;

        // A timeScale of 0 makes Time.deltaTime and the advance of Time.time zero. This halts
        // WardGhost chasing, syringe falls and syringe lifetimes while Update still polls the
        // pause key.
        Time.timeScale = 0;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
