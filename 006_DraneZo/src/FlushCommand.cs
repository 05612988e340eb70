/// <summary>
/// Command with code 134: applying it casts the context's __nb905b5d755922750d24dffae result to
/// IDrawContext and flushes it.
/// </summary>
internal sealed class FlushCommand : AttributeValue2
{
	protected internal override void VisitNode(Attribute3 attribute)
	{
	}

	public override void ApplyEntry(RenderContext2 context)
	{
		((IDrawContext)context.__nb905b5d755922750d24dffae()).Flush();
	}

	public override string GetName()
	{
		return AttributeValue2.ToHexString(134);
	}

	public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
	{
		emitter.godk(134);
	}
}
