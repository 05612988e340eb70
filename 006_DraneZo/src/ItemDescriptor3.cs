/// <summary>
/// Holds an item record (a short value, count, length, offset, flags, name and ItemMeta header) and
/// exposes it through IRecordReader. The constructors chain from the short value through the label
/// to the full set. Only the protected full constructor is open to subclasses, so instances come
/// from subclasses or from the shared Empty object. ToString shows only the short value, count,
/// length and name.
/// </summary>
internal class ItemDescriptor3 : IRecordReader
{
    private short shortValue;
    private int count;
    private int length;
    private int offset;
    private int flags;
    private string name;
    private ItemMeta header;
    private ItemDescriptor3(short value)
    {
        SetShortValue(value);
    }
    private ItemDescriptor3(short value, string label)
        : this(value)
    {
        SetLabel(label);
    }
    /// <summary>
    /// Assigns the remaining fields through the setters after the chained constructors have set the
    /// short value and label.
    /// </summary>
    protected ItemDescriptor3(short value, string label, int count, int length, int offset, int flags, ItemMeta header)
        : this(value, label)
    {
        SetCount(count);
        SetLength(length);
        SetOffset(offset);
        SetFlags(flags);
        SetHeader(header);
    }
    /// <summary>
    /// Shared instance built from the short value 0 alone, so its name and header are null and its
    /// other numbers are 0.
    /// </summary>
    public static readonly IRecordReader Empty = new ItemDescriptor3.EmptyItemDescriptor();
    [System.Runtime.CompilerServices.SpecialName]
    public short ReadShort()
    {
        return shortValue;
    }
    private void SetShortValue(short value)
    {
        shortValue = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int ReadCount()
    {
        return count;
    }
    private void SetCount(int value)
    {
        count = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int ReadLength()
    {
        return length;
    }
    private void SetLength(int value)
    {
        length = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int ReadOffset()
    {
        return offset;
    }
    private void SetOffset(int value)
    {
        offset = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int ReadFlags()
    {
        return flags;
    }
    /// <summary>
    /// Flags and label have internal setters, so code in the assembly can change them after
    /// construction; the other fields stay as built.
    /// </summary>
    internal void SetFlags(int value)
    {
        flags = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string ReadName()
    {
        return name;
    }
    internal void SetLabel(string value)
    {
        name = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ItemMeta ReadHeader()
    {
        return header;
    }
    private void SetHeader(ItemMeta value)
    {
        header = value;
    }
    public override string ToString()
    {
        // The eight parts alternate decoded text with the short value, count, length and name;
        // offset, flags and header are left out.
        string[] parts = new string[8];
        parts[0] = StringDecoder2.GetString(1580706448);
        parts[1] = ReadShort().ToString();
        parts[2] = StringDecoder2.GetString(1580704150);
        parts[3] = ReadCount().ToString();
        parts[4] = StringDecoder2.GetString(1580704150);
        parts[5] = ReadLength().ToString();
        parts[6] = StringDecoder2.GetString(1580706472);
        // A null name is replaced by a decoded fallback string, so a missing name still yields
        // text.
        parts[7] = ReadName() ?? (string)StringDecoder2.GetString(1580709152);
        return string.Concat(parts);
    }

    private sealed class EmptyItemDescriptor : ItemDescriptor3
    {
        public EmptyItemDescriptor()
            : base((short)0)
        {
        }
        public override string ToString()
        {
            // Empty prints a fixed decoded string instead of its fields.
            return StringDecoder2.GetString(1580706460);
        }
    }
}
