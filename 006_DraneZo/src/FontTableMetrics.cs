/// <summary>
/// Groups six unsigned 16-bit metric fields in a value type. ToString appends each field in
/// declared order through its own format string, producing one text that carries all six values.
/// </summary>
internal struct FontTableMetrics
{
    public ushort width;
    public ushort height;
    public ushort ascent;
    public ushort descent;
    public ushort leading;
    public ushort advance;
    /// <summary>
    /// Unset fields keep their default of zero and print as 0.
    /// </summary>
    public override string ToString()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580214333), width);
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580214476), height);
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580214494), ascent);
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580214510), descent);
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580214520), leading);
        stringBuilder.AppendFormat(StringDecoder2.GetString(1580214404), advance);
        return stringBuilder.ToString();
    }
}
