//Encapsulates a named and indexed entry.
internal sealed class NamedIndexEntry
{
    /// <summary>
    /// Named entry with a description, an index and an owning algorithm. It holds plain fields with
    /// no checks.
    /// </summary>
    private EncryptionAlgorithm owner;
    private int index;
    private string name;
    private string description;

    //Internal constructor.
    //
    //  The name.
    //  The description.
    //  The index.
    //  The owner.
    public NamedIndexEntry(string name, string description, int index, EncryptionAlgorithm owner)
    {
        this.name = name;
        this.description = description;
        this.index = index;
        this.owner = owner;
    }

    //Gets the name.
    //
    //  The name.
    public string Name()
    {
        return name;
    }

    //Sets the name.
    //
    //  The name.
    public void SetName(string name)
    {
        this.name = name;
    }

    //Gets the description.
    //
    //  The description.
    public string Description()
    {
        return description;
    }

    //Sets the description.
    //
    //  The description.
    public void SetDescription(string description)
    {
        this.description = description;
    }

    //Gets the index.
    //
    //  The index.
    public int Index()
    {
        return index;
    }

    //Sets the index.
    //
    //  The index.
    public void SetIndex(int index)
    {
        this.index = index;
    }

    //Gets the owner.
    //
    //  The owner.
    public EncryptionAlgorithm Owner()
    {
        return owner;
    }

    //Sets the owner.
    //
    //  The owner.
    public void SetOwner(EncryptionAlgorithm owner)
    {
        this.owner = owner;
    }
}
