/*
 * Keeps the player's inventory as a list of InventorySlot records, each paired with a UI object
 * created under parentForSlot. Adding reads the name and icon from the item's IInteractable;
 * removing deletes the first slot with a matching name. Both show a notification. UI objects are
 * named by their list index, and removal renames the remaining ones. The first Inventory whose
 * Start runs becomes Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Менеджер персонального инвентаря игрока
/// </summary>
public class Inventory : MonoBehaviour
{
	//singleton
	public static Inventory Instance;
	[SerializeField] private List<InventorySlot> listObjects = new();
	[SerializeField] private Transform parentForSlot;
	[SerializeField] private GameObject prefabInventoryItem;
	/// <summary>
	/// Equals the number of slots and supplies the name of the next UI object.
	/// </summary>
	private int _countSlot;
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
	/// Метод для добавления предмета
	/// </summary>
	public void AddItemInventory(GameObject ObjectItem)
	{
		var slotUI = Instantiate(prefabInventoryItem, parentForSlot);
		slotUI.name = _countSlot.ToString();
		// ObjectItem must carry an IInteractable. Its SpriteInventory is used when set; otherwise
		// the item's SpriteRenderer sprite is used.
		slotUI.GetComponent<Image>().sprite =
			ObjectItem.GetComponent<IInteractable>().SpriteInventory == null
				? ObjectItem.GetComponent<SpriteRenderer>().sprite
				: ObjectItem.GetComponent<IInteractable>().SpriteInventory;
		var itemName = ObjectItem.GetComponent<IInteractable>().Name;
		var slotImage = ObjectItem.GetComponent<IInteractable>().SpriteInventory == null
			? ObjectItem.GetComponent<SpriteRenderer>().sprite
			: ObjectItem.GetComponent<IInteractable>().SpriteInventory;
		var newSlot = new InventorySlot
			{ ObjectName = itemName, ObjectUI = slotUI, ObjectImage = slotImage };
		listObjects.Add(newSlot);
		_countSlot++;
		NotificationManager.Instance.ShowNotification($"Предмет \"{itemName}\" добавлен в инвентарь");
	}

	/// <summary>
	/// Метод для перерисовывание индексов объектов, когда элементы удаляются
	/// </summary>
	private void RedrawUIInventory(int exception)
	{
		// Example: with names 0, 1, 2, 3 and index 1 being removed, the remaining objects become
		// 0, 1, 2.
		var count = 0;
		for (var i = 0; i < listObjects.Count; i++)
		{
			if (i != exception)
			{
				listObjects[i].ObjectUI.name = count.ToString();
				count++;
			}
		}
	}

	/// <summary>
	/// Метод для поиска объекта в инвентаре для удаления
	/// </summary>
	public bool FindItemInInventory(string itemName)
	{
		// Looks for an exact name match. Adding does not check for duplicates, so several slots
		// can share a name.
		foreach (var slot in listObjects)
		{
			if (slot.ObjectName == itemName)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Метод для удаления элемента
	/// </summary>
	public void RemoveItemInventory(string itemName)
	{
		for (var i = 0; i < listObjects.Count; i++)
		{
			if (listObjects[i].ObjectName == itemName)
			{
				// Renaming runs before RemoveAt, which is why the index being removed has to be
				// skipped.
				RedrawUIInventory(i);
				Destroy(listObjects[i].ObjectUI);
				_countSlot--;
				listObjects.RemoveAt(i);
				NotificationManager.Instance.ShowNotification($"Предмет \"{itemName}\" удалён из инвентаря");
				// Only the first matching slot is removed.
				break;
			}
		}
	}
}


[Serializable]
public class InventorySlot
{
	/// <summary>
	/// The key used by both the find and remove methods.
	/// </summary>
	public string ObjectName;
	public Sprite ObjectImage;
	public GameObject ObjectUI;
}
