/// <summary>
/// Font metrics record: version, weight, width, ascender, descender and line gap.
/// </summary>
internal sealed class FontMetricsTable2 : RecordBase
{
    private ushort _version;
    private ushort _weight;
    private ushort _width;
    private short _ascender, _descender, _lineGap;

    internal ushort GetVersion() => _version;

    internal void SetVersion(ushort value) => _version = value;

    /// <summary>
    /// Weight has no setter here; only ReadFields assigns it.
    /// </summary>
    internal ushort GetWeight() => _weight;

    internal ushort GetWidth() => _width;

    internal void SetWidth(ushort value) => _width = value;

    internal short GetAscender() => _ascender;

    internal void SetAscender(short value) => _ascender = value;

    internal short GetDescender() => _descender;

    internal void SetDescender(short value) => _descender = value;

    internal short GetLineGap() => _lineGap;

    internal void SetLineGap(short value) => _lineGap = value;

    /// <summary>
    /// Reads nine 16-bit values in fixed order. The third, fifth and sixth are read and discarded
    /// only to keep the position.
    /// </summary>
    protected override void ReadFields(System.IO.BinaryReader reader)
    {
        SetVersion(reader.ReadUInt16());
        _weight = reader.ReadUInt16();
        _ = reader.ReadUInt16();
        SetWidth(reader.ReadUInt16());
        _ = reader.ReadUInt16();
        _ = reader.ReadUInt16();
        SetAscender(reader.ReadInt16());
        SetDescender(reader.ReadInt16());
        SetLineGap(reader.ReadInt16());
    }

    /// <summary>
    /// Writes the same nine-value layout, putting the constants 1, 15 and 0 in the discarded slots.
    /// A read followed by a write therefore does not keep those three values.
    /// </summary>
    protected override void WriteFields(System.IO.BinaryWriter writer)
    {
        writer.Write(GetVersion());
        writer.Write(GetWeight());
        writer.Write((short)1);
        writer.Write(GetWidth());
        writer.Write((ushort)15);
        writer.Write((ushort)0);
        writer.Write(GetAscender());
        writer.Write(GetDescender());
        writer.Write(GetLineGap());
    }
}
