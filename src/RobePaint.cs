public class RobePaint : RobeChanger
{
    /// <summary>
    /// Paint also needs the player to be in the white robe.
    /// </summary>
    public override bool CanInteract()
    {
        RobeTypes robeTypeMain = MainCharacterParameters.Instance.GetRobeType();
        return robeTypeMain != robeType && robeTypeMain == RobeTypes.White;
    }
}
