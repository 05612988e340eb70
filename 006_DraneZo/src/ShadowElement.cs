internal sealed partial class ShadowElement : PaintBase
{
	[System.Runtime.CompilerServices.SpecialName]
	internal override int GetKind()
	{
		return 3;
	}

	/// <summary>
	/// Copies into the same Container with content included.
	/// </summary>
	public ShadowElement Clone()
	{
		return (ShadowElement)CreateCopy(true, Container);
	}

	/// <summary>
	/// isCopyContent is ignored: EnsureValid runs, then a new element in newContainer takes the
	/// source's state through CopyFrom.
	/// </summary>
	internal override ElementBase Clone(bool isCopyContent, DocumentContext newContainer)
	{
		EnsureValid();
		ShadowElement copy = new ShadowElement(newContainer);
		copy.CopyFrom(this);
		return copy;
	}

	internal override void Accept(NodeVisitor visitor)
	{
		visitor.VisitShadow(this);
	}
}
