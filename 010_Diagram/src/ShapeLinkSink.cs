/// <summary>
/// Holds the connection and data-set collections. Apply hands the whole object to the visitor's
/// VisitBkf instead of visiting each collection.
/// </summary>
internal sealed class ShapeLinkSink
{
	private ColorCollection connections = new ColorCollection();

	private NamedItemCollection3 dataSets = new NamedItemCollection3();

	public ColorCollection GetConnections()
	{
		return this.connections;
	}

	public NamedItemCollection3 GetDataSets()
	{
		return this.dataSets;
	}

	public void Apply(ContentVisitor visitor)
	{
		visitor.VisitBkf(this);
	}
}
