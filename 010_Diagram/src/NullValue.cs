/// <summary>
/// A marker record whose text is a fixed format string applied to the caller's arguments; it
/// serializes as a zeroed GetLength() buffer with first byte 12.
/// </summary>
sealed class NullValue : MarkerRecord5
{
    public NullValue()
        : base()
    {
    }

    #region Methods

    public override string FormatText(params string[] vArgs)
    {
        return string.Format(StringTable.GetString2(-231385479), vArgs);
    }

    public override byte[] SerializeBytes()
    {
        byte[] b = new byte[GetLength()];
        b[0] = (byte)12;
        return b;
    }

    #endregion Methods

}
