/// <summary>Holds the name and the size of an entry.</summary>
internal struct EntryRecord
{
    string name;
    ulong size;
    /// <summary>
    /// Initializes a new instance of the <see cref = "EntryRecord"/> struct.
    /// </summary>
    /// <param name = "name">The entry name.</param>
    /// <param name = "size">The entry size.</param>
    public EntryRecord(string name, ulong size) : this()
    {
        // Fields are set through the private setters after this(), which zeroes both fields first
        // so the struct is fully assigned.
        SetName(name);
        SetSize(size);
    }

    /// <summary>
    /// Gets the entry name.
    /// </summary>
    public string GetName()
    {
        // May be null if the record was default-constructed or built with a null name.
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    /// <summary>
    /// Gets the entry size.
    /// </summary>
    public ulong GetSize()
    {
        // Zero for a default-constructed record, so zero does not by itself mean an empty entry.
        return size;
    }

    private void SetSize(ulong value)
    {
        size = value;
    }
}
