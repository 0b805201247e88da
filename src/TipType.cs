/// <summary>
/// Buttons of a tip: Confirm has one button, ConfirmCancle a confirm and a cancel button.
/// </summary>
public enum TipType
{
    Confirm,
    ConfirmCancle
}
