/*
 * Picks one of four endings when the object is enabled, using the affinity value, the
 * experiment-details flag and whether two named items are in the inventory. The matching boss
 * dialogue object is activated, a notification is shown and the end text is filled in. The
 * conditions are checked in order from first to fourth, and the first match wins.
 */
using TMPro;
using UnityEngine;

//скрипт для определения концовок
//Где это использовать: 
//GameOvs на последнем уровне с откидываением на стартовую позицию с уровнем affinity

public class Endings : MonoBehaviour
{
    [SerializeField] private GameObject bossDialogueOne;
    [SerializeField] private GameObject bossDialogueTwo;
    [SerializeField] private GameObject bossDialogueThree;
    [SerializeField] private GameObject bossDialogueFour;
    [SerializeField] private TMP_Text endText;

    private int empathy;
    private bool isDetailsExperiment;
    private bool isFindInstruction;
    private bool isFindBomb;

    private void OnEnable()
    {
        CheckEndings();
    }

    /// <summary>
    /// All four inputs are read fresh each time the object is enabled, so the result follows the
    /// state at that moment.
    /// </summary>
    private void CheckEndings()
    {
        empathy = AffinityService.Instance.GetAffinity();
        isDetailsExperiment = MainCharacterParameters.Instance.DetailsExperiment;
        isFindInstruction = Inventory.Instance.FindItemInInventory("Инструкция к взрывчатке");
        isFindBomb = Inventory.Instance.FindItemInInventory("Взрывчатка");

        // 1 Концовка: Высок уровень эмпатии (>= 80) И нашёл инструкцию И взрывчатку
        if (empathy >= 80 && isFindBomb && isFindInstruction)
        {
            // Needs both inventory items, and the experiment flag is not consulted here. Example:
            // affinity 90 with both items gives this ending even if the details flag is false.
            bossDialogueOne.SetActive(true);
            NotificationManager.Instance.ShowNotification("Доступна первая концовка");
            endText.text = "Тучи пепла еще неделю падали на город. " +
                           "Местные газеты писали о трагическом пожаре в заброшенной больнице. Но в ту ночь " +
                           "многие горожане видели над руинами странное свечение. Эмма покинула город, неся в себе " +
                           "тяжесть сделанного выбора и тихую радость выполненного долга.";
        }
        // 2 Концовка: Высок уровень эмпатии (>= 50) И нашёл детали об эксперименте
        else if (empathy >= 50 && isDetailsExperiment)
        {
            // Reached only when the first ending failed, so it also covers affinity of 80 or more
            // without both items. Example: affinity 60 with the details flag set lands here, while
            // affinity 60 without it falls through to the third.
            bossDialogueTwo.SetActive(true);
            NotificationManager.Instance.ShowNotification("Доступна вторая концовка");
            endText.text = "Тело Эммы нашли в руинах кабинета. Ее лицо было удивительно спокойным. " +
                           "А в приюте для бездомных животных в тот день родился щенок с поразительно умным, " +
                           "почти человеческим взглядом. Он сразу подошел к старушке-смотрительнице и положил голову ей на колени.";
        }
        // 3 Концовка: Средний уровень эмпатии (>= 30)
        else if (empathy >= 30)
        {
            bossDialogueThree.SetActive(true);
            NotificationManager.Instance.ShowNotification("Доступна третья концовка");
            endText.text = "Эмма покинула дымящиеся руины, не оглядываясь. Новая жизнь началась " +
                           "с чистого листа, но по ночам ее будило эхо колыбельной. Она стала бояться зеркал — " +
                           "в собственном отражении ей иногда чудились чьи-то печальные, любящие глаза. Больница исчезла с лица " +
                           "земли, но её тень навсегда легла на душу выжившей.";
        }
        // 4 Концовка: Низкий уровень эмпатии (иначе) - игра не учитывает
        else
        {
            // Any affinity below 30 ends here, for example 20, whatever the items and flag.
            bossDialogueFour.SetActive(true);
            NotificationManager.Instance.ShowNotification("Доступна четвертая концовка");
            endText.text = "Эмма выбежала за ворота, когда первый взрыв сотряс фундамент. " +
                           "Она не оглядывалась, пока не оказалась в другом городе. Но теперь она спит при свете и " +
                           "вздрагивает от шума шагов за дверью. Больница сгорела, но её тени прочно поселились в углах " +
                           "ее новой квартиры — тихие, неподвижные и всегда смотрящие.";
        }
    }
}
