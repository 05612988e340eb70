/// <summary>
/// Abstract attribute tree: named lookups return nested ITextAttributes, and GetBoolAttribute takes
/// a second bool argument. Entries are read through a uint indexer named Entry, sized by GetCount
/// and changed by Resize, while Copy returns an untyped object.
/// </summary>
internal abstract class ITextAttributes
{public abstract bool HasAttribute(string p0);
	public abstract ITextAttributes GetAttribute(string p0);
	public abstract bool GetBoolAttribute(string p0, bool p1);
	public abstract bool IsBold();
	public abstract bool IsItalic();
	public abstract uint GetCount();
	public abstract void Resize(uint p0);
	[System.Runtime.CompilerServices.IndexerName("Entry")]
	public abstract ITextAttributes this[uint p0] { get; }
	public abstract object Copy();
}
