/// <summary>
/// A node that has a label and a fixed list of values.
/// </summary>
internal sealed class ListValue : BaseElement2
{
	/// <summary>
	/// Creates a new instance of this node.
	/// </summary>
	/// <returns>A new <see cref="ListValue"/> instance.</returns>
	internal override ConfigNode2 Clone()
	{
		return new ListValue();
	}

	/// <summary>
	/// Returns the label of this node.
	/// </summary>
	/// <returns>The label of this node.</returns>
	internal static string GetLabel()
	{
		return StringTable5.Lookup(-844419439);
	}

	/// <summary>
	/// Returns the label of this node.
	/// </summary>
	/// <returns>The label of this node.</returns>
	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return GetLabel();
	}

	/// <summary>
	/// Returns the values of this node.
	/// </summary>
	/// <returns>The values of this node.</returns>
	internal override string[] GetValues()
	{
		// A new array is built on every call, so a caller may change it without affecting later
		// calls. The first entry comes from KeyProvider2 and the second is the default name.
		return new string[2]
		{
			KeyProvider2.goky(),
			ScriptSettings.GetDefaultName()
		};
	}
}
