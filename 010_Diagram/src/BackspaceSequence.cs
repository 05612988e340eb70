/// <summary>
/// Marker record that formats values with a StringTable pattern and serializes as a zeroed array of
/// wuu() bytes whose first byte is 8.
/// </summary>
sealed class BackspaceSequence : MarkerRecord5
{
    public BackspaceSequence()
    {
    }

    public override string FormatText(params string[] values)
    {
        return string.Format(StringTable.GetString2(-231419993), values);
    }

    public override byte[] SerializeBytes()
    {
        byte[] array = new byte[this.wuu()];
        array[0] = 8;
        return array;
    }
}
