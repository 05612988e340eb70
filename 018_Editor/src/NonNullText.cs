/// <summary>
/// Callback holding text, storing a null argument as an empty string.
/// </summary>
internal sealed class NonNullText : SavingCallbackBase {
    private string text;

    internal NonNullText(string value) {
        text = value == null ? string.Empty : value;
    }
}
