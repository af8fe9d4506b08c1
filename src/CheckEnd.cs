using UnityEngine;

//Проверка боссУровень 2 на получение деталей об эксперементе и о взрывчатке
//Где это использовать:
//Добавить на объект с боссом второго этапа за пределами колайдера боя с боссом

public class CheckEnd : MonoBehaviour
{
    public GameObject bomb;
    public GameObject instrustion;

    /// <summary>
    /// Adds both boss-stage items; the ending check looks them up by their inventory names.
    /// </summary>
    public void CheckOne()
    {
        Inventory.Instance.AddItemInventory(bomb);
        Inventory.Instance.AddItemInventory(instrustion);
    }

    public void CheckTwo()
    {
        MainCharacterParameters.Instance.DetailsExperiment = true;  
    }
}
