/// <summary>
/// Holds two strings and a byte array behind plain getters and setters. Because this is a struct,
/// assigning it copies the fields, but both copies still share the same byte array instance.
/// </summary>
internal struct EncodedValues
{
    /// <summary>
    /// The fields are hidden from debugger windows, so inspect them through the getters.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string firstText;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private string secondText;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte[] binaryData;

    public string GetFirstText()
    {
        return firstText;
    }
    public void SetFirstText(string value)
    {
        firstText = value;
    }

    public string GetSecondText()
    {
        return secondText;
    }
    public void SetSecondText(string value)
    {
        secondText = value;
    }

    public byte[] GetBinaryData()
    {
        return binaryData;
    }
    public void SetBinaryData(byte[] value)
    {
        binaryData = value;
    }
}
