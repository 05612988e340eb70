/// <summary>
/// An abstract writer that adds typed helpers to SectionWriter5: text is written as an entry taken
/// from the context, bounds and colors as four-number lists, and integers directly, each under its
/// own key.
/// </summary>
internal abstract class ValueWriter2 : SectionWriter5
{
	public virtual void WriteText(string text)
	{
		this.Write(StringDecoder2.GetString(1580206073), this.Context.GetOrAddEntry(text));
	}

	public virtual void WriteBounds(double component1, double component2, double component3, double component4)
	{
		// The four components are written in the order given, with no range check.
		this.WriteList(StringDecoder2.GetString(1580231684), new double[4]
		{
			component1,
			component2,
			component3,
			component4
		});
	}

	public virtual void WriteColor(double component1, double component2, double component3, double component4)
	{
		this.WriteList(StringDecoder2.GetString(1580231701), new double[4]
		{
			component1,
			component2,
			component3,
			component4
		});
	}

	public virtual void WriteInt(int value)
	{
		this.Write(StringDecoder2.GetString(1580231723), value);
	}
}
