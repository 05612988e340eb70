/// <summary>
/// Holds a mutable string label and integer code. The constructor routes both through the public
/// setters, so either can later be replaced in place without validation.
/// </summary>
internal sealed class LabelCodePair
{
    #region Fields

    private string label;
    private int code;

    #endregion Fields
    #region Constructors

    internal LabelCodePair(string label, int code)
    {
        SetLabel(label);
        SetCode(code);
    }

    #endregion Constructors
    #region Methods

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public int GetCode()
    {
        return code;
    }

    public void SetCode(int value)
    {
        code = value;
    }

    #endregion Methods
}
