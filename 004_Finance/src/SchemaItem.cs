/// <summary>
/// Plain holder of a name, a CellHyperlink and an integer position.
/// </summary>
internal sealed class SchemaItem
{
	internal string name;

	internal CellHyperlink definition;

	internal int position;

	public SchemaItem()
	{
	}
}
