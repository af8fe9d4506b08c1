/*
 * Collects note sprites and creates a button for each one. AddNotes creates a button and appends
 * it and the sprite to parallel lists. It also names and labels the button with a running counter
 * and wires its click to ShowNote, which shows the sprite at that index in noteImage.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// В этом классе описывается поведение записок
/// </summary>
public class ListNotes : MonoBehaviour
{
	//singleton
	public static ListNotes Instance;
	[Header("Кнопки для записок")]
	[SerializeField]
	private List<GameObject> noteButtons = new();

	[Header("Окно, где находятся кнопки")]
	[SerializeField]
	private Transform parentForButtons;
	[Header("Записки")]
	[SerializeField]
	private List<Sprite> noteTexts = new();
	[SerializeField]
	private GameObject prefabNoteButton;
	[SerializeField]
	private Image noteImage;

	private int _countNote;

	/// <summary>
	/// поиск синглтона
	/// </summary>
	private void Start()
	{
		if (Instance == null)
		{
			Instance = this;
		}
	}

	/// <summary>
	/// Метод для добавления записки
	/// </summary>
	public void AddNotes(Sprite Note)
	{
		var noteButton = Instantiate(prefabNoteButton, parentForButtons);
		noteButtons.Add(noteButton);
		noteTexts.Add(Note);
		noteButton.name = _countNote.ToString();
		// The index is parsed back from the button name at click time. Example: the third note
		// added is named "2" and shows noteTexts[2]. This matches the sprite's position when
		// noteTexts starts empty.
		noteButton.GetComponent<Button>().onClick.AddListener(() => ShowNote(int.Parse(noteButton.name)));
		noteButton.GetComponentInChildren<TMP_Text>().text = "Записка " + _countNote;
		_countNote++;
	}

	/// <summary>
	/// Метод для показа записки
	/// </summary>
	public void ShowNote(int numberNote)
	{
		// The image is enabled on every call, so the first note shown makes it visible.
		noteImage.enabled = true;
		noteImage.sprite = noteTexts[numberNote];
	}
}
