/// <summary>
/// Passes each character and its glyph id to owner.gguo().bnlb, in that argument order.
/// </summary>
internal sealed class CharSpanWriter
{
	private readonly yju owner;

	internal CharSpanWriter(yju owner)
	{
		this.owner = owner;
	}

	public void WriteGlyph(ushort glyphId, char character)
	{
		owner.gguo().bnlb(character, glyphId);
	}
}
