/*
 * Styles chart text under a ChartTitle owner, keeping its own TextRenderer of themes, a cell font
 * taken lazily from a TextCellLayout source, and a hidden flag. Its accessors cast the base fields
 * styleSource, bvic and extraStyle to fixed types.
 */
using System.Drawing;

internal sealed class LegendEntry2 : TextStyleBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool hidden;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Aspose.Cells.Font cellFont;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal int index;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private TextRenderer items = new TextRenderer();

	internal LegendEntry2(ChartElement owner, object data, int flags)
		: base(owner, data, flags)
	{
	}

	/// <summary>
	/// Throws InvalidCastException when styleSource is not a ChartTitle.
	/// </summary>
	internal ChartTitle GetOwner()
	{
		return (ChartTitle)styleSource;
	}

	public IThemeCollection GetItems()
	{
		return items;
	}

	/// <summary>
	/// Items accumulate across calls; each theme's Title() is added with this entry's current font,
	/// color and layout, format kind 2 and 0.0.
	/// </summary>
	public void AddItems(IThemeCollection themes)
	{
		for (int i = 0; i < themes.Count; i++)
		{
			ITextStyle style = themes[i];
			items.AddTheme(style.Title(), GetFont(), GetColor(), GetLayout(), (TextFormatKind)2, 0.0);
		}
	}

	public bool IsSet()
	{
		return DrawingUtils.ContainsRightToLeft(label);
	}

	public void SetHidden(bool value)
	{
		hidden = value;
	}

	internal bool HasItems()
	{
		return items.Count > 0;
	}

	internal ChartSeriesNode GetValidation()
	{
		return (ChartSeriesNode)bvic;
	}

	internal void SetValidation(ChartSeriesNode value)
	{
		bvic = value;
	}

	internal DrawingContainer GetExtension()
	{
		return (DrawingContainer)extraStyle;
	}

	internal void SetExtension(DrawingContainer value)
	{
		extraStyle = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Aspose.Cells.Font GetCellFont()
	{
		// Caches on first read, taking the font from the TextCellLayout's context; for any other
		// source it stays null until SetCellFont stores one.
		if (cellFont == null && source is TextCellLayout)
		{
			cellFont = ((TextCellLayout)source).GetContext().aoej();
		}
		return cellFont;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetCellFont(Aspose.Cells.Font value)
	{
		cellFont = value;
	}

	/// <summary>
	/// Converts the color to grayscale, then runs vdv on the items and, when bvic is set, the two
	/// calls on its parts.
	/// </summary>
	internal override void ApplyStyle()
	{
		color = GeometryHelpers.ToGrayscale(color);
		items.vdv();
		if (bvic != null)
		{
			bvic.aqfb().acpr();
			bvic.aqev().bgxs();
		}
	}
}
