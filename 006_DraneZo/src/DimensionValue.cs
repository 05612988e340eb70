/// <summary>
/// A configuration node that exposes a width, a height and a unit.
/// </summary>
internal sealed class DimensionValue : ConfigNode2
{
	/// <summary>
	/// Returns the width.
	/// </summary>
	/// <returns>The width.</returns>
	public float GetWidth()
	{
		// The value is looked up on every call and narrowed to float, so precision beyond float is
		// lost.
		return (float)FindItem(StringTable5.Lookup(-844422244)).fpeg();
	}

	/// <summary>
	/// Returns the height.
	/// </summary>
	/// <returns>The height.</returns>
	public float GetHeight()
	{
		return (float)FindItem(StringTable5.Lookup(-845023063)).fpeg();
	}

	/// <summary>
	/// Returns the unit.
	/// </summary>
	/// <returns>The unit.</returns>
	public ValueParser.PageOrientation GetUnit()
	{
		// The number is cast to the enum without a range check, so an unlisted value gives an
		// unnamed enum member.
		return (ValueParser.PageOrientation)FindItem(StringTable5.Lookup(-844957404)).fpeg();
	}

	/// <summary>
	/// Creates a new instance of this node.
	/// </summary>
	/// <returns>A new <see cref="DimensionValue"/> instance.</returns>
	internal override ConfigNode2 CloneTyped()
	{
		// This returns a fresh node with no items copied.
		return new DimensionValue();
	}

	/// <summary>
	/// Returns the name of this node.
	/// </summary>
	/// <returns>The name of this node.</returns>
	internal static string GetName2()
	{
		return StringTable5.Lookup(-844700450);
	}

	/// <summary>
	/// Returns the name of this node.
	/// </summary>
	/// <returns>The name of this node.</returns>
	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return GetName2();
	}
}
