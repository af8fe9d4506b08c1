/*
 * Resets the character's floor to 1 and clears DetailsExperiment before reloading Level1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    public void RestartGame()
    {
        MainCharacterParameters.Instance.CurrentFloor = 1;
        MainCharacterParameters.Instance.DetailsExperiment = false;
        SceneManager.LoadScene("Level1");
    }
}
