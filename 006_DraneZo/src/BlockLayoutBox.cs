/*
 * Holds cached layout properties for a block-level box. The initialization override reads each
 * property once from the given ChainedScope and keeps it in a field. The public getters then hand
 * those values to layout code without another lookup. Register and RegisterWithContainer attach
 * the box to objects reached through base-class helpers. Until the initialization override has
 * run, every getter returns its field's default value.
 */
using System.Drawing;

internal sealed class BlockLayoutBox : ElementBase4, ILayoutBox, IRenderTarget
{
	private LineInfo lineInfo;

	private SymbolStyle symbolStyle;

	private TableLayoutState tableLayoutState;

	private CellBox blockSpace;

	private int blockContainerSpacing;

	private CellBox floatSpace;

	private int dominantBaseline;

	private ContainerRef parentReference;

	private FrameResult lineHeight;

	private ColorFlags colorFlags;

	private Color captionBackground;

	public override void __n19edaee0f04be08430b5e527(ChainedScope msg)
	{
		// Base initialization runs first so inherited state is in place before these fields are
		// filled. No other shown member refreshes these fields, so they keep whatever the scope
		// held at this call.
		base.__n19edaee0f04be08430b5e527(msg);
		lineInfo = LineInfo.ekxa(msg);
		symbolStyle = msg.GetIcw();
		tableLayoutState = msg.GetEpa();
		blockSpace = msg.Lookup(PropertyId.FO_BLOCK).__nc8564fb7cf7f676737687b1b();
		blockContainerSpacing = msg.Lookup(PropertyId.FO_BLOCK_CONTAINER).__n840e4bc5f268a8b62d3903bc();
		floatSpace = msg.Lookup(PropertyId.FO_FLOAT).__nc8564fb7cf7f676737687b1b();
		dominantBaseline = msg.Lookup(PropertyId.PR_DOMINANT_BASELINE).__n840e4bc5f268a8b62d3903bc();
		lineHeight = msg.Lookup(PropertyId.PR_LINE_HEIGHT).__n656b461799f83e89c8a90cbd();
		colorFlags = msg.GetJme();
		// Unlike the other lookups, the caption background conversion takes the result of bpcf()
		// as an argument.
		captionBackground = msg.Lookup(PropertyId.FO_TABLE_AND_CAPTION).__n44e58229dea40fcdc4310d0b(bpcf());
	}

	internal override void Register()
	{
		base.Register();
		__nbb918e2ebcfd71d98d6247f4().__n614e9b83c0bbee5e20cd6f18(this);
		__n14304b1ac5fb60188eab5a3a().cdqz().fsjb(this);
	}

	internal override void RegisterWithContainer()
	{
		__nbb918e2ebcfd71d98d6247f4().EndTextToken(this);
	}

	internal override void HandleProperty(IRange query, string docFmt, string docType)
	{
		// A query is forwarded to bpcn only when docFmt equals this one table string; any other
		// format is ignored and causes no error.
		if (StringTable5.Lookup(-844714396).Equals(docFmt))
		{
			bpcn(query, docFmt, docType);
		}
	}

	public LineInfo Canvas()
	{
		return lineInfo;
	}

	public TableLayoutState GetParentBox()
	{
		return tableLayoutState;
	}

	public Color GetCaptionBackground()
	{
		return captionBackground;
	}

	public SymbolStyle GetPositionInfo()
	{
		return symbolStyle;
	}

	public ColorFlags GetSizeInfo()
	{
		return colorFlags;
	}

	public CellBox GetBlockSpace()
	{
		return blockSpace;
	}

	public int GetBlockContainerSpacing()
	{
		return blockContainerSpacing;
	}

	public CellBox GetFloatSpace()
	{
		return floatSpace;
	}

	public int GetDominantBaseline()
	{
		return dominantBaseline;
	}

	public FrameResult GetLineHeight()
	{
		return lineHeight;
	}

	public override void __n2c0c094760400adda613d6f2(ContainerRef value)
	{
		// GetParentReference returns null until this override has been called.
		parentReference = value;
	}

	public ContainerRef GetParentReference()
	{
		return parentReference;
	}

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844725433);
	}

	public override int GetPriority()
	{
		// The priority is a fixed 50, whatever the box's state.
		return 50;
	}

	public override bool __n06cf58660fbe049287beae2d(int contentHeight)
	{
		// The answer is false for every content height, including zero and negative values.
		return false;
	}
}
