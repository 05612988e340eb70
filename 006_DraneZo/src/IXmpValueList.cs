using DraneZo;
using System.Collections.Generic;

/// <summary>
/// Represents a collection of XMP values.
/// </summary>
internal interface IXmpValueList : IXmpMetadataField, IXmlNodeStore, IItemList4, IEnumerable<IXmpMetadataField>, System.Collections.IEnumerable
{
	ArrayKind GetNode();
	void SetNode(ArrayKind value);
	/// <summary>
	/// Returns the values as an array, separate from the enumerable view this interface also
	/// exposes.
	/// </summary>
	DraneZo.XmpValue[] ToArray();
	void AddName(string prefix);
}
