/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal sealed class StringValue3 : ExceptionWrapper
{
    private string value;

    public StringValue3(string value)
    {
        this.value = value;
    }

    /// <summary>
    /// GetValue and GetValue4 return the same field, the first typed as object for the base
    /// override and the second as string; SetValue replaces it.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetValue()
    {
        return this.value;
    }

    public string GetValue4()
    {
        return this.value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }
}
