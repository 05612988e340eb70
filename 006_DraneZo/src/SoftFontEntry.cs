/// <summary>
/// Abstract base for soft font entries that stores a header, character class, data bytes, size and
/// id, leaving Validate to subclasses. SetData keeps the given array itself rather than a copy and
/// does not update Size, which is set separately. Id stays -1 until SetId or a subclass assigns it.
/// </summary>
internal abstract class SoftFontEntry
{
    protected internal Aspose.Pcl.Font.SoftFontHeaderFormat Header;

    protected internal Aspose.Pcl.Font.CharacterClass CharClass;

    internal byte[] Data;

    internal int Size;

    internal int Id = -1;

    public SoftFontEntry(Aspose.Pcl.Font.SoftFontHeaderFormat header)
    {
        Header = header;
    }

    public abstract bool Validate();

    public virtual byte[] GetData()
    {
        return Data;
    }

    public virtual void SetData(byte[] data)
    {
        Data = data;
    }

    public virtual int GetId()
    {
        return Id;
    }

    public virtual void SetId(int id)
    {
        Id = id;
    }

    public Aspose.Pcl.Font.CharacterClass GetCharClass()
    {
        return CharClass;
    }

    public void SetCharClass(Aspose.Pcl.Font.CharacterClass charClass)
    {
        CharClass = charClass;
    }

    public virtual int GetSize()
    {
        return Size;
    }

    public virtual void SetSize(int size)
    {
        Size = size;
    }
}
