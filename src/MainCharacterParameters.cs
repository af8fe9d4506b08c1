/*
 * Keeps the main character's state in one shared, lazily created instance: robe type, generator
 * flag, current floor and an experiment flag, with robe changes broadcast to subscribers.
 */
using System;

public class MainCharacterParameters
{
    private static MainCharacterParameters _instance;
    private RobeTypes _robeType;
    
    private bool onGenerator;
    public static MainCharacterParameters Instance => _instance ?? (_instance = new MainCharacterParameters());
    public Action<RobeTypes> OnRobeChanged;
    public bool DetailsExperiment;

    public void SetRobe(RobeTypes robeType)
    {
        _robeType = robeType;
        // Subscribers run before any notification, and are called even when the robe type is
        // unchanged.
        OnRobeChanged?.Invoke(_robeType);
        if (robeType == RobeTypes.White)
            NotificationManager.Instance.ShowNotification("Вы нашли рубашку");
        else if (robeType == RobeTypes.Blue)
            NotificationManager.Instance.ShowNotification("Цвет рубашки теперь синий");
    }

    public void SetOnGenerator()
    {
        // Nothing shown here ever sets this flag back to false.
        onGenerator = true;
    }
    
    public RobeTypes GetRobeType()
    {
        return _robeType;
    }
    
    public bool GetStateGenerator()
    {
        return onGenerator;
    }
    
    public int CurrentFloor = 1;
}
