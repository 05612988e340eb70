/// <summary>
/// A signature form field that writes its own attributes.
/// </summary>
internal sealed class TagElement : IBlock
{
	/// <summary>
	/// Initializes a new instance of the <see cref="TagElement"/> class.
	/// </summary>
	/// <param name="context">The document context.</param>
	/// <param name="parent">The parent block.</param>
	/// <param name="target">The data target.</param>
	public TagElement(DocumentContext5 context, IBlock parent, DataTarget target)
		: base(context, parent, target)
	{
		// Every instance sets this fixed value at construction, before any serialization.
		bpjx(StringTable5.Lookup(-845085635));
	}

	/// <summary>
	/// Writes this field to the given writer.
	/// </summary>
	/// <param name="writer">The writer to write to.</param>
	public override void Serialize(AttributeWriter writer)
	{
		bpjl(writer);
		// This opening call and the closing call at the end must stay paired around all attribute
		// writes.
		writer.dvyu(this);
		writer.fjjm();
		bpjn(writer);
		writer.fjjo(StringTable5.Lookup(-845089502), bpjt().gqpn());
		bpkg(writer);
		// The four writes below form one group, emitted only when the text is non-empty. Null and
		// empty text both skip the whole group.
		if (!string.IsNullOrEmpty(bpjy()))
		{
			writer.fjji(StringTable5.Lookup(-845081434));
			writer.fjji(StringTable5.Lookup(-844758401));
			writer.fjjt(bpjy());
			writer.fjji(StringTable5.Lookup(-844758521));
		}
		writer.fjjo(StringTable5.Lookup(-845089540), bpjw());
		writer.fjjo(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845081484));
		writer.fjjn();
		writer.dvyv();
	}
}
