/// <summary>
/// XMP node collection that creates, adds and exports items and accepts raw string values.
/// </summary>
internal interface IElementCollection2 : IXmpNode, gqa, IIndexedCollection4, System.Collections.Generic.IEnumerable<IXmpNode>, System.Collections.IEnumerable
{xyw CreateItem();
	void Add(xyw p0);
	nxp[] ToArray3();
	void AddValue(string p0);
}
