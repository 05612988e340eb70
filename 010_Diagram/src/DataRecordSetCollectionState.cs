using Aspose.Diagram;

/// <summary>
/// Reads the attributes of a <see cref="T:Aspose.Diagram.DataRecordSetCollection"/> and adds record sets to it.
/// </summary>
internal sealed class DataRecordSetCollectionState : DocumentProcessorBase
{
    /// <summary>
    /// Initializes new instance of <see cref="T:DataRecordSetCollectionState"/> class.
    /// </summary>
    /// <param name="column">The record set collection.</param>
    /// <param name="config">Processor configuration.</param>
	public DataRecordSetCollectionState(Aspose.Diagram.DataRecordSetCollection column, DisposableBase2 config) : base(column.Node, config)
	{
		// Kept so that OnLoad and AddRecordSet work on the same collection that supplied the base
		// node.
		this.collection = column;
	}

    /// <summary>
    /// Reads the attributes.
    /// </summary>
    protected override void OnLoad()
    {
        // Each attribute keeps its current value as the default when the sheet has no entry for
        // it, so loading never clears an already set id.
        collection.NextId = GetSheet().eyo(StringTable.GetString2(-231434630), collection.NextId);
        collection.ActiveRecordsetId = GetSheet().eyo(StringTable.GetString2(-231435308), collection.ActiveRecordsetId);
    }

    /// <summary>
    /// Adds a new record set to the collection.
    /// </summary>
	public void AddRecordSet()
	{
		// The new record set shares the collection's node, and it is initialized from the sheet
		// before it is added, so the collection never holds an uninitialized record set.
		DataRecordSet column = new DataRecordSet(collection.Node);
        new DataRecordSetInitializer(column, GetSheet()).Execute();
        collection.Add(column);
	}
    private Aspose.Diagram.DataRecordSetCollection collection;
}
