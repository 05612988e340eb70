/*
 * Exposes a DomNamedNodeMap to scripts as a length property and two lookup methods, one by index
 * and one by name, each returning a wrapped node or null. InitializeBinding also attaches a
 * BindingService adapter for the map.
 */
using System;

internal sealed class NamedNodeMapBinder : BindingBase<DomNamedNodeMap>
{
	public override string ElementName
	{
		get { return StringTable.GetString(-74614560); }
	}

	protected override void DefineMappings(BindingContext<DomNamedNodeMap>.PropertyBuilder desc)
	{
		desc.AddProperty(StringTable.GetString(-74904665), ValueKind.ReadOnly, a => CreateValue((object)a.GetLength()), null);
		desc.AddMethod(StringTable.GetString(-74943739), GetItem);
		desc.AddMethod(StringTable.GetString(-74625101), GetNamedItem);
	}

	private BindingValue GetNamedItem(DomNamedNodeMap map, BindingValue[] args)
	{
		// The first argument must already be a string; any other type throws InvalidCastException.
		string name = (string)args[0].GetValue();
		DomNode2 node = map.GetNamedItem(name);
		if (node == null)
		{
			return null;
		}
		return ValueConverter.FromObject(node, GetContext()).ToBindingValue();
	}

	private BindingValue GetItem(DomNamedNodeMap map, BindingValue[] args)
	{
		// The index is coerced, so 1.6 becomes 2 and "3" becomes 3.
		int index = (int)Convert.ChangeType(args[0].GetValue(), typeof(int));
		DomNode2 node = map[index];
		if (node == null)
		{
			return null;
		}
		return ValueConverter.FromObject(node, GetContext()).ToBindingValue();
	}

	protected override void InitializeBinding(BindingValue value)
	{
		base.InitializeBinding(value);
		value.SetAdapter(GetContext().GetService<BindingService>().CreateAdapter<DomNamedNodeMap, BindingAdapter>());
	}
}
