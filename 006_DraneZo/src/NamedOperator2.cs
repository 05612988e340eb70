// Entry that writes a name between its header and trailer
internal sealed class NamedOperator2 : IndexedItem6
{
	private string name;

	internal NamedOperator2(GenerationContext attr, string cn) : base(attr)
	{
		name = cn;
	}

	public override void Write(ContentWriter3 renderGraphics)
	{
		// The header has to be written before the raw name, and the trailer after it.
		renderGraphics.AddEntry(this);
		renderGraphics.WriteRaw(name);
		renderGraphics.WriteTrailer();
	}
}
