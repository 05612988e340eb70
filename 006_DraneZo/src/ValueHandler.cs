/// <summary>
/// Reads and writes TextElement3 scene elements for a serializer. The text goes out as an
/// attribute, and size and font as properties, but ReadAttributes reads all three from attributes.
/// Reading and writing use the same three looked-up keys. CreateInstance supplies a new empty
/// TextElement3 for the reader to fill.
/// </summary>
internal sealed class ValueHandler : ValueHandlerBase
{
	[System.Runtime.CompilerServices.SpecialName]
	protected override string GetTagName()
	{
		return StringTable5.Lookup(-844389359);
	}
	public override bool Matches(Element4 key)
	{
		// Only TextElement3 instances are handled; the casts in the methods below rely on this.
		return key is TextElement3;
	}
	protected override void WriteAttributes(SceneElement val, ElementWriter2 nodeInfoStore)
	{
		// The text is written under the same key that ReadAttributes reads it from.
		nodeInfoStore.GetWriter().WriteString(StringTable5.Lookup(-844728982), (val as TextElement3).GetText());
	}
	protected override void WriteProperties(SceneElement val, ElementWriter2 nodeInfoStore)
	{
		TextElement3 o = (TextElement3)val;
		// Size and font are written under the same keys that ReadAttributes reads them from.
		nodeInfoStore.GetWriter().WriteValue(StringTable5.Lookup(-844739591), o.GetSize());
		nodeInfoStore.GetWriter().WriteValue(StringTable5.Lookup(-844389340), o.GetFont());
	}
	protected override void ReadAttributes(SceneElement val, IAttributeSource attributes)
	{
		string strokeOpacity;
		TextElement3 o = val as TextElement3;
		// Each value is set only if the source has it, so a missing key leaves that part of the
		// element unchanged.
		if (attributes.TryGetString(StringTable5.Lookup(-844728982), out strokeOpacity))
		{
			o.SetText(strokeOpacity);
		}
		System.Drawing.SizeF gap;
		if (attributes.TryGetSize(StringTable5.Lookup(-844739591), out gap))
		{
			o.SetSize(gap);
		}
		StyledFont p;
		if (attributes.TryGetFont(StringTable5.Lookup(-844389340), out p))
		{
			o.SetFont(p);
		}
	}
	protected override SceneElement CreateInstance()
	{
		// Returns a new empty TextElement3 each time; ReadAttributes fills in whatever values the
		// source has.
		return new TextElement3();
	}
}
