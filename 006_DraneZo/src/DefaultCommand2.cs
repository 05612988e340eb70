internal sealed class DefaultCommand2 : AttributeValue2
{
	public override void ApplyEntry(RenderContext2 context)
	{
		((IIndexedCollection)context).__nc98013d25d56416b46ad6b04();
	}

	public override string GetName()
	{
		// Name and emitted byte both use 66 and must stay equal.
		return AttributeValue2.ToHexString(66);
	}

	public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
	{
		emitter.godk(66);
	}

	protected internal override void VisitNode(Attribute3 attribute)
	{
	}
}
