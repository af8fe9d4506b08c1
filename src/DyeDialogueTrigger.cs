/// <summary>
/// Offers the inherited dialogue only while the player lacks the nameNeedObject item, the trigger
/// is enabled, a dialogue exists, and any movement component is enabled.
/// </summary>
public class DyeDialogueTrigger : DialogueTrigger
{
    readonly string nameNeedObject = "Растворитель";

    public override bool CanInteract()
    {
        return !HasSolvent() && this.enabled &&
            dialogue != null &&
            (this.MainCharacterMovement == null || this.MainCharacterMovement.enabled);
    }

    private bool HasSolvent()
    {
        return Inventory.Instance.FindItemInInventory(nameNeedObject);
    }
}
