/// <summary>
/// Mutable holder for a font table's directory values (tag, length, offset, checksum) together with
/// an index, a format and metric values: ascent, descent, line gap, advance width and three bounds.
/// Each field has a plain getter and setter pair that stores and returns the value as given, with
/// no checks or conversion. The fields are protected, so subclasses can assign them directly
/// without going through the setters. Fields do not depend on one another, so setting one never
/// changes another. Every field is zero until it is set.
/// </summary>
internal class FontTableHeader
{
    /// <summary>
    /// The tag is kept as a raw unsigned integer; no conversion to text happens here.
    /// </summary>
    protected uint Tag;
    protected uint Length;
    protected uint Offset;
    protected uint Index;
    protected ushort Format;
    protected uint Checksum;
    protected uint Ascent;
    protected uint Descent;
    protected uint LineGap;
    protected uint AdvanceWidth;
    protected uint XMin;
    protected uint YMin;
    protected uint XMax;

    public uint GetTag()
    {
        return this.Tag;
    }

    public void SetTag(uint value)
    {
        this.Tag = value;
    }

    public uint GetLength()
    {
        return this.Length;
    }

    public void SetLength(uint value)
    {
        this.Length = value;
    }

    public uint GetOffset()
    {
        return this.Offset;
    }

    public void SetOffset(uint value)
    {
        this.Offset = value;
    }

    public uint GetIndex()
    {
        return this.Index;
    }

    public void SetIndex(uint value)
    {
        this.Index = value;
    }

    public ushort GetFormat()
    {
        return this.Format;
    }

    public void SetFormat(ushort value)
    {
        this.Format = value;
    }

    public uint GetChecksum()
    {
        return this.Checksum;
    }

    public void SetChecksum(uint value)
    {
        this.Checksum = value;
    }

    public uint GetAscent()
    {
        return this.Ascent;
    }

    public void SetAscent(uint value)
    {
        this.Ascent = value;
    }

    public uint GetDescent()
    {
        return this.Descent;
    }

    public void SetDescent(uint value)
    {
        this.Descent = value;
    }

    public uint GetLineGap()
    {
        return this.LineGap;
    }

    public void SetLineGap(uint value)
    {
        this.LineGap = value;
    }

    public uint GetAdvanceWidth()
    {
        return this.AdvanceWidth;
    }

    public void SetAdvanceWidth(uint value)
    {
        this.AdvanceWidth = value;
    }

    public uint GetXMin()
    {
        return this.XMin;
    }

    public void SetXMin(uint value)
    {
        this.XMin = value;
    }

    public uint GetYMin()
    {
        return this.YMin;
    }

    public void SetYMin(uint value)
    {
        this.YMin = value;
    }

    public uint GetXMax()
    {
        return this.XMax;
    }

    public void SetXMax(uint value)
    {
        this.XMax = value;
    }
}
