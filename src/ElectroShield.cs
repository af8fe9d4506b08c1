/*
 * Runs a ward puzzle in which each button toggles one ward door through buttonToDoor, and at most
 * two buttons can be on at once. Opening or closing a door updates its sprite and the item in that
 * ward, and each ghost is shown only while its ward's door is open. When a door opens and at least
 * two doors are open, a ghost may step into a neighbouring ward that is open and empty. Buttons,
 * sprite lists, doors, items and ghost points are indexed in parallel, so their lengths must cover
 * the indices used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class DoorWard
{
    public bool DoorIsOpen = false;
    public SpriteRenderer DoorSprite;
}

/// <summary>
/// ButtonIsActive starts true, so every button is counted as on until it is pressed off.
/// </summary>
[System.Serializable]
public class ElectroButton
{
    public Image ButtonImage;
    public bool ButtonIsActive = true;
}

public class ElectroShield : MonoBehaviour
{
    [Header("Кнопки управления")]
    [SerializeField] private List<Sprite> buttonsOn = new List<Sprite>();
    [SerializeField] private List<Sprite> buttonsOff = new List<Sprite>();
    [SerializeField] private List<ElectroButton> buttons = new List<ElectroButton>();

    [Header("Двери от палат")]
    [SerializeField] private Sprite doorIsClose;
    [SerializeField] private Sprite doorIsOpen;
    [SerializeField] private List<DoorWard> doors = new List<DoorWard>();

    [Header("Вещи в палатах")]
    [SerializeField] private List<GameObject> itemsInWards = new List<GameObject>();

    [Header("Призраки в палатах")]
    [SerializeField] private List<GhostInWard> ghosts = new List<GhostInWard>();
    public List<Transform> ghostPoints = new List<Transform>();

    /// <summary>
    /// Maps each button index to a door index, so button 0 drives door 2, button 1 drives door 0
    /// and button 2 drives door 1.
    /// </summary>
    private readonly int[] buttonToDoor = { 2, 0, 1 };
    /// <summary>
    /// Lists the wards each ward borders for ghost moves: ward 1 borders 0 and 2, and wards 0 and 2
    /// border only 1.
    /// </summary>
    private readonly List<int>[] ghostNeighbors = new List<int>[]
    {
        new List<int>{ 1 },
        new List<int>{ 0, 2 },
        new List<int>{ 1 },
    };

    private int ActiveButtonsCount()
    {
        int count = 0;
        foreach (var b in buttons)
            if (b.ButtonIsActive) count++;
        return count;
    }

    public void PressButton(int index)
    {
        if (buttons[index].ButtonIsActive)
        {
            SetButtonState(index, false);
            InteractDoor(false, index);
        }
        else
        {
            // A button can always be turned off, but turning one on is refused when two are
            // already on.
            if (ActiveButtonsCount() >= 2)
            {
                NotificationManager.Instance.ShowNotification("Одновременно можно открыть только две палаты!");
            }
            else
            {
                SetButtonState(index, true);
                InteractDoor(true, index);
            }
        }
    }

    private void SetButtonState(int index, bool active)
    {
        buttons[index].ButtonIsActive = active;
        buttons[index].ButtonImage.sprite = active ? buttonsOn[index] : buttonsOff[index];
    }

    public void InteractDoor(bool open, int buttonIndex)
    {
        // The button index is translated first, so index 0 acts on doors[2] and itemsInWards[2].
        int doorIndex = buttonToDoor[buttonIndex];
        doors[doorIndex].DoorIsOpen = open;
        doors[doorIndex].DoorSprite.sprite = open ? doorIsOpen : doorIsClose;

        if (itemsInWards[doorIndex] != null)
            itemsInWards[doorIndex].SetActive(open);

        // Ghost moves are checked only on opening, and before visibility is refreshed, so a moved
        // ghost appears in its new ward.
        if (open)
            CheckOpenDoors(doorIndex);

        CheckGhostsVisibility();
        NotificationManager.Instance.ShowNotification(open ? "Дверь палаты открылась" : "Дверь палаты закрылась");
    }

    private void CheckGhostsVisibility()
    {
        foreach (var g in ghosts)
        {
            g.GhostObject.SetActive(doors[g.NumberWard].DoorIsOpen);
            // The return point is reset to the ghost's current ward, which WardGhost.StopMove
            // uses.
            g.GhostObject.GetComponent<WardGhost>().SetStartPosition(ghostPoints[g.NumberWard]);
        }
    }

    public void CheckOpenDoors(int openedDoor)
    {
        List<int> openDoors = new List<int>();
        for (int i = 0; i < doors.Count; i++)
            if (doors[i].DoorIsOpen)
                openDoors.Add(i);
        if (openDoors.Count < 2)
            return;

        // Only the first open ward that holds a ghost, in door order, goes to MoveGhost, and the
        // loop ends there even if that ghost cannot move.
        foreach (int door in openDoors)
        {
            foreach (var g in ghosts)
            {
                if (g.NumberWard == door)
                {
                    MoveGhost(door);
                    return;
                }
            }
        }
    }

    public void MoveGhost(int doorIndex)
    {
        GhostInWard ghost = ghosts.Find(g => g.NumberWard == doorIndex);
        if (ghost == null)
            return;

        foreach (int nextWard in ghostNeighbors[doorIndex])
        {
            bool isDoorOpen = doors[nextWard].DoorIsOpen;
            // A neighbour qualifies only when its door is open and no ghost occupies it. For
            // example, with doors 0 and 1 open and a ghost in ward 1, the ghost moves to ward 0.
            bool isAnyGhostInThisWard = ghosts.Exists(g => g.NumberWard == nextWard);
            if (isDoorOpen && !isAnyGhostInThisWard)
            {
                ghost.NumberWard = nextWard;
                // The start position is updated along with the transform, so a later StopMove
                // returns the ghost to this new ward.
                ghost.GhostObject.transform.position = ghostPoints[nextWard].position;
                ghost.GhostObject.GetComponent<WardGhost>().SetStartPosition(ghostPoints[nextWard]);
                return;
            }
        }
    }
}

[System.Serializable]
public class GhostInWard
{
    public int NumberWard;
    public GameObject GhostObject;
}
