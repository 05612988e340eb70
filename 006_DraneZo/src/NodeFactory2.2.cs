/// <summary>
/// Creates data records by passing every argument unchanged to a new tur.
/// </summary>
internal sealed class NodeFactory2 : FactoryBase, IFieldFactory
{
	public IDataRecord Create(byte kind, string name, string label, object value, object defaultValue, IFieldOptions options)
	{
		return new tur(kind, name, label, value, defaultValue, options);
	}
}
