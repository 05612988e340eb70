/// <summary>
/// Base record that stores an integer id next to its position and makes subclasses supply a name.
/// </summary>
internal abstract class NamedEntry2 : BinaryRecordBase
{
    protected int id;

    internal abstract string GetName();

    internal NamedEntry2(long position, int id) : base(position)
    {
        this.id = id;
    }

    public int GetId()
    {
        return id;
    }
}
