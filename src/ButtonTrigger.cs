/*
 * Forwards a UI button click, with its configured index and animal name, to the sequence game.
 */
using UnityEngine;

public class ButtonTrigger : MonoBehaviour
{
    public int buttonIndex;
    public string animalName;

    public void OnClick()
    {
        SequenceGame.Instance?.RegisterButtonClick(buttonIndex, animalName);
    }
}
