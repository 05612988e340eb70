/// <summary>
/// A visitor base with seven virtual Visit methods, all with empty bodies and all marked
/// ConditionalWrite(true). A subclass overrides only the cases it handles, and the rest do nothing.
/// </summary>
internal class ContentVisitor
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public ContentVisitor()
	{
	}

	[ConditionalWrite(true)]
	public virtual void VisitBjs(DocumentContext converter)
	{
	}

	[ConditionalWrite(true)]
	public virtual void VisitBjsAlternate(DocumentContext converter)
	{
	}

	[ConditionalWrite(true)]
	public virtual void VisitDbh(DocumentInfo subject)
	{
	}

	[ConditionalWrite(true)]
	public virtual void VisitBvd(ShapeNamedCollection subject)
	{
	}

	[ConditionalWrite(true)]
	public virtual void VisitAmr(SheetHolder group)
	{
	}

	[ConditionalWrite(true)]
	public virtual void VisitBkf(ShapeLinkSink subject)
	{
	}

	[ConditionalWrite(true)]
	public virtual void VisitDn(ShapeContext subject, int id)
	{
	}
}
