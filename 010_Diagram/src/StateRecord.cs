using Aspose.Diagram;

/// <summary>
/// Holds the owner, label and flag of a record.
/// </summary>
internal sealed class StateRecord : FileHeader3
{
    /// <summary>
    /// Position index.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override byte __n73ecadbeecc9f8d092c2ae6f()
    {
        // Always 1 for this record type.
        return 1;
    }

    /// <summary>
    /// Gets the owner.
    /// </summary>
    public RecordHeader GetOwner()
    {
        // Returns the stored reference; it is null until SetOwner is called.
        return this.owner;
    }

    /// <summary>
    /// Sets the owner.
    /// </summary>
    public void SetOwner(RecordHeader value)
    {
        this.owner = value;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    public void SetLabel(string value)
    {
        this.label = value;
    }

    /// <summary>
    /// Gets the flag.
    /// </summary>
    public bool GetFlag()
    {
        // False until SetFlag is called.
        return this.flag;
    }

    /// <summary>
    /// Sets the flag.
    /// </summary>
    public void SetFlag(bool value)
    {
        this.flag = value;
    }

	/// <summary>
	/// Each field starts at its default value (null or false) and changes only through its setter.
	/// </summary>
	private RecordHeader owner;
    private string label;
    private bool flag;
}
