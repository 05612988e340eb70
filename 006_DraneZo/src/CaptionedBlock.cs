/// <summary>
/// Adds a changeable caption to RangeTable5; Render writes it through WriteNameValue before the
/// inherited output, and GetKindCode reports 4.
/// </summary>
internal sealed class CaptionedBlock : RangeTable5
{
	private string caption = "AASpEOF";

	public CaptionedBlock(RenderContext4 context, int minLevel, int maxLevel, float[] posX, float[] posY) : base(context, minLevel, maxLevel, posX, posY)
	{
	}

	internal string Caption()
	{
		return caption;
	}

	internal void SetCaption(string newValue)
	{
		caption = newValue;
	}

	public override void Render(StreamTableWriter formattingOptions)
	{
		WriteNameValue("OutOutline MinX " + caption + " ");
		base.Render(formattingOptions);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override int GetKindCode()
	{
		return 4;
	}
}
