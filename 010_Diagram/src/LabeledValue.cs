/// <summary>
/// Groups an integer code, a text and an arbitrary value in public mutable fields; HasText is false
/// when the text is null or empty.
/// </summary>
internal sealed class LabeledValue
{
    #region Internal Constructors

    internal LabeledValue(int code, string text, object value)
    {
        this.code = code;
        this.text = text;
        this.value = value;
    }

    #endregion

    #region Internal Methods

    internal bool HasText()
    {
        return text != null && text.Length > 0;
    }

    #endregion

    #region Internal Fields

    internal int code;
    internal string text;
    internal object value;

    #endregion
}
