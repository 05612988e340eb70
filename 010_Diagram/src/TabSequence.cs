/// <summary>
/// Marker record that formats values with its StringTable pattern and serializes as a zeroed array
/// of wuu() bytes starting with 9.
/// </summary>
sealed class TabSequence : MarkerRecord5
{
    public TabSequence()
    {
    }

    public override string FormatText(params string[] values)
    {
        return string.Format(StringTable.GetString2(-231374504), values);
    }

    public override byte[] SerializeBytes()
    {
        byte[] array = new byte[this.wuu()];
        array[0] = 9;
        return array;
    }
}
