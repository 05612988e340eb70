 

/// <summary>
/// Holds state for one glyph: the owning glyph, its own new LevelSettings, optional style
/// annotations, an identifier, a link target, a nesting level and a position kind that is worked
/// out lazily.
/// </summary>
internal sealed class ElementState3
{
	private GlyphInfo owner;

	private LevelSettings layoutState;

	private AnnotationCollection2 styleInfo;

	private StrokeStyle3.PositionKind? position;

	private ulong identifier;

	internal SpanInfo2 linkTarget;

	/// <summary>
	/// Starts at -1, and nothing in this class changes it.
	/// </summary>
	internal int nestingLevel = -1;

	internal ElementState3(GlyphInfo glyph)
	{
		owner = glyph;
		layoutState = new LevelSettings();
	}

	internal ElementState3(GlyphInfo glyph, ulong id)
	{
		owner = glyph;
		layoutState = new LevelSettings();
		SetIdentifier(id);
	}

	public GlyphInfo GetOwner()
	{
		return owner;
	}

	public LevelSettings GetLayoutState()
	{
		return layoutState;
	}

	public AnnotationCollection2 GetStyleInfo()
	{
		return styleInfo;
	}

	public void SetStyleInfo(AnnotationCollection2 value)
	{
		styleInfo = value;
	}

	internal ulong GetIdentifier()
	{
		return identifier;
	}

	internal void SetIdentifier(ulong value)
	{
		identifier = value;
	}

	public StrokeStyle3.PositionKind ResolvePosition()
	{
		// The position is computed on the first call and then cached, so later calls to
		// SetStyleInfo do not change the result.
		if (!position.HasValue)
		{
			// styleInfo must be set before the first call; when its context's fupd() is false, the
			// kind is the enum default.
			position = ((!styleInfo.GetContext().fupd()) ? default(StrokeStyle3.PositionKind) : StrokeStyle3.FromCode(styleInfo.GetContext().fupm().__ndb064bcc0e5abdf50b6df8d6().edco().GetStartCap().gbbx(owner)));
		}
		return position.Value;
	}
}
