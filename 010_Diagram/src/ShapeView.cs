/*
 * Wraps one diagram shape for rendering. The constructors resolve the effective transform and text
 * transform, build child views from the shape's own sub-shapes (or from its master's when it has
 * none), and pick theme properties and a theme. Renderers then read line and fill styles, which
 * are built lazily, cached and merged from local, master and theme values, plus pens, brushes,
 * geometry, text formatting, fields and foreign images derived from them. Building the line style
 * can append arrow and pattern child views, so the child list is complete only after GetLineStyle
 * has run once. Preview views drop their children and fill their fill style from the shadow cells.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Diagram;
using Aspose.Diagram.Rendering;
using Color = System.Drawing.Color;
using Font = Aspose.Diagram.Font;

internal sealed class ShapeView
{
	/// <summary>
	/// Cached result of BuildLineStyle or BuildThemedLineStyle. It is filled on the first
	/// GetLineStyle call and never cleared, so later edits to the shape's line cells do not reach
	/// this view.
	/// </summary>
	private ArrowEndSpec lineStyle;

	/// <summary>
	/// Cached fill and shadow description built on the first GetFillStyle call.
	/// ApplyMasterFillColor can still change it afterwards, and HasShadow, BuildBrush, ToFill and
	/// the preview line color all read this one instance.
	/// </summary>
	private ShadowStyle fillStyle;

	/// <summary>
	/// Stays null for views made by the PageSheet constructor and for their children, because
	/// LoadChildShapes passes this field on. A null page makes GetPageScale return 1 and
	/// GetLayerColor return null.
	/// </summary>
	private Page page;

	private Shape shape;

	/// <summary>
	/// Effective transform, fixed at construction. The size and pin getters, geometry bounds, the
	/// flip transform and foreign-image sizing all read it.
	/// </summary>
	private XForm xForm;

	/// <summary>
	/// Text transform, fixed at construction. The Page constructor may shift its TxtLocPinX, and
	/// ComputeTextRect prefers its size over xForm when that size is finite.
	/// </summary>
	private TextXForm textXForm;

	private bool isPreview;

	/// <summary>
	/// Only stored here and handed back; callers set it through SetTransform.
	/// </summary>
	private TransformMatrix transform;

	/// <summary>
	/// Filled once by LoadChildShapes. Building the line style can later append arrow and pattern
	/// views to it.
	/// </summary>
	private ItemCollection4 childShapes;

	/// <summary>
	/// Null when the diagram has no themes, in which case NeedsThemeCharColor and UsesThemeStyles
	/// report false.
	/// </summary>
	private ThemeModel theme;

	/// <summary>
	/// The Page constructor assigns this only when the diagram has at least one theme, so it can be
	/// null there. The PageSheet constructor always assigns it.
	/// </summary>
	private ThemeProps themeProps;

	/// <summary>
	/// Created on the first GetThemeResolver call and reused for every later theme lookup of this
	/// view.
	/// </summary>
	private ShapeStyle2 themeResolver;

	private TextBlock textBlock;

	/// <summary>
	/// Cached by GetGeoms. In two of its cases this is the same collection object that the shape or
	/// its master owns.
	/// </summary>
	private GeomCollection geoms;

	/// <summary>
	/// Set by BuildThemedFillStyle when a fill color comes from the theme, or by callers through
	/// SetThemedFill.
	/// </summary>
	private bool themedFill;

	/// <summary>
	/// AddInkFigures sets this to each figure's pen in turn, so after LoadInk it holds the pen of
	/// the last figure.
	/// </summary>
	private LineStyle2 outlinePen;

	/// <summary>
	/// Becomes true inside ComputeTextRect and is never reset, so TextWidthIsFormula reflects only
	/// what GetTextRect has already seen.
	/// </summary>
	private bool textWidthIsFormula;

	/// <summary>
	/// Stays 1 except on arrow views made by AddArrowShape, which set it to the inverse of their
	/// scale factor.
	/// </summary>
	private float lineScale = 1f;

	/// <summary>
	/// Builds a view that has no page: page stays null, so the children built by LoadChildShapes
	/// have no page either. The theme is simply the diagram's first one, with no FindTheme match
	/// against the properties.
	/// </summary>
	public ShapeView(Shape sourceShape, PageSheet pageSheet, bool preview)
	{
		shape = sourceShape;
		isPreview = preview;
		xForm = ShapeTransforms.GetEffectiveXForm(shape);
		textXForm = ShapeTransforms.GetEffectiveTextXForm(shape, this);
		LoadChildShapes();
		themeProps = InheriteHelper.InheritThemeProps(shape);
		// The two-argument overload merges the page sheet's theme properties into the set just
		// inherited from the shape.
		InheriteHelper.InheritThemeProps(themeProps, pageSheet.GetThemeProps());
		if (shape.Diagram.GetThemes().Count > 0)
		{
			theme = shape.Diagram.GetThemes()[0];
		}
	}

	public ShapeView(Shape sourceShape, Page ownerPage, bool preview)
	{
		// Set before anything else because LoadChildShapes hands it to every child view and
		// ResolveTheme reads it.
		page = ownerPage;
		shape = sourceShape;
		if (page != null)
		{
			Diagram diagram = page.GetOwnerDiagram();
			// The shape and its master are prepared only when the owning diagram carries load
			// options, and this happens before the transforms below are read.
			if (diagram != null && diagram.loadOptions != null)
			{
				shape.PrepareForRendering();
				if (sourceShape.MasterShape != null)
				{
					shape.MasterShape.PrepareForRendering();
				}
			}
		}
		isPreview = preview;
		xForm = ShapeTransforms.GetEffectiveXForm(shape);
		textXForm = ShapeTransforms.GetEffectiveTextXForm(shape, this);
		// For a shape with a text offset whose local pin is at (0, 0), the text local pin X is
		// pushed right by 3.05; a TxtLocPinX of 0.5 becomes 3.55.
		if (sourceShape.HasTextOffset() && sourceShape.XForm.LocPinX.Value == 0.0 && sourceShape.XForm.LocPinY.Value == 0.0)
		{
			textXForm.TxtLocPinX.Value += 3.05;
		}
		// Children are built before ResolveTheme runs, and each child view resolves its own theme
		// from its own shape.
		LoadChildShapes();
		ResolveTheme();
	}

	public FontCollection GetFonts()
	{
		return shape.Diagram.Fonts;
	}

	public ColorEntryCollection GetColors()
	{
		return shape.Diagram.Colors;
	}

	public void SetTransform(TransformMatrix value)
	{
		transform = value;
	}

	public TransformMatrix GetTransform()
	{
		return transform;
	}

	public float GetWidth()
	{
		return (float)xForm.Width.Value;
	}

	public float GetHeight()
	{
		return (float)xForm.Height.Value;
	}

	public float GetPinX()
	{
		return (float)xForm.PinX.Value;
	}

	public float GetPinY()
	{
		return (float)xForm.PinY.Value;
	}

	public TransformMatrix GetLocalTransform()
	{
		return ShapeTransforms.GetXFormTransform(xForm);
	}

	public TransformMatrix GetScaledTransform(float scale)
	{
		return ShapeTransforms.GetScaledXFormTransform(xForm, scale);
	}

	public ItemCollection4 GetChildShapes()
	{
		// In preview, a new empty collection is returned on every call. Preview views therefore
		// draw no children, and anything AddPatternShape or AddArrowShape adds through this getter
		// is dropped.
		if (isPreview)
		{
			return new ItemCollection4();
		}
		return childShapes;
	}

	/// <summary>
	/// Own sub-shapes win. Only when the shape has none (null or empty) and its master shape has a
	/// Shapes collection are the master's children used, and the method then returns early. Deleted
	/// shapes (Del true) are skipped in both cases. Each child is a non-preview view on the same
	/// page, and its constructor builds its own children in turn, so the whole subtree is built
	/// from here.
	/// </summary>
	private void LoadChildShapes()
	{
		childShapes = new ItemCollection4();
		if (shape.Shapes == null || shape.Shapes.Count == 0)
		{
			if (shape.MasterShape != null && shape.MasterShape.Shapes != null)
			{
				foreach (Shape child in shape.MasterShape.Shapes)
				{
					if (child.Del != BOOL.True)
					{
						ShapeView value = new ShapeView(child, page, false);
						childShapes.AddAndGetIndex(value);
					}
				}
				return;
			}
		}
		if (shape.Shapes == null)
		{
			return;
		}
		foreach (Shape child2 in shape.Shapes)
		{
			if (child2.Del != BOOL.True)
			{
				ShapeView value2 = new ShapeView(child2, page, false);
				childShapes.AddAndGetIndex(value2);
			}
		}
	}

	public bool HasShadow()
	{
		// Flags holds the shadow pattern copied in the fill builders, and ShadowShow holds
		// ShapeShdwShow. The checks below run in order, and the first that matches decides the
		// result.
		ShadowStyle style = GetFillStyle();
		// With no shadow shown and no pattern, a nested shape, or a top-level shape whose shadow
		// type is 0, has no shadow.
		if ((int)style.ShadowShow().Value == 0 && style.Flags() == 0)
		{
			if (shape.ParentShape != null || (int)style.ShadowType().Value == 0)
			{
				return false;
			}
		}
		// TopLevelShow counts only for a top-level shape that is not a preview and has at least
		// one geometry.
		if (style.ShadowShow().Value == ShapeShdwShowValue.TopLevelShow && !IsPreview() && shape.ParentShape == null && GetGeoms().Count > 0)
		{
			return true;
		}
		if ((int)style.ShadowShow().Value == 0 && !IsPreview() && GetGeoms().Count > 0 && style.Flags() > 0)
		{
			return true;
		}
		// With no positive pattern, the result is true only for an AlwaysShow shadow with a
		// non-zero ArgbOverride, on a shape that does not ignore the theme, whose shadow color is
		// set and not black. Red gives true and black gives false. Any positive pattern falls
		// through to the final true.
		if (style.Flags() <= 0)
		{
			if (style.ShadowShow().Value == ShapeShdwShowValue.AlwaysShow && style.ArgbOverride() != 0 && !shape.IgnoresTheme())
			{
				Color color = style.FillColor();
				if (!color.IsEmpty)
				{
					Color color2 = style.FillColor();
					return color2.ToArgb() != Color.Black.ToArgb();
				}
			}
			return false;
		}
		return true;
	}

	public bool IsPreview()
	{
		return isPreview;
	}

	public bool HasThemedFill()
	{
		return themedFill;
	}

	public void SetThemedFill(bool value)
	{
		themedFill = value;
	}

	public float GetLineScale()
	{
		return lineScale;
	}

	public void SetLineScale(float value)
	{
		lineScale = value;
	}

	public bool IsForeignPreview()
	{
		return isPreview && shape.Type == TypeValue.Foreign;
	}

	public bool IsVisibleForeign()
	{
		return HasShadow() && shape.Type == TypeValue.Foreign;
	}

	public bool HidesText()
	{
		// True when the shape's own HideText is true, or when both the shape and its master have
		// Misc, the master's HideText is true and the shape's own value is 0.
		if (shape.Misc != null && shape.Misc.HideText.Value == BOOL.True)
		{
			return true;
		}
		if (shape.MasterShape != null && shape.MasterShape.Misc != null && shape.Misc != null && shape.MasterShape.Misc.HideText.Value == BOOL.True && (int)shape.Misc.HideText.Value == 0)
		{
			return true;
		}
		return false;
	}

	public bool IsOneD()
	{
		return shape.OneD;
	}

	public GeomCollection GetGeoms()
	{
		// Chosen once and cached. With no own geometry, it is the master's collection, or a new
		// empty one when there is no master. With own geometry and none on the master, it is the
		// shape's collection. With both, it is InheritGeoms' result. In the first two cases the
		// same collection objects are handed out, so entries added to them later are visible
		// through this cache.
		if (geoms == null)
		{
			if (shape.Geoms == null || shape.Geoms.Count == 0)
			{
				if (shape.MasterShape != null)
				{
					geoms = shape.MasterShape.Geoms;
				}
				else
				{
					geoms = new GeomCollection(null);
				}
			}
			else if (shape.Geoms != null && shape.Geoms.Count > 0 && (shape.MasterShape == null || shape.MasterShape.Geoms == null || shape.MasterShape.Geoms.Count == 0))
			{
				geoms = shape.Geoms;
			}
			else if (shape.MasterShape != null)
			{
				geoms = InheriteHelper.InheritGeoms(shape);
			}
			else
			{
				geoms = new GeomCollection(null);
			}
			return geoms;
		}
		return geoms;
	}

	public ArrowEndSpec GetLineStyle()
	{
		if (lineStyle == null)
		{
			BuildLineStyle();
		}
		return lineStyle;
	}

	public ShadowStyle GetFillStyle()
	{
		if (fillStyle == null)
		{
			BuildFillStyle();
		}
		return fillStyle;
	}

	public LineStyle2 GetPen()
	{
		// Not cached: each call runs BuildPen again on the cached line style and current layer
		// color.
		return BuildPen();
	}

	public LineStyle2 GetOutlinePen()
	{
		return outlinePen;
	}

	public void SetOutlinePen(LineStyle2 value)
	{
		outlinePen = value;
	}

	public MarkupNode GetBrush()
	{
		// Not cached: each call runs BuildBrush again on the cached fill style.
		return BuildBrush();
	}

	public EmbeddedImage GetForeignImage()
	{
		return BuildForeignImage();
	}

	public TransformMatrix GetFlipTransform()
	{
		// Maps y to height*72 - y and leaves x unchanged, so the y axis is flipped inside the
		// shape's height scaled by 72. For a height of 2, y = 0 maps to 144 and y = 144 maps to 0.
		return new TransformMatrix(1f, 0f, 0f, -1f, 0f, (float)xForm.Height.Value * 72f);
	}

	public void LoadInk()
	{
		// Does nothing when the shape's Foreign cell is deleted or its foreign data is not ink.
		// Ink paths become custom geometries appended to shape.Geoms, and the pen of the last
		// figure is left in outlinePen. A GetGeoms cache made earlier shows the new entries only
		// when that cache is the shape's own collection.
		if (shape.Foreign != null && shape.Foreign.Del == BOOL.True)
		{
			return;
		}
		ForeignData foreignData = null;
		if (shape.ForeignData != null && !shape.ForeignData.IsEmpty() && shape.ForeignData.ForeignType == ForeignType.Ink)
		{
			foreignData = shape.ForeignData;
			PathGroup pathGroup = foreignData.GetInkPaths();
			if (pathGroup != null)
			{
				AddInkFigures(pathGroup.GetPaths());
			}
		}
	}

	private void AddInkFigures(List<PathFigure> figures)
	{
		LineStyle2 pen;
		// Each figure sets outlinePen in turn. A figure whose line style is visible and which has
		// more than three points becomes a Bézier geometry. Every other figure, including a
		// visible 3-point one, becomes a polyline.
		foreach (PathFigure item in figures)
		{
			pen = CreateInkPen(item.GetLineStyle());
			SetOutlinePen(pen);
			if (item.GetLineStyle().GetVisible() && item.GetPoints().Count > 3)
			{
				AddBezierGeom(pen, item.GetPoints());
			}
			else
			{
				AddPolylineGeom(pen, item.GetPoints());
			}
		}
	}

	private LineStyle2 CreateInkPen(LineStyle inkStyle)
	{
		// The weight divided by 72 is the pen width, so a weight of 36 gives 0.5. The color comes
		// from the style's ARGB integer.
		LineStyle2 pen = new LineStyle2(ArgbColor.FromColor(Color.FromArgb(inkStyle.GetColor())), (float)inkStyle.GetWeight() / 72f);
		return pen;
	}

	private void AddPolylineGeom(LineStyle2 pen, List<PathPoint> points)
	{
		// At least one point is required, because array[0] is read unconditionally. Every
		// coordinate is divided by 72, so (144, 72) becomes (2, 1). The new geometry is appended
		// to shape.Geoms, which must exist.
		PathPoint[] array = points.ToArray();
		Geom geom = new Geom(shape.GetOwner());
		geom.SetCustom(true);
		MoveTo moveTo = new MoveTo(geom.GetOwner());
		moveTo.X.Value = array[0].GetX() / 72.0;
		moveTo.Y.Value = array[0].GetY() / 72.0;
		geom.CoordinateCol.Add(moveTo);
		for (int i = 1; i < array.Length; i++)
		{
			LineTo lineTo = new LineTo(geom.GetOwner());
			lineTo.X.Value = array[i].GetX() / 72.0;
			lineTo.Y.Value = array[i].GetY() / 72.0;
			geom.CoordinateCol.Add(lineTo);
		}
		shape.Geoms.Add(geom);
	}

	private void AddBezierGeom(LineStyle2 pen, List<PathPoint> points)
	{
		// Emits one RelCubBezTo per pair of consecutive points, with no leading MoveTo. X and Y
		// hold the start, A and B the end, and C and D a point one third of the way from start to
		// end, all divided by 72. A start of (0, 0) and an end of (72, 144) give X,Y = 0,0; A,B =
		// 1,2; C,D ≈ 0.333,0.667.
		Geom geom = new Geom(shape.GetOwner());
		geom.SetCustom(true);
		for (int i = 0; i < points.Count - 1; i++)
		{
			PathPoint start = points[i];
			PathPoint end = points[i + 1];
			PathPoint control = new PathPoint(start.GetX() + (end.GetX() - start.GetX()) / 3.0, start.GetY() + (end.GetY() - start.GetY()) / 3.0);
			RelCubBezTo relCubBezTo = new RelCubBezTo(geom.GetOwner());
			relCubBezTo.X.Value = start.GetX() / 72.0;
			relCubBezTo.Y.Value = start.GetY() / 72.0;
			relCubBezTo.A.Value = end.GetX() / 72.0;
			relCubBezTo.B.Value = end.GetY() / 72.0;
			relCubBezTo.C.Value = control.GetX() / 72.0;
			relCubBezTo.D.Value = control.GetY() / 72.0;
			geom.CoordinateCol.Add(relCubBezTo);
		}
		shape.Geoms.Add(geom);
	}

	public TransformMatrix GetAbsoluteTransform()
	{
		// Starts from the text transform and walks up through every ancestor. An ancestor with a
		// non-empty XForm and FlipX mirrors x, then shifts by this shape's text width (when
		// TxtWidth is set) or its own width, times 72. FlipY mirrors y and shifts by this shape's
		// height times 72. Sizes always come from this shape, never from the ancestor, and two
		// flipped ancestors apply their mirrors twice.
		TransformMatrix matrix = ShapeTransforms.GetTextTransform(textXForm, xForm);
		for (Shape parent = shape.ParentShape; parent != null; parent = parent.ParentShape)
		{
			XForm parentXForm = parent.XForm;
			if (parentXForm != null && !parentXForm.IsEmpty())
			{
				if (parentXForm.FlipX.Value == BOOL.True)
				{
					matrix.Multiply(new TransformMatrix(-1f, 0f, 0f, 1f, 0f, 0f));
					if (!GetShape().TextXForm.TxtWidth.IsDefault)
					{
						matrix.Translate(-(float)GetShape().TextXForm.TxtWidth.Value * 72f, 0f);
					}
					else
					{
						matrix.Translate(-(float)xForm.Width.Value * 72f, 0f);
					}
				}
				if (parentXForm.FlipY.Value == BOOL.True)
				{
					matrix.Multiply(new TransformMatrix(1f, 0f, 0f, -1f, 0f, 0f));
					matrix.Translate(0f, -(float)(xForm.Height.Value * 72.0));
				}
			}
		}
		return matrix;
	}

	public float GetTextLeftMargin()
	{
		return ComputeLeftMargin();
	}

	public float GetTextBottomMargin()
	{
		return ComputeBottomMargin();
	}

	public RectangleF GetTextRect()
	{
		// Also sets the flag that TextWidthIsFormula reports, so call this first whenever that
		// flag matters.
		return ComputeTextRect();
	}

	internal bool TextWidthIsFormula()
	{
		return textWidthIsFormula;
	}

	public Text GetText()
	{
		return ResolveText();
	}

	public TextBlock GetTextBlock()
	{
		return ResolveTextBlock();
	}

	public Color GetTextBackground()
	{
		// Returns the empty color when there is no text block or TextBkgnd is default; otherwise
		// the value is converted through the diagram's color table.
		TextBlock block = ResolveTextBlock();
		if (block != null && !block.TextBkgnd.IsDefault)
		{
			return CharClass.ToTextBackgroundColor(block.TextBkgnd.Value, shape.Diagram.Colors);
		}
		return Color.Empty;
	}

	public float GetPageScale()
	{
		// Returns 1 when there is no page. Otherwise the ratio is PageScale / DrawingScale, read
		// from the shape's own page sheet when that page is a background page and from the view's
		// page otherwise. A PageScale of 1 and a DrawingScale of 4 give 0.25, and a zero
		// DrawingScale yields infinity or NaN through double division.
		if (page == null)
		{
			return 1f;
		}
		if (shape.Page != null && shape.Page.Background == BOOL.True)
		{
			return (float)(shape.Page.PageSheet.PageProps.PageScale.Value / shape.Page.PageSheet.PageProps.DrawingScale.Value);
		}
		return (float)(page.PageSheet.PageProps.PageScale.Value / page.PageSheet.PageProps.DrawingScale.Value);
	}

	public TransformMatrix GetPageTransform()
	{
		return ShapeTransforms.GetShadowTransform(this, page);
	}

	public ArgbColor GetLayerBrush()
	{
		return GetLayerColor();
	}

	internal Shape GetShape()
	{
		return shape;
	}

	internal Page GetPage()
	{
		return page;
	}

	internal ShapeStyle2 GetThemeResolver()
	{
		// Lazy: created on first need and then shared by every theme lookup of this view,
		// including UsesThemeStyles.
		if (themeResolver == null)
		{
			themeResolver = new ShapeStyle2(GetShape());
		}
		return themeResolver;
	}

	public Char ResolveChar(int index)
	{
		// Character formatting used when theme styles apply. The result is null when InheritChar
		// finds no entry at index. A themed color is replaced by the resolver's fill color as HTML
		// text. Each font name that equals one fixed StringTable entry becomes the matching minor
		// font of the resolver's effect scheme. Its font ID is updated only if the diagram's font
		// list knows that name.
		Char char2 = InheriteHelper.InheritChar(index, shape, false);
		if (char2 == null)
		{
			return null;
		}
		if (char2.Color.IsThemed)
		{
			char2.Color.Value = DiagramValueConverter.FormatHtmlColor(GetThemeResolver().GetFillColor());
		}
		if (char2.AsianFontName.Value == StringTable.GetString2(-231423256))
		{
			char2.AsianFontName.Value = GetThemeResolver().GetEffectScheme().GetMinorFont().GetEastAsian();
			if (shape.Diagram != null)
			{
				Font font = shape.Diagram.Fonts.GetFontByName(char2.AsianFontName.Value);
				if (font != null)
				{
					char2.AsianFont.Value = font.ID;
				}
			}
		}
		if (char2.FontName.Value == StringTable.GetString2(-231423256))
		{
			char2.FontName.Value = GetThemeResolver().GetEffectScheme().GetMinorFont().GetLatin();
			if (shape.Diagram != null)
			{
				Font font2 = shape.Diagram.Fonts.GetFontByName(char2.FontName.Value);
				if (font2 != null)
				{
					char2.Font.Value = font2.ID;
				}
			}
		}
		if (char2.ComplexScriptFontName.Value == StringTable.GetString2(-231423256))
		{
			char2.ComplexScriptFontName.Value = GetThemeResolver().GetEffectScheme().GetMinorFont().GetComplexScript();
			if (shape.Diagram != null)
			{
				Font font3 = shape.Diagram.Fonts.GetFontByName(char2.ComplexScriptFontName.Value);
				if (font3 != null)
				{
					char2.ComplexScriptFont.Value = font3.ID;
				}
			}
		}
		return char2;
	}

	public Char GetCharStyle(int index)
	{
		// Defers to ResolveChar when theme styles apply, unless the diagram exists, has exactly
		// one theme, and that theme's exportName is null. In that case, and whenever theme styles
		// do not apply, the steps below run on the inherited character.
		if (UsesThemeStyles())
		{
			if (shape.Diagram == null || shape.Diagram.GetThemes().Count != 1 || shape.Diagram.GetThemes()[0].exportName != null)
			{
				return ResolveChar(index);
			}
		}
		bool themeApplied = false;
		Char char2;
		bool ignoresTheme = IsThemeIgnored();
		char2 = InheriteHelper.InheritChar(index, shape);
		// NeedsThemeCharColor returns true only when theme is set, so theme is non-null inside
		// this branch. themeApplied later suppresses the scheme text color and the style-sheet
		// font fallback.
		if (NeedsThemeCharColor(char2, ignoresTheme, index))
		{
			theme.ApplyFontTheme(char2, themeProps, ignoresTheme);
			themeApplied = true;
		}
		// Only after the font theme was applied, with ColorSchemeIndex 65535 and a color equal to
		// one fixed table value, is the color looked up on the master named in the
		// ColorSchemeIndex formula.
		if (char2 != null && char2.Color.Value == StringTable.GetString2(-231423664) && theme != null && themeProps.ColorSchemeIndex.Value == 65535 && themeApplied)
		{
			ApplyMasterCharColor(char2);
		}
		if (char2 != null)
		{
			bool colorFixed = false;
			// When both quick-style font color and font matrix are 101 and the shape's own
			// character at index has a default color, a resolved color that is null or equals one
			// of two table values is replaced by a fixed table value. colorFixed then skips the
			// theme color block below.
			if (themeProps != null && themeProps.QuickStyleFontColor.Value == 101 && themeProps.QuickStyleFontMatrix.Value == 101 && shape.Chars != null && shape.Chars.Count > index && shape.Chars[index].Color.IsDefault && (char2.Color == null || char2.Color.Value == StringTable.GetString2(-231417702) || char2.Color.Value == StringTable.GetString2(-231423256)))
			{
				char2.Color.Value = StringTable.GetString2(-231398052);
				colorFixed = true;
			}
			// Runs only with a theme, a non-default size, and either no master or a master whose
			// text background differs from a table value. One of three more conditions must also
			// hold: the shape's own character at index has a default or themed color; the resolved
			// color is themed on a nested shape with a master; or the shape has no characters
			// while its master has exactly one with a default color and the shape's line color is
			// default.
			if (!colorFixed && theme != null && ((shape.Chars != null && shape.Chars.Count > index && shape.Chars[index] != null && (GetShape().Chars[index].Color.IsDefault || shape.Chars[index].Color.IsThemed)) || (char2.Color.IsThemed && shape.MasterShape != null && shape.ParentShape != null) || (shape.Chars.Count == 0 && shape.MasterShape != null && GetShape().MasterShape.Chars != null && shape.MasterShape.Chars.Count == 1 && shape.Line.LineColor.IsDefault && GetShape().MasterShape.Chars != null && GetShape().MasterShape.Chars[0].Color.IsDefault)) && !char2.Size.IsDefault && (shape.MasterShape == null || (shape.MasterShape != null && shape.MasterShape.TextBlock.TextBkgnd.Value != StringTable.GetString2(-231428995))))
			{
				// For the listed FontSchemeIndex cases (33 without bold, 65534 with effect scheme
				// index 33, 43, 34 on a master without locked aspect, 35, 59), the scheme's text
				// color is used, but only when the font theme was not already applied.
				if ((themeProps.FontSchemeIndex.Value == 33 && (char2.Style.Value & StyleValue.Bold) == 0) || (themeProps.FontSchemeIndex.Value == 65534 && shape.Chars.Count > 0 && theme.EffectScheme().GetIndex() == 33) || themeProps.FontSchemeIndex.Value == 43 || (themeProps.FontSchemeIndex.Value == 34 && shape.MasterShape != null && shape.MasterShape.Protection.LockAspect.Value != BOOL.True) || themeProps.FontSchemeIndex.Value == 35 || themeProps.FontSchemeIndex.Value == 59)
				{
					if (!themeApplied)
					{
						Color textColor = theme.ColorScheme().GetTextColor();
						char2.Color.Value = DiagramValueConverter.FormatHtmlColor(textColor);
					}
				}
				// When the master has exactly one character with a themed color and the shape has
				// a user cell with a particular table name, that cell's value becomes the color
				// and overrides the steps above.
				if (shape.MasterShape != null && shape.MasterShape.Chars != null && shape.MasterShape.Chars.Count == 1 && shape.MasterShape.Chars[0].Color.IsThemed && shape.Users != null && shape.Users.FindUserByName(StringTable.GetString2(-231398062)) != null)
				{
					char2.Color.Value = shape.Users.FindUserByName(StringTable.GetString2(-231398062)).Value.Val;
				}
			}
		}
		// Font fallback, read from the whole inherited character list rather than from
		// InheritChar. When the entry has both Asian and Latin names equal to the marker and no
		// theme was applied, the font comes from the first style sheet's first character.
		// Otherwise a marker name with Font at int.MinValue takes the entry's font.
		CharCollection chars = InheriteHelper.InheritChars(shape);
		if (chars.Count > index && char2 != null)
		{
			Char @char = chars[index];
			if (@char.AsianFontName.Value == StringTable.GetString2(-231423256) && @char.FontName.Value == StringTable.GetString2(-231423256) && !themeApplied)
			{
				if (shape.Diagram != null)
				{
					char2.Font.Value = shape.Diagram.StyleSheets[0].Chars[0].Font.Value;
					char2.FontName.Value = shape.Diagram.StyleSheets[0].Chars[0].FontName.Value;
				}
			}
			else if (char2.FontName.Value == StringTable.GetString2(-231423256) && char2.Font.Value == int.MinValue)
			{
				char2.Font.Value = @char.Font.Value;
				char2.FontName.Value = @char.FontName.Value;
			}
		}
		return char2;
	}

	public Para GetParaStyle(int index)
	{
		return InheriteHelper.InheritPara(index, shape);
	}

	public TabCollection GetTabs(int index)
	{
		return InheriteHelper.InheritTabs(index, shape);
	}

	public double GetTextSize(float defaultSize)
	{
		// Takes the largest Size among the shape's own characters; sizes at or below 0 never win.
		// With no positive size, defaultSize is returned unchanged. Otherwise the size is divided
		// by PageScale / DrawingScale when both the view and the shape have a page. A size of 12
		// with PageScale 1 and DrawingScale 4 gives 12 / 0.25 = 48.
		double num = 0.0;
		if (shape.Chars != null)
		{
			foreach (Char item in shape.Chars)
			{
				if (item.Size.Value > num)
				{
					num = item.Size.Value;
				}
			}
		}
		if (num == 0.0)
		{
			return defaultSize;
		}
		double num2 = 1.0;
		if (page != null && shape.Page != null)
		{
			num2 = 1.0 / page.PageSheet.PageProps.DrawingScale.Value * page.PageSheet.PageProps.PageScale.Value;
		}
		return num / num2;
	}

	public Field GetField(int index)
	{
		// The shape's own field is kept unless it is missing or counts as empty. It counts as
		// empty when its V is empty and IsEmpty holds, when Val is null, or under a longer test:
		// empty Val, fewer than 6 fields, a particular formula, a V differing from a table value,
		// and a check on the first character's color, style or font. An empty field is then
		// replaced by the master's field at the same index, if there is a master.
		Field field = ((shape.Fields == null) ? null : shape.Fields.GetField(index));
		int num = ((shape.Fields == null) ? 0 : shape.Fields.Count);
		if (field == null || ((field.Value.Ufev.V == string.Empty && field.IsEmpty()) || (field.Value.Val == null || (field.Value.Val == string.Empty && num < 6 && field.Value.Ufev.F == StringTable.GetString2(-231420791) && (shape.Chars.Count == 0 || (shape.Chars != null && (shape.Chars[0].Color.Value != StringTable.GetString2(-231423664) || shape.Chars[0].Style.Value == StyleValue.Italic || (shape.Chars[0].Color.Value == StringTable.GetString2(-231423664) && shape.Chars[0].FontName.Value == StringTable.GetString2(-231348025))))) && field.Value.Ufev.V != StringTable.GetString2(-231372777)))))
		{
			if (shape.MasterShape != null)
			{
				Field field2 = shape.MasterShape.Fields.GetField(index);
				// Exception to the master fallback: if the master's formula contains a table
				// substring, the own formula equals a table value, and a particular user cell
				// exists with an empty value, the own field is returned.
				if (field2 != null && field2.Value.Ufev.F != null && field != null && field.Value.Ufev.F == StringTable.GetString2(-231420791) && field2.Value.Ufev.F.IndexOf(StringTable.GetString2(-231398082)) != -1)
				{
					User user = shape.Users.FindUserByName(StringTable.GetString2(-231362340));
					if (user != null && user.Value.Val == string.Empty)
					{
						return field;
					}
				}
				return field2;
			}
		}
		return field;
	}

	private void BuildThemedLineStyle()
	{
		// Theme-aware build of the cached line style. Each cell marked themed or default takes its
		// value from the resolver's style pair; every other cell is taken as it stands. It is
		// called from BuildLineStyle only when UsesThemeStyles holds.
		Line line = InheriteHelper.InheritLine(shape, false);
		ArrowSettingsProvider arrows = GetThemeResolver().GetStylePair();
		lineStyle = new ArrowEndSpec();
		// A preview with ColorSchemeIndex 65535 and a themed pattern draws pattern 0. Otherwise a
		// themed pattern comes from the style pair.
		if (isPreview && themeProps != null && themeProps.ColorSchemeIndex.Value == 65535 && line.LinePattern.IsThemed)
		{
			lineStyle.SetPattern(0);
		}
		else
		{
			lineStyle.SetPattern((int)(line.LinePattern.IsThemed ? ((LinePatternValue)arrows.GetBeginArrowType()) : line.LinePattern.Value));
		}
		lineStyle.SetTransparency(line.LineColorTrans.Value);
		// A themed weight is the style pair's value divided by 914400, so 9525 gives about 0.0104.
		lineStyle.SetWeight(line.LineWeight.IsThemed ? (arrows.GetSourceIndex() / 914400f) : ((float)line.LineWeight.Value));
		// A weight formula containing a table substring overrides the weight by parsing the
		// shape's own formula, not the inherited line's.
		if (shape.Line.LineWeight.UnitFormula.F.IndexOf(StringTable.GetString2(-231470051)) != -1)
		{
			lineStyle.SetWeight((float)FormulaEvaluator2.ParseLength(shape.Line.LineWeight.UnitFormula.F));
		}
		// Negative rounding is clamped to 0.
		lineStyle.SetRounding((float)line.Rounding.Value);
		if (lineStyle.GetRounding() < 0f)
		{
			lineStyle.SetRounding(0f);
		}
		// LineCap true gives flat dash caps; any other value gives round ones.
		lineStyle.SetDashCap((line.LineCap.Value == BOOL.True) ? DashCap.Flat : DashCap.Round);
		lineStyle.SetBeginArrow((line.BeginArrow.IsDefault || line.BeginArrow.IsThemed) ? arrows.GetBeginArrow() : line.BeginArrow.Value);
		lineStyle.SetEndArrow((line.EndArrow.IsDefault || line.EndArrow.IsThemed) ? arrows.GetEndArrow() : line.EndArrow.Value);
		lineStyle.SetBeginArrowSize(line.BeginArrowSize.Value);
		lineStyle.SetEndArrowSize(line.EndArrowSize.Value);
		// A color equal to a fixed table value is replaced by the resolver's resolved line color.
		if (!isPreview)
		{
			lineStyle.SetColor(CharClass.ToColor(line.LineColor.Value, shape.Diagram.Colors));
			if (line.LineColor.Value == StringTable.GetString2(-231423256))
			{
				lineStyle.SetColor(GetThemeResolver().GetLineColorResolved());
			}
		}
		else
		{
			// A preview calls GetFillStyle here, so building the line style also builds and caches
			// the fill style. A zero ArgbOverride gives an empty color.
			ShadowStyle style = GetFillStyle();
			lineStyle.SetColor((style.ArgbOverride() == 0) ? Color.Empty : style.ShadowColor());
		}
		// An arrow whose low byte is 254 is drawn as a child view built from a master. It needs
		// the first geometry to hold at least two coordinates, which GetArrowAngle reads. The
		// color is already set here, and AddArrowShape copies it.
		if ((lineStyle.GetBeginArrow() & 0xFF) == 254 && GetGeoms().Count > 0 && GetGeoms()[0].CoordinateCol.Count > 1)
		{
			AddArrowShape(line, true);
		}
		if ((lineStyle.GetEndArrow() & 0xFF) == 254 && GetGeoms().Count > 0 && GetGeoms()[0].CoordinateCol.Count > 1)
		{
			AddArrowShape(line, false);
		}
		// A line transparency of exactly 1 makes the line color empty.
		if (line.LineColorTrans.Value == 1.0)
		{
			lineStyle.SetColor(Color.Empty);
		}
		// Alpha is applied only to a fully opaque color, so an empty color stays empty. The alpha
		// is 255 - transparency*255: 0.4 gives 153, while -0.5 (382) and 1.5 (-127) both fall back
		// to 255.
		if (lineStyle.GetColor().A == byte.MaxValue)
		{
			int num = (int)(255.0 - lineStyle.GetTransparency() * 255.0);
			if (num > 255 || num < 0)
			{
				num = 255;
			}
			lineStyle.SetColor(Color.FromArgb(num, lineStyle.GetColor()));
		}
	}

	internal bool UsesThemeStyles()
	{
		// A ColorSchemeIndex of 65535 with no theme for that index disables theme styles.
		// Otherwise a theme, a resolver with a quick style and theme properties are all required.
		// Theme is checked first, so no resolver is created when theme is null.
		if (themeProps != null && themeProps.ColorSchemeIndex.Value == 65535)
		{
			ThemeModel schemeTheme = shape.Diagram.GetThemes().GetByColorSchemeIndex(65535);
			if (schemeTheme == null)
			{
				return false;
			}
		}
		return theme != null && GetThemeResolver().HasQuickStyle() && themeProps != null;
	}

	private bool NeedsThemeCharColor(Char charStyle, bool ignoresTheme, int index)
	{
		// The shape's own explicit, non-themed color at index always blocks theming. An inherited
		// color that is default, equals a table value, is themed on a shape that ignores the
		// theme, or has a particular formula is themed, but only when a theme exists.
		if (shape.Chars != null && shape.Chars.Count > index && !shape.Chars[index].Color.IsDefault && !shape.Chars[index].Color.IsThemed)
		{
			return false;
		}
		if (charStyle != null && (charStyle.Color.IsDefault || charStyle.Color.Value == StringTable.GetString2(-231417702) || (ignoresTheme && charStyle.Color.IsThemed) || charStyle.Color.UnitFormula.F == StringTable.GetString2(-231421085)))
		{
			return theme != null;
		}
		return false;
	}

	private void BuildLineStyle()
	{
		// Theme styles go through BuildThemedLineStyle. This path reads the inherited line
		// directly, then adjusts its values for page scale, preview, theme, arrows and patterns.
		if (UsesThemeStyles())
		{
			BuildThemedLineStyle();
			return;
		}
		Line line = InheriteHelper.InheritLine(shape);
		GeomCollection geomCollection = GetGeoms();
		lineStyle = new ArrowEndSpec();
		lineStyle.SetPattern((int)line.LinePattern.Value);
		lineStyle.SetTransparency(line.LineColorTrans.Value);
		lineStyle.SetWeight((float)line.LineWeight.Value);
		// A weight formula containing a table substring is parsed from the shape's own line and
		// overrides the inherited weight.
		if (shape.Line != null && shape.Line.LineWeight.UnitFormula.F.IndexOf(StringTable.GetString2(-231470051)) != -1)
		{
			lineStyle.SetWeight((float)FormulaEvaluator2.ParseLength(shape.Line.LineWeight.UnitFormula.F));
		}
		else if (line.LineWeight.IsDefault)
		{
			// An inherited weight left at default becomes 0.01.
			lineStyle.SetWeight(0.01f);
		}
		// On a page with view scale 4, resize type 0, equal page and drawing scales and metric ISO
		// sizing, the weight is divided by 4, so 0.02 becomes 0.005.
		if (GetPage() != null && GetPage().ViewScale == 4.0 && (int)GetPage().PageSheet.PageProps.DrawingResizeType.Value == 0 && GetPage().PageSheet.PageProps.PageScale.Value == GetPage().PageSheet.PageProps.DrawingScale.Value && GetPage().PageSheet.PageProps.DrawingSizeType.Value == DrawingSizeTypeValue.MetricIso)
		{
			lineStyle.SetWeight(lineStyle.GetWeight() / (float)GetPage().ViewScale);
		}
		lineStyle.SetRounding((float)line.Rounding.Value);
		if (lineStyle.GetRounding() < 0f)
		{
			lineStyle.SetRounding(0f);
		}
		lineStyle.SetDashCap((line.LineCap.Value == BOOL.True) ? DashCap.Flat : DashCap.Round);
		// Default arrows become 0 here rather than being taken from the theme.
		lineStyle.SetBeginArrow(line.BeginArrow.IsDefault ? 0 : line.BeginArrow.Value);
		lineStyle.SetEndArrow(line.EndArrow.IsDefault ? 0 : line.EndArrow.Value);
		lineStyle.SetBeginArrowSize(line.BeginArrowSize.Value);
		lineStyle.SetEndArrowSize(line.EndArrowSize.Value);
		// Round joins are used only when LineCap is false and neither end has an arrow.
		if (line.LineCap.Value == BOOL.False && line.BeginArrow.Value == 0 && line.EndArrow.Value == 0)
		{
			lineStyle.SetLineJoin(LineJoin.Round);
		}
		if (!isPreview)
		{
			if (shape.Diagram != null)
			{
				lineStyle.SetColor(CharClass.ToColor(line.LineColor.Value, shape.Diagram.Colors));
			}
			// A color equal to a fixed table value becomes black when there is no theme, when the
			// shape ignores the theme, or when the fill foreground is a table value or default
			// while the background equals another table value.
			if (line.LineColor.Value == StringTable.GetString2(-231423256) && (theme == null || (shape.Fill != null && ((shape.Fill.FillForegnd.Value == StringTable.GetString2(-231428995) || shape.Fill.FillForegnd.IsDefault) && shape.Fill.FillBkgnd.Value == StringTable.GetString2(-231423664))) || shape.IgnoresTheme()))
			{
				lineStyle.SetColor(Color.Black);
			}
		}
		else
		{
			// A preview line uses the fill style's color, which builds and caches the fill style
			// first.
			lineStyle.SetColor(GetFillStyle().ShadowColor());
		}
		// The theme's line settings are applied only to previews.
		if (isPreview && theme != null)
		{
			theme.ApplyLineTheme(lineStyle, themeProps);
		}
		// When the quick-style line matrix is set and the weight formula contains a table
		// substring, the theme supplies the width from that matrix.
		if (theme != null && !themeProps.QuickStyleLineMatrix.IsDefault && line.LineWeight.UnitFormula.F.IndexOf(StringTable.GetString2(-231397907)) != -1)
		{
			theme.ApplyLineWidth(lineStyle, themeProps.QuickStyleLineMatrix.Value);
		}
		if ((lineStyle.GetBeginArrow() & 0xFF) == 254 && geomCollection.Count > 0 && geomCollection[0].CoordinateCol.Count > 1)
		{
			AddArrowShape(line, true);
		}
		if ((lineStyle.GetEndArrow() & 0xFF) == 254 && geomCollection.Count > 0 && geomCollection[0].CoordinateCol.Count > 1)
		{
			AddArrowShape(line, false);
		}
		// A pattern whose low byte is 254 places repeated pattern shapes along the line, but only
		// when the diagram enables pattern rendering and the first geometry has at least two
		// coordinates.
		if ((lineStyle.GetPattern() & 0xFF) == 254 && shape.Diagram != null && shape.Diagram.IsPatternRenderingEnabled() && geomCollection.Count > 0 && geomCollection[0].CoordinateCol.Count > 1)
		{
			AddPatternShapes(line);
		}
		// Pattern 1 with medium arrows and a default own end arrow, on a master with a particular
		// routable-connector Misc setup, gets end arrow 4.
		if ((lineStyle.GetPattern() & 0xFF) == 1 && lineStyle.GetArrowSize() == ArrowSizeValue.Medium && shape.Line != null && shape.Line.EndArrow.IsDefault && theme != null && shape.MasterShape != null && shape.MasterShape.Misc.ObjType.Value == ObjTypeValue.ShapeRoutable && shape.MasterShape.Misc.GlueType.Value == GlueTypeValue.AllowDynamicGlue && shape.MasterShape.Misc.NoAlignBox.Value == BOOL.True && shape.MasterShape.Misc.DynFeedback.Value == DynFeedbackValue.ShowFiveLegs)
		{
			lineStyle.SetEndArrow(4);
		}
		if (line.LineColorTrans.Value == 1.0)
		{
			lineStyle.SetColor(Color.Empty);
		}
		if (lineStyle.GetColor().A == byte.MaxValue)
		{
			int num = (int)(255.0 - lineStyle.GetTransparency() * 255.0);
			if (num > 255 || num < 0)
			{
				num = 255;
			}
			lineStyle.SetColor(Color.FromArgb(num, lineStyle.GetColor()));
		}
	}

	internal Line GetResolvedLine()
	{
		// Returns the inherited line with its themed pattern, weight and arrows replaced by the
		// style pair's values and their IsThemed flags cleared, and a themed color replaced by the
		// resolver's line color. Without theme styles, the inherited line is returned as it
		// stands.
		Line line = InheriteHelper.InheritLine(shape);
		if (UsesThemeStyles())
		{
			ArrowSettingsProvider arrows = GetThemeResolver().GetStylePair();
			if (line.LinePattern.IsThemed)
			{
				line.LinePattern.Value = (LinePatternValue)arrows.GetBeginArrowType();
				line.LinePattern.IsThemed = false;
			}
			if (line.LineWeight.IsThemed)
			{
				line.LineWeight.Value = arrows.GetSourceIndex() / 914400f;
				line.LineWeight.IsThemed = false;
			}
			if (line.BeginArrow.IsDefault || line.BeginArrow.IsThemed)
			{
				line.BeginArrow.Value = arrows.GetBeginArrow();
				line.BeginArrow.IsThemed = false;
			}
			if (line.EndArrow.IsDefault || line.EndArrow.IsThemed)
			{
				line.EndArrow.Value = arrows.GetEndArrow();
				line.EndArrow.IsThemed = false;
			}
			if (line.LineColor.IsThemed)
			{
				line.LineColor.Value = DiagramValueConverter.FormatHtmlColor(GetThemeResolver().GetLineColorResolved());
			}
		}
		return line;
	}

	private RectangleF GetGeometryBounds(float width, float height)
	{
		// Bounding box of every coordinate in all geometries. MoveTo, LineTo and PolylineTo values
		// are used as they are, and RelMoveTo and RelLineTo values are multiplied by width and
		// height. num and val are the minimum and maximum y, and num3 and num2 the minimum and
		// maximum x.
		double num = double.MaxValue;
		double num3;
		double val = double.MinValue;
		num3 = double.MaxValue;
		double num2 = double.MinValue;
		bool flag = false;
		foreach (Geom item2 in GetGeoms())
		{
			foreach (Coordinate item in item2.CoordinateCol)
			{
				if (item is MoveTo)
				{
					num = System.Math.Min(num, (item as MoveTo).Y.Value);
					val = System.Math.Max(val, (item as MoveTo).Y.Value);
					num3 = System.Math.Min(num3, (item as MoveTo).X.Value);
					num2 = System.Math.Max(num2, (item as MoveTo).X.Value);
				}
				else if (item is LineTo)
				{
					num = System.Math.Min(num, (item as LineTo).Y.Value);
					val = System.Math.Max(val, (item as LineTo).Y.Value);
					num3 = System.Math.Min(num3, (item as LineTo).X.Value);
					num2 = System.Math.Max(num2, (item as LineTo).X.Value);
				}
				else if (item is RelLineTo)
				{
					num = System.Math.Min(num, (item as RelLineTo).Y.Value * (double)height);
					val = System.Math.Max(val, (item as RelLineTo).Y.Value * (double)height);
					num3 = System.Math.Min(num3, (item as RelLineTo).X.Value * (double)width);
					num2 = System.Math.Max(num2, (item as RelLineTo).X.Value * (double)width);
				}
				else if (item is RelMoveTo)
				{
					num = System.Math.Min(num, (item as RelMoveTo).Y.Value * (double)height);
					val = System.Math.Max(val, (item as RelMoveTo).Y.Value * (double)height);
					num3 = System.Math.Min(num3, (item as RelMoveTo).X.Value * (double)width);
					num2 = System.Math.Max(num2, (item as RelMoveTo).X.Value * (double)width);
				}
				else if (item is PolylineTo)
				{
					num = System.Math.Min(num, (item as PolylineTo).Y.Value);
					val = System.Math.Max(val, (item as PolylineTo).Y.Value);
					num3 = System.Math.Min(num3, (item as PolylineTo).X.Value);
					num2 = System.Math.Max(num2, (item as PolylineTo).X.Value);
				}
				else
				{
					flag = true;
				}
			}
		}
		// Any other coordinate kind, or no coordinates at all, falls back to (0, 0, width,
		// height). A width or height that rounds to 0 at three decimals becomes 1.
		if (val == double.MinValue || num == double.MaxValue || num2 == double.MinValue || num3 == double.MaxValue || flag)
		{
			return new RectangleF(0f, 0f, (System.Math.Round((double)width, 3) == 0.0) ? 1f : width, (System.Math.Round((double)height, 3) == 0.0) ? 1f : height);
		}
		// An extent that rounds to 0 becomes 1. Points (0, 0) and (2, 0) give (0, 0, 2, 1).
		return new RectangleF((float)num3, (float)num, (System.Math.Round(num2 - num3, 3) == 0.0) ? 1f : ((float)(num2 - num3)), (System.Math.Round(val - num, 3) == 0.0) ? 1f : ((float)(val - num)));
	}

	private void ApplyMasterCharColor(Char charStyle)
	{
		// Reads the name between two one-character delimiters in the ColorSchemeIndex formula.
		// Delimiters at 10 and 17 give Substring(11, 6). Only a shape without its own Master and
		// with a color equal to a table value takes the matching user cell from that master's
		// first shape. Any exception leaves the color unchanged.
		try
		{
			string text = themeProps.ColorSchemeIndex.Ufe.F;
			int num = text.IndexOf(StringTable.GetString2(-231465001));
			if (num != -1)
			{
				int num2 = text.IndexOf(StringTable.GetString2(-231468006));
				int num3 = text.IndexOf(StringTable.GetString2(-231468014));
				if (num2 != -1 && num3 != -1)
				{
					string text2 = text.Substring(num2 + 1, num3 - num2 - 1);
					Master master = shape.Diagram.Masters.FindMasterByName(text2);
					if (master != null)
					{
						UserCollection users = master.Shapes[0].Users;
						foreach (User item in users)
						{
							if (shape.Master == null && charStyle.Color.Value == StringTable.GetString2(-231423664) && item.NameU.Equals(StringTable.GetString2(-231398133)))
							{
								charStyle.Color.Value = item.Value.Val;
								return;
							}
						}
					}
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	private void ApplyMasterFillColor(bool useDefaultColors)
	{
		// Finds the master named in the ColorSchemeIndex formula, the same way
		// ApplyMasterCharColor does, and takes the shadow color from one of its first shape's user
		// cells. Any exception is swallowed and leaves fillStyle as far as it got.
		try
		{
			string text = themeProps.ColorSchemeIndex.Ufe.F;
			// The master's theme index minus one picks the user cell, so index 2 selects case 1.
			// Indexes outside -1, 0, 1, 2, 8 and 9 match no case and leave the color alone.
			int num = shape.Master.GetThemeIndex() - 1;
			int num2 = text.IndexOf(StringTable.GetString2(-231465001));
			if (num2 != -1)
			{
				int num3 = text.IndexOf(StringTable.GetString2(-231468006));
				int num4 = text.IndexOf(StringTable.GetString2(-231468014));
				if (num3 != -1 && num4 != -1)
				{
					string text2 = text.Substring(num3 + 1, num4 - num3 - 1);
					Master masterByName = shape.Diagram.Masters.FindMasterByName(text2);
					if (masterByName != null)
					{
						// A negative ArgbOverride is raised to 1 before any color is taken.
						if (fillStyle.ArgbOverride() < 0)
						{
							fillStyle.ArgbOverride(1);
						}
						UserCollection users = masterByName.Shapes[0].Users;
						foreach (User item in users)
						{
							switch (num)
							{
							case -1:
								// With useDefaultColors and an empty color, case -1 takes the
								// entry Count-3 from the diagram color table and case 9 takes
								// Count-2. Every call shown here passes false.
								if (useDefaultColors)
								{
									Color current = fillStyle.ShadowColor();
									if (current.IsEmpty)
									{
										fillStyle.ShadowColor(GetColors().GetEntry(GetColors().Count - 3).Color);
										return;
									}
								}
								if (item.NameU.Equals(StringTable.GetString2(-231397903)))
								{
									fillStyle.ShadowColor(ColorTranslator.FromHtml(item.Value.Val));
									return;
								}
								break;
							case 0:
								if (item.NameU.Equals(StringTable.GetString2(-231398133)))
								{
									fillStyle.ShadowColor(ColorTranslator.FromHtml(item.Value.Val));
									return;
								}
								break;
							case 1:
							case 8:
								if (item.NameU.Equals(StringTable.GetString2(-231397932)))
								{
									fillStyle.ShadowColor(ColorTranslator.FromHtml(item.Value.Val));
									return;
								}
								break;
							case 2:
								if (item.NameU.Equals(StringTable.GetString2(-231397903)))
								{
									fillStyle.ShadowColor(ColorTranslator.FromHtml(item.Value.Val));
									return;
								}
								break;
							case 9:
								if (useDefaultColors)
								{
									if (fillStyle.ShadowColor().IsEmpty)
									{
										fillStyle.ShadowColor(GetColors().GetEntry(GetColors().Count - 2).Color);
										return;
									}
								}
								if (item.NameU.Equals(StringTable.GetString2(-231397953)))
								{
									fillStyle.ShadowColor(ColorTranslator.FromHtml(item.Value.Val));
									return;
								}
								break;
							}
						}
					}
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	private void InheritStyleSheetGradient(GradientFill gradient)
	{
		// Fills this gradient's unset values from style sheet 0. Enabled is copied when it is 0,
		// the angle when it is double.MinValue, and the direction when it is int.MinValue. Nothing
		// happens when either gradient is missing.
		if (gradient == null)
		{
			return;
		}
		StyleSheet styleSheet = shape.Diagram.StyleSheets.GetStyleSheet(0);
		if (styleSheet == null || styleSheet.Fill == null || styleSheet.Fill.GradientFill == null)
		{
			return;
		}
		GradientFill gradientFill = styleSheet.Fill.GradientFill;
		if ((int)gradient.GradientEnabled.Value == 0)
		{
			gradient.GradientEnabled.Value = gradientFill.GradientEnabled.Value;
		}
		if (gradient.GradientAngle.Value == double.MinValue)
		{
			gradient.GradientAngle.Value = gradientFill.GradientAngle.Value;
		}
		if (gradient.GradientDir.Value == int.MinValue)
		{
			gradient.GradientDir.Value = gradientFill.GradientDir.Value;
		}
		// Stops are cloned in only when the gradient has none, so a single own stop blocks all
		// inherited stops.
		if (gradient.GradientStops.Count != 0)
		{
			return;
		}
		foreach (GradientStop gradientStop in gradientFill.GradientStops)
		{
			gradient.GradientStops.AddAndGetIndex((GradientStop)gradientStop.Clone());
		}
	}

	private void BuildThemedFillStyle()
	{
		// Theme-aware build of the cached fill style. Non-themed colors are converted first, then
		// the resolver's fill source fills the themed ones, then transparency, alpha and shadow
		// values follow. A preview fills only shadow values into this same object instead.
		Fill fill = InheriteHelper.InheritFill(shape, false);
		fillStyle = new ShadowStyle();
		Diagram diagram = shape.Diagram;
		if (!fill.FillBkgnd.IsThemed)
		{
			fillStyle.ShadowSecondaryColor(CharClass.ToColor(fill.FillBkgnd.Value, diagram.Colors));
		}
		if (!fill.FillForegnd.IsThemed)
		{
			// With no style sheets, an empty foreground is replaced by a fixed table color before
			// conversion.
			if (diagram.StyleSheets.Count == 0 && fill.FillForegnd.Value.Length == 0)
			{
				fill.FillForegnd.Value = StringTable.GetString2(-231419467);
			}
			fillStyle.ShadowColor(CharClass.ToColor(fill.FillForegnd.Value, diagram.Colors));
		}
		else
		{
			// A themed foreground starts as white. Outside preview it is then replaced from the
			// resolver's fill source.
			themedFill = true;
			fillStyle.ShadowColor(Color.White);
		}
		// A themed pattern, or a themed foreground transparency on a non-zero pattern whose
		// foreground formula contains a table substring, marks the fill as themed. Pattern 0
		// always clears the mark.
		if (fill.FillPattern.IsThemed || (fill.FillForegndTrans.IsThemed && fill.FillPattern.Value != 0 && fill.FillForegnd.UnitFormula.F.IndexOf(StringTable.GetString2(-231465750)) != -1))
		{
			themedFill = true;
		}
		if (fill.FillPattern.Value == 0)
		{
			themedFill = false;
		}
		// ArgbOverride holds the fill pattern number here, taken from the resolver when the
		// pattern is themed.
		fillStyle.ArgbOverride(fill.FillPattern.IsThemed ? GetThemeResolver().GetLineWeight() : fill.FillPattern.Value);
		if (fillStyle.ArgbOverride() == 254)
		{
			// For pattern 254, a formula with a particular prefix and suffix gives a name by
			// dropping its first five and last two characters. A 20-character formula gives the 13
			// characters from index 5.
			string text = fill.FillPattern.Ufe.F;
			if (text != null && text.StartsWith(StringTable.GetString2(-231398014)) && text.EndsWith(StringTable.GetString2(-231397994)))
			{
				fillStyle.ShadowName(text.Substring(5, text.Length - 7));
			}
		}
		if (!isPreview)
		{
			fillStyle.Gradient(InheriteHelper.InheritGradientFill(shape, false));
			// The resolver returns one of three source kinds: a color pair with layouts, a themed
			// style color, or a gradient. Each kind fills only the themed cells.
			object fillSource = GetThemeResolver().GetFontFace();
			if (fillSource is ColorGradientSource)
			{
				ColorGradientSource colorSource = (ColorGradientSource)fillSource;
				if (fill.FillBkgnd.IsThemed)
				{
					fillStyle.ShadowSecondaryColor(GetThemeResolver().ResolveFillColor(colorSource.GetBackgroundColor(), colorSource.GetBackgroundLayout()));
				}
				if (fill.FillForegnd.IsThemed)
				{
					themedFill = true;
					fillStyle.ShadowColor(GetThemeResolver().ResolveFillColor(colorSource.GetForegroundColor(), colorSource.GetForegroundLayout()));
				}
			}
			else if (fillSource is ThemedShapeStyle)
			{
				ThemedShapeStyle themedStyle = (ThemedShapeStyle)fillSource;
				if (fill.FillForegnd.IsThemed)
				{
					if (fill.FillPattern.Value != 0)
					{
						themedFill = true;
					}
					fillStyle.ShadowColor(GetThemeResolver().ResolveFillColor(themedStyle.GetFillColor(), themedStyle.GetStyleSet()));
				}
			}
			else if (fillSource is GradientSource)
			{
				GradientSource gradientSource = (GradientSource)fillSource;
				GradientFill gradientFill = fillStyle.Gradient();
				if (gradientFill.GradientAngle.IsThemed)
				{
					// A themed angle is the linear shade's angle divided by 60000 and then passed
					// to ToRadians. Without a linear shade, 3600000 gives 60.
					gradientFill.GradientAngle.Value = UnitConverter3.ToRadians(((gradientSource.GetLinearShade() != null) ? gradientSource.GetLinearShade().GetAngle() : 3600000) / 60000.0);
				}
				if (gradientFill.GradientEnabled.IsThemed)
				{
					gradientFill.GradientEnabled.Value = BOOL.True;
				}
				GradientStopCollection themeStops = GetThemeResolver().BuildGradientStops(gradientSource);
				// Merges the theme stops into the shape's stops by index. Missing stops are cloned
				// in, and the themed color, position and transparency of existing stops are
				// replaced. The loop ends when theme stops run out, or at an existing stop at
				// position 1 after the first. Three theme stops against one own stop merge stop 0
				// and append stops 1 and 2.
				for (int num = System.Math.Max(themeStops.Count, gradientFill.GradientStops.Count), i = 0; i < num; i++)
				{
					if (i >= themeStops.Count)
					{
						break;
					}
					GradientStop themeStop = themeStops[i];
					if (i >= gradientFill.GradientStops.Count)
					{
						gradientFill.GradientStops.AddAndGetIndex((GradientStop)themeStop.Clone());
					}
					else
					{
						if (gradientFill.GradientStops[i].Color.IsThemed)
						{
							themedFill = true;
							gradientFill.GradientStops[i].Color = (ColorValue)themeStop.Color.Clone();
						}
						if (gradientFill.GradientStops[i].Position.IsThemed)
						{
							gradientFill.GradientStops[i].Position = (DoubleValue)themeStop.Position.Clone();
						}
						if (gradientFill.GradientStops[i].Transparency.IsThemed)
						{
							gradientFill.GradientStops[i].Transparency = (DoubleValue)themeStop.Transparency.Clone();
						}
						if (i >= 1 && gradientFill.GradientStops[i].Position.Value == 1.0)
						{
							break;
						}
					}
				}
				if (fill.FillBkgnd.IsThemed)
				{
					fillStyle.ShadowSecondaryColor(GetThemeResolver().GetBackgroundColor());
				}
				if (fill.FillForegnd.IsThemed)
				{
					themedFill = true;
					// A themed foreground takes the first color of the resolver's color scheme.
					fillStyle.ShadowColor(GetThemeResolver().GetColorScheme().GetColors()[0].ToColor());
				}
				if (fill.FillBkgndTrans.IsThemed)
				{
					fillStyle.OffsetY(0.0);
				}
				if (fill.FillForegndTrans.IsThemed)
				{
					fillStyle.OffsetX(0.0);
				}
			}
			// Style-sheet values then fill whatever the shape and the theme left unset.
			InheritStyleSheetGradient(fillStyle.Gradient());
			// A gradient whose only two stops share color and transparency collapses to a solid
			// fill: pattern 1, the stop's color, and no stops.
			if (shape.Fill.FillPattern.Value != 1 && shape.Fill.GradientFill.GradientStops.Count > 0 && fillStyle.Gradient().GradientStops.Count == 2)
			{
				GradientStopCollection gradientStops = fillStyle.Gradient().GradientStops;
				if (gradientStops[0].Color.Value == gradientStops[1].Color.Value && gradientStops[0].Transparency.Value == gradientStops[1].Transparency.Value)
				{
					fillStyle.ShadowColor(CharClass.ToColor(gradientStops[0].Color.Value, shape.Diagram.Colors));
					fillStyle.ArgbOverride(1);
					fillStyle.Gradient().GradientStops.Clear();
				}
			}
			fillStyle.Bounds(GetGeometryBounds((float)xForm.Width.Value, (float)xForm.Height.Value));
			// OffsetX and OffsetY carry foreground and background transparency. A value of exactly
			// 1 empties the matching color before alpha is applied.
			fillStyle.OffsetX(fill.FillForegndTrans.Value);
			if (fillStyle.OffsetX() == 1.0)
			{
				fillStyle.ShadowColor(Color.Empty);
			}
			fillStyle.OffsetY(fill.FillBkgndTrans.Value);
			if (fillStyle.OffsetY() == 1.0)
			{
				fillStyle.ShadowSecondaryColor(Color.Empty);
			}
			// Alpha is 255 - transparency*255, so 0.25 gives 191. Values outside 0..255 fall back
			// to 255.
			int num2 = (int)(255.0 - fillStyle.OffsetY() * 255.0);
			if (num2 > 255 || num2 < 0)
			{
				num2 = 255;
			}
			int num3 = (int)(255.0 - fillStyle.OffsetX() * 255.0);
			if (num3 > 255 || num3 < 0)
			{
				num3 = 255;
			}
			fillStyle.ShadowSecondaryColor(Color.FromArgb(num2, fillStyle.ShadowSecondaryColor()));
			fillStyle.ShadowColor(Color.FromArgb(num3, fillStyle.ShadowColor()));
			// Shadow cells are copied across. Flags holds the shadow pattern and is raised to 1
			// when it is unset and the resolver has a shadow format.
			fillStyle.ShadowShow().Value = fill.ShapeShdwShow.Value;
			fillStyle.Flags(fill.ShdwPattern.Value);
			fillStyle.Width(fill.ShapeShdwOffsetX.Value);
			fillStyle.Height(fill.ShapeShdwOffsetY.Value);
			fillStyle.Blur(fill.ShapeShdwScaleFactor.Value);
			fillStyle.Spread(fill.ShapeShdwObliqueAngle.Value);
			fillStyle.ShadowType().Value = fill.ShapeShdwType.Value;
			ShapeLayout2 fontFormat = GetThemeResolver().GetFontFormat();
			if (fontFormat != null && fillStyle.Flags() == int.MinValue)
			{
				fillStyle.Flags(1);
			}
			if (!fill.ShdwForegnd.IsThemed)
			{
				fillStyle.FillColor(CharClass.ToColor(fill.ShdwForegnd.Value, shape.Diagram.Colors));
			}
			// FillColor and LineColor hold the shadow foreground and background colors. A positive
			// transparency t sets alpha to (1-t)*255, so 0.5 gives 127.
			if (fill.ShdwForegndTrans.Value > 0.0)
			{
				fillStyle.FillColor(Color.FromArgb((int)((1.0 - fill.ShdwForegndTrans.Value) * 255.0), fillStyle.FillColor()));
			}
			fillStyle.LineColor(CharClass.ToColor(fill.ShdwBkgnd.Value, shape.Diagram.Colors));
			if (fill.ShdwBkgndTrans.Value > 0.0)
			{
				fillStyle.LineColor(Color.FromArgb((int)((1.0 - fill.ShdwBkgndTrans.Value) * 255.0), fillStyle.LineColor()));
			}
		}
		else
		{
			// The preview branch fills ShadowColor and ShadowSecondaryColor with shadow colors,
			// and Angle with the blur value.
			fillStyle.ShadowShow().Value = fill.ShapeShdwShow.Value;
			fillStyle.Flags(fill.ShdwPattern.Value);
			if (!fill.ShapeShdwOffsetX.IsThemed)
			{
				fillStyle.Width(fill.ShapeShdwOffsetX.Value);
			}
			if (!fill.ShapeShdwOffsetY.IsThemed)
			{
				fillStyle.Height(fill.ShapeShdwOffsetY.Value);
			}
			fillStyle.Blur(fill.ShapeShdwScaleFactor.Value);
			fillStyle.Spread(fill.ShapeShdwObliqueAngle.Value);
			fillStyle.ShadowType().Value = fill.ShapeShdwType.Value;
			fillStyle.Angle((!fill.ShapeShdwBlur.IsThemed) ? fill.ShapeShdwBlur.Value : 0.0);
			ShapeLayout2 shadowFormat = GetThemeResolver().GetFontFormat();
			if (shadowFormat != null)
			{
				// With a theme shadow format, GetPinX is read in degrees and converted to radians,
				// and GetWidth divided by 96 gives a distance d. The offsets are d*cos and -d*sin.
				// A value of 45 and 96 gives d = 1 and offsets of about 0.707 and -0.707.
				double num4 = shadowFormat.GetHeight();
				double num5 = System.Math.PI * shadowFormat.GetPinX() / 180.0;
				double num6 = shadowFormat.GetWidth() / 96.0;
				LayoutBox shadowLayout = shadowFormat.GetLayout();
				// A simple shadow, or one of type 0, becomes simple. Its pattern, offsets and
				// scale are filled only where still at their unset values, and the scale defaults
				// to 1.
				if (fillStyle.ShadowType().Value == ShapeShdwTypeValue.Simple || (int)fillStyle.ShadowType().Value == 0)
				{
					fillStyle.ShadowType().Value = ShapeShdwTypeValue.Simple;
					if (fillStyle.Flags() == int.MinValue)
					{
						fillStyle.Flags(1);
					}
					if (fillStyle.Width() == double.MinValue)
					{
						fillStyle.Width(num6 * System.Math.Cos(num5));
					}
					if (fillStyle.Height() == double.MinValue)
					{
						fillStyle.Height((0.0 - num6) * System.Math.Sin(num5));
					}
					if (fillStyle.Blur() == double.MinValue)
					{
						fillStyle.Blur(1.0);
					}
				}
				if (fill.ShdwForegnd.IsThemed)
				{
					if (shadowFormat.GetFillColor() != Color.Empty)
					{
						fillStyle.ShadowColor(shadowFormat.GetFillColor());
					}
					else
					{
						fillStyle.ShadowColor(GetThemeResolver().ResolveFillColor(Color.Empty, shadowLayout));
					}
				}
				if (fill.ShapeShdwBlur.IsThemed)
				{
					fillStyle.Angle(num4);
				}
				// A positive left margin m scales the shadow foreground transparency by 1 -
				// m/100000, starting from 1 when themed or unset. A margin of 40000 gives 0.6.
				// This writes into the inherited fill object.
				if (shadowLayout.GetLeftMargin() > 0)
				{
					double num7 = 1.0 - shadowLayout.GetLeftMargin() / 100000.0;
					if (fill.ShdwForegndTrans.IsThemed || fill.ShdwForegndTrans.Value == double.MinValue)
					{
						fill.ShdwForegndTrans.Value = 1.0;
					}
					fill.ShdwForegndTrans.Value *= num7;
				}
			}
			// A non-themed shadow color is converted directly. A themed one with no shadow format
			// becomes black.
			if (!fill.ShdwForegnd.IsThemed)
			{
				fillStyle.ShadowColor(CharClass.ToColor(fill.ShdwForegnd.Value, shape.Diagram.Colors));
			}
			else if (shadowFormat == null)
			{
				fillStyle.ShadowColor(Color.Black);
			}
			if (fill.ShdwForegndTrans.Value > 0.0)
			{
				fillStyle.ShadowColor(Color.FromArgb((int)((1.0 - fill.ShdwForegndTrans.Value) * 255.0), fillStyle.ShadowColor()));
			}
			if (!fill.ShdwBkgnd.IsThemed)
			{
				fillStyle.ShadowSecondaryColor(CharClass.ToColor(fill.ShdwBkgnd.Value, shape.Diagram.Colors));
			}
			if (fill.ShdwBkgndTrans.Value > 0.0)
			{
				fillStyle.ShadowSecondaryColor(Color.FromArgb((int)((1.0 - fill.ShdwBkgndTrans.Value) * 255.0), fillStyle.ShadowSecondaryColor()));
			}
			// A themed or unset shadow pattern becomes 1 when the resolver's line style has an
			// effect, and 0 otherwise.
			if (fill.ShdwPattern.IsThemed || fill.ShdwPattern.Value == int.MinValue)
			{
				if (GetThemeResolver().GetLineStyle() == null || GetThemeResolver().GetLineStyle().GetEffect() == null)
				{
					fill.ShdwPattern.Value = 0;
				}
				else
				{
					fill.ShdwPattern.Value = 1;
				}
			}
			// ArgbOverride holds the shadow pattern only for a filled shape. It is forced to 0 for
			// a nested TopLevelShow shape, for a shape without geometry, and for blur values above
			// 3.
			fillStyle.ArgbOverride((fill.FillPattern.Value != 0) ? fill.ShdwPattern.Value : 0);
			if ((fill.ShapeShdwShow.Value == ShapeShdwShowValue.TopLevelShow && shape.ParentShape != null) || GetGeoms() == null || GetGeoms().Count == 0)
			{
				fillStyle.ArgbOverride(0);
			}
			if (fill.FillForegndTrans.Value == 1.0 || fill.ShdwForegndTrans.Value == 1.0)
			{
				fillStyle.ShadowColor(Color.Empty);
			}
			if (fillStyle.Angle() > 3.0)
			{
				fillStyle.ArgbOverride(0);
			}
		}
	}

	internal Fill ToFill()
	{
		// Turns the themed fill style back into plain fill cells. A preview writes the shadow
		// cells; otherwise the pattern, colors and transparencies are written. Without theme
		// styles, the inherited fill is returned as it stands.
		Fill fill = new Fill(shape.GetOwner());
		if (UsesThemeStyles())
		{
			ShadowStyle style = GetFillStyle();
			if (isPreview)
			{
				fill.ShdwForegnd.Value = DiagramValueConverter.FormatHtmlColor(style.ShadowColor());
				// Transparency is rebuilt from alpha as 1 - A/255, so an alpha of 191 gives about
				// 0.251.
				fill.ShdwForegndTrans.Value = 1f - style.ShadowColor().A / 255f;
				fill.ShdwPattern.Value = style.Flags();
				fill.ShapeShdwOffsetX.Value = style.Width();
				fill.ShapeShdwOffsetY.Value = style.Height();
				fill.ShapeShdwShow.Value = style.ShadowShow().Value;
				fill.ShapeShdwType.Value = style.ShadowType().Value;
				fill.ShapeShdwBlur.Value = style.Angle();
				fill.ShapeShdwObliqueAngle.Value = style.Spread();
				fill.ShapeShdwScaleFactor.Value = style.Blur();
				fill.ShdwBkgnd.Value = DiagramValueConverter.FormatHtmlColor(style.ShadowSecondaryColor());
				fill.ShdwBkgndTrans.Value = 1f - style.ShadowSecondaryColor().A / 255f;
			}
			else
			{
				fill.FillPattern.Value = style.ArgbOverride();
				fill.FillForegnd.Value = DiagramValueConverter.FormatHtmlColor(style.ShadowColor());
				fill.FillBkgnd.Value = DiagramValueConverter.FormatHtmlColor(style.ShadowSecondaryColor());
				fill.FillForegndTrans.Value = style.OffsetX();
				fill.FillBkgndTrans.Value = style.OffsetY();
			}
			fill.FillPattern.IsThemed = false;
			fill.FillForegndTrans.IsThemed = false;
			fill.FillBkgndTrans.IsThemed = false;
		}
		else
		{
			fill = InheriteHelper.InheritFill(shape, false);
		}
		return fill;
	}

	private void BuildFillStyle()
	{
		// Non-themed build. Outside preview, fill colors, transparency alpha, shadow colors and an
		// optional gradient are set. A preview fills the same slots from the shadow cells.
		if (UsesThemeStyles())
		{
			BuildThemedFillStyle();
			return;
		}
		Diagram diagram = shape.Diagram;
		Fill fill = InheriteHelper.InheritFill(shape);
		fillStyle = new ShadowStyle();
		if (!isPreview)
		{
			fillStyle.ArgbOverride(fill.FillPattern.Value);
			fillStyle.ShadowShow().Value = fill.ShapeShdwShow.Value;
			if (diagram != null)
			{
				fillStyle.ShadowColor(CharClass.ToColor(fill.FillForegnd.Value, diagram.Colors));
				fillStyle.ShadowSecondaryColor(CharClass.ToColor(fill.FillBkgnd.Value, diagram.Colors));
			}
			else
			{
				// Without a diagram, colors are converted through a new color table made from the
				// owner document.
				fillStyle.ShadowColor(CharClass.ToColor(fill.FillForegnd.Value, new ColorEntryCollection(shape.GetOwner().GetDocument())));
				fillStyle.ShadowSecondaryColor(CharClass.ToColor(fill.FillBkgnd.Value, new ColorEntryCollection(shape.GetOwner().GetDocument())));
			}
			fillStyle.Bounds(GetGeometryBounds((float)xForm.Width.Value, (float)xForm.Height.Value));
			fillStyle.OffsetX(fill.FillForegndTrans.Value);
			// A transparent fill on a themed shape with a master, ColorSchemeIndex 65535 and a
			// default own foreground takes its color from a master user cell.
			if (fillStyle.IsTransparent() && theme != null && themeProps.ColorSchemeIndex.Value == 65535 && shape.Master != null && shape.Fill.FillForegnd.IsDefault)
			{
				ApplyMasterFillColor(false);
			}
			if (fillStyle.OffsetX() == 1.0)
			{
				fillStyle.ShadowColor(Color.Empty);
			}
			fillStyle.OffsetY(fill.FillBkgndTrans.Value);
			if (fillStyle.OffsetY() == 1.0)
			{
				fillStyle.ShadowSecondaryColor(Color.Empty);
			}
			// Flags holds the shadow pattern, and FillColor and LineColor the shadow colors with
			// their own transparency alpha.
			fillStyle.Flags(fill.ShdwPattern.Value);
			if (!fill.ShdwForegnd.IsThemed && diagram != null)
			{
				fillStyle.FillColor(CharClass.ToColor(fill.ShdwForegnd.Value, diagram.Colors));
			}
			if (fill.ShdwForegndTrans.Value > 0.0)
			{
				fillStyle.FillColor(Color.FromArgb((int)((1.0 - fill.ShdwForegndTrans.Value) * 255.0), fillStyle.FillColor()));
			}
			if (diagram != null)
			{
				fillStyle.LineColor(CharClass.ToColor(fill.ShdwBkgnd.Value, diagram.Colors));
			}
			if (fill.ShdwBkgndTrans.Value > 0.0)
			{
				fillStyle.LineColor(Color.FromArgb((int)((1.0 - fill.ShdwBkgndTrans.Value) * 255.0), fillStyle.LineColor()));
			}
			fillStyle.Width(fill.ShapeShdwOffsetX.Value);
			fillStyle.Height(fill.ShapeShdwOffsetY.Value);
			fillStyle.Blur(fill.ShapeShdwScaleFactor.Value);
			fillStyle.Spread(fill.ShapeShdwObliqueAngle.Value);
			fillStyle.ShadowType().Value = fill.ShapeShdwType.Value;
			// Alpha is applied only when the transparency is set and not 1, so the emptied colors
			// stay empty. A transparency of 0.2 gives an alpha of 204.
			if (fillStyle.OffsetY() != double.MinValue && fillStyle.OffsetY() != 1.0)
			{
				int num = (int)(255.0 - fillStyle.OffsetY() * 255.0);
				if (num > 255 || num < 0)
				{
					num = 255;
				}
				fillStyle.ShadowSecondaryColor(Color.FromArgb(num, fillStyle.ShadowSecondaryColor()));
			}
			if (fillStyle.OffsetX() != double.MinValue && fillStyle.OffsetX() != 1.0)
			{
				int num2 = (int)(255.0 - fillStyle.OffsetX() * 255.0);
				if (num2 > 255 || num2 < 0)
				{
					num2 = 255;
				}
				fillStyle.ShadowColor(Color.FromArgb(num2, fillStyle.ShadowColor()));
			}
			GradientFill gradientFill = InheriteHelper.InheritGradientFill(shape);
			// A gradient is used when it is enabled and the fill type is gradient or stops exist.
			// Exactly two stops, or more than three, replace both colors with the first two stop
			// colors; three stops leave them alone.
			if (gradientFill.GradientEnabled.Value == BOOL.True && (fill.FillType == FillType.Gradient || gradientFill.GradientStops.Count > 0))
			{
				fillStyle.gradient = gradientFill;
				if ((gradientFill.GradientStops.Count == 2 || gradientFill.GradientStops.Count > 3) && diagram != null)
				{
					if (!gradientFill.GradientStops[0].Color.IsDefault)
					{
						fillStyle.ShadowColor(CharClass.ToColor(gradientFill.GradientStops[0].Color.Value, diagram.Colors));
					}
					if (!gradientFill.GradientStops[1].Color.IsDefault)
					{
						fillStyle.ShadowSecondaryColor(CharClass.ToColor(gradientFill.GradientStops[1].Color.Value, diagram.Colors));
					}
				}
			}
			return;
		}
		// A preview shows a shadow pattern only when the shape has a fill pattern. An AlwaysShow
		// shadow with pattern 0 is raised to 1.
		fillStyle.ArgbOverride((fill.FillPattern.Value != 0) ? fill.ShdwPattern.Value : 0);
		fillStyle.ShadowShow().Value = fill.ShapeShdwShow.Value;
		if (fill.ShapeShdwShow.Value == ShapeShdwShowValue.AlwaysShow && fill.ShdwPattern.Value == 0)
		{
			fillStyle.ArgbOverride(1);
		}
		if (diagram != null)
		{
			fillStyle.ShadowColor(CharClass.ToColor(fill.ShdwForegnd.Value, diagram.Colors));
		}
		if (fill.ShdwForegndTrans.Value > 0.0)
		{
			fillStyle.ShadowColor(Color.FromArgb((int)((1.0 - fill.ShdwForegndTrans.Value) * 255.0), fillStyle.ShadowColor()));
		}
		if (fill.FillForegndTrans.Value == 1.0)
		{
			fillStyle.ShadowColor(Color.Empty);
		}
		if (diagram != null)
		{
			fillStyle.ShadowSecondaryColor(CharClass.ToColor(fill.ShdwBkgnd.Value, diagram.Colors));
		}
		if (fill.ShdwBkgndTrans.Value > 0.0)
		{
			fillStyle.ShadowSecondaryColor(Color.FromArgb((int)((1.0 - fill.ShdwBkgndTrans.Value) * 255.0), fillStyle.ShadowSecondaryColor()));
		}
		fillStyle.Width(fill.ShapeShdwOffsetX.Value);
		fillStyle.Height(fill.ShapeShdwOffsetY.Value);
		fillStyle.Blur(fill.ShapeShdwScaleFactor.Value);
		fillStyle.Spread(fill.ShapeShdwObliqueAngle.Value);
		fillStyle.ShadowType().Value = fill.ShapeShdwType.Value;
	}

	private LineStyle2 BuildPen()
	{
		// The pen comes from the cached line style. Its scale is set to the page scale and each
		// dash entry is divided by it, so a scale of 0.25 turns a dash of 3 into 12. A layer color
		// replaces the pen's brush with a solid one.
		LineStyle2 pen = CharClass.CreatePen(GetLineStyle());
		if (pen != null)
		{
			double scale = GetPageScale();
			pen.SetScale((float)scale);
			for (int i = 0; i < pen.GetDashPattern().Length; i++)
			{
				pen.GetDashPattern()[i] = pen.GetDashPattern()[i] / (float)scale;
			}
		}
		ArgbColor layerColor = GetLayerColor();
		if (pen != null && layerColor != null)
		{
			pen.SetBrush(new SolidFillShape(layerColor));
		}
		return pen;
	}

	private MarkupNode BuildBrush()
	{
		// With a layer color, a solid brush becomes white, or the layer color in preview. A hatch
		// gets the layer color over white, and a linear gradient runs from the layer color to
		// white. In preview, both hatches and gradients become solid layer-colored brushes. Other
		// brush kinds pass through.
		MarkupNode brush = CharClass.CreateBrush(GetFillStyle(), this);
		ArgbColor layerColor = GetLayerColor();
		if (brush != null && layerColor != null)
		{
			if (brush.GetSource() == FillKind.Solid)
			{
				SolidFillShape solid = brush as SolidFillShape;
				if (!isPreview)
				{
					solid.SetShape(ArgbColor.FromColor(Color.White));
				}
				else
				{
					solid.SetShape(layerColor);
				}
			}
			else if (brush.GetSource() == FillKind.Hatch)
			{
				HatchBrushInfo hatch = brush as HatchBrushInfo;
				if (!isPreview)
				{
					hatch.SetForeColor(layerColor);
					hatch.SetBackColor(ArgbColor.FromColor(Color.White));
				}
				else
				{
					brush = new SolidFillShape(layerColor);
				}
			}
			else if (brush.GetSource() == FillKind.LinearGradient)
			{
				if (!isPreview)
				{
					GradientBrush gradient = brush as GradientBrush;
					gradient.SetStartColor(layerColor);
					gradient.SetEndColor(ArgbColor.FromColor(Color.White));
				}
				else
				{
					brush = new SolidFillShape(layerColor);
				}
			}
		}
		return brush;
	}

	internal ArgbColor GetLayerColor()
	{
		// Returns null without layer membership or without a page. A background page uses its own
		// layers.
		if (shape.LayerMem == null || shape.LayerMem.LayerMember.Value == string.Empty || page == null)
		{
			return null;
		}
		LayerCollection layers = page.PageSheet.Layers;
		if (shape.Page != null && shape.Page.Background == BOOL.True)
		{
			layers = shape.Page.PageSheet.Layers;
		}
		// A color is returned only for exactly one layer with a usable color, or exactly two
		// layers sharing one. A shape in two layers with different colors gets null.
		LayerCollection memberLayers = CharClass.FindLayers(shape.LayerMem.LayerMember.Value, layers);
		if (memberLayers.Count == 1 && memberLayers[0].Color.Value != null && memberLayers[0].Color.Value != string.Empty && memberLayers[0].Color.Value != StringTable.GetString2(-231373275))
		{
			return ArgbColor.FromColor(CharClass.ToColor(memberLayers[0].Color.Value, shape.Diagram.Colors));
		}
		if (memberLayers.Count == 2 && memberLayers[0].Color.Value != null && memberLayers[0].Color.Value != string.Empty && memberLayers[0].Color.Value != StringTable.GetString2(-231373275) && memberLayers[1].Color.Value != null && memberLayers[0].Color.Value == memberLayers[1].Color.Value)
		{
			return ArgbColor.FromColor(CharClass.ToColor(memberLayers[0].Color.Value, shape.Diagram.Colors));
		}
		return null;
	}

	private EmbeddedImage BuildForeignImage()
	{
		// No image is built in preview, without a Foreign cell, or when that cell is deleted. The
		// data is the shape's own, else its master's, and null when there is neither data nor
		// image bytes.
		if (shape.Foreign == null || shape.Foreign.Del == BOOL.True || isPreview)
		{
			return null;
		}
		ForeignData foreignData = null;
		if (!shape.ForeignData.IsEmpty())
		{
			foreignData = shape.ForeignData;
		}
		else if (shape.MasterShape != null && shape.MasterShape.ForeignData != null && !shape.MasterShape.ForeignData.IsEmpty())
		{
			foreignData = shape.MasterShape.ForeignData;
		}
		if (foreignData == null || foreignData.Value == null || foreignData.ImageData == null)
		{
			return null;
		}
		Foreign foreign = new Foreign(null);
		// Each image dimension falls back to the master's value when the shape's is unset. If
		// either is still unset, both are taken from the shape's size.
		foreign.ImgHeight.Value = (shape.Foreign.ImgHeight.Value == double.MinValue && shape.MasterShape != null && shape.MasterShape.Foreign.ImgHeight.Value != double.MinValue) ? shape.MasterShape.Foreign.ImgHeight.Value : shape.Foreign.ImgHeight.Value;
		foreign.ImgWidth.Value = (shape.Foreign.ImgWidth.Value == double.MinValue && shape.MasterShape != null && shape.MasterShape.Foreign.ImgWidth.Value != double.MinValue) ? shape.MasterShape.Foreign.ImgWidth.Value : shape.Foreign.ImgWidth.Value;
		if (foreign.ImgHeight.Value == double.MinValue || foreign.ImgWidth.Value == double.MinValue)
		{
			foreign.ImgHeight.Value = xForm.Height.Value;
			foreign.ImgWidth.Value = xForm.Width.Value;
		}
		if (!shape.Foreign.ImgOffsetX.IsDefault)
		{
			foreign.ImgOffsetX.Value = shape.Foreign.ImgOffsetX.Value;
		}
		if (!shape.Foreign.ImgOffsetY.IsDefault)
		{
			foreign.ImgOffsetY.Value = shape.Foreign.ImgOffsetY.Value;
		}
		// Image and shape bounds are both scaled by 72 before they are compared. A zero-area
		// overlap gives no image.
		RectangleF imageBounds = GetImageBounds(foreign);
		imageBounds = new RectangleF(imageBounds.X * 72f, imageBounds.Y * 72f, imageBounds.Width * 72f, imageBounds.Height * 72f);
		RectangleF pageBounds = GetPageBounds();
		pageBounds = new RectangleF(pageBounds.X * 72f, pageBounds.Y * 72f, pageBounds.Width * 72f, pageBounds.Height * 72f);
		RectangleF visible = RectangleF.Intersect(pageBounds, imageBounds);
		if (visible.Width == 0f || visible.Height == 0f)
		{
			return null;
		}
		// Each crop is the fraction of the image beyond a shape edge. A 2×2 shape with a 4×2 image
		// at X offset -1 gives image x -72..216 against 0..144, so the left and right crops are
		// 72/288 = 0.25.
		double cropLeft = (imageBounds.Left < pageBounds.Left) ? ((pageBounds.Left - imageBounds.Left) / imageBounds.Width) : 0f;
		double cropRight = (imageBounds.Right > pageBounds.Right) ? ((imageBounds.Right - pageBounds.Right) / imageBounds.Width) : 0f;
		double cropTop = (imageBounds.Top < pageBounds.Top) ? ((pageBounds.Top - imageBounds.Top) / imageBounds.Height) : 0f;
		double cropBottom = (imageBounds.Bottom > pageBounds.Bottom) ? ((imageBounds.Bottom - pageBounds.Bottom) / imageBounds.Height) : 0f;
		ImageCrop crop = new ImageCrop(cropLeft, cropRight, cropTop, cropBottom);
		EmbeddedImage image = null;
		CompressionType masterCompression = CompressionType.No;
		if (shape.MasterShape != null && shape.MasterShape.ForeignData != null)
		{
			masterCompression = shape.MasterShape.ForeignData.CompressionType;
		}
		// An uncompressed bitmap on a shape with a Master, whose master data is not JPEG, becomes
		// a transparent PNG. Other uncompressed or undefined bitmaps are converted to PNG. WMF
		// data gets a placeable header, and everything else is passed as raw bytes.
		if (foreignData.ForeignType == ForeignType.Bitmap && masterCompression != CompressionType.JPEG && (int)foreignData.CompressionType == 0 && shape.Master != null)
		{
			image = new EmbeddedImage(visible.Location, visible.Size, ImageFormatDetector.MakeTransparentPng(foreignData.ImageData), crop);
		}
		else
		{
			PointF location = new PointF(visible.Location.X, visible.Location.Y);
			SizeF size = new SizeF(visible.Size.Width, visible.Size.Height);
			if (foreignData.ForeignType == ForeignType.Bitmap && ((int)foreignData.CompressionType == 0 || foreignData.CompressionType == CompressionType.Undefined))
			{
				image = new EmbeddedImage(location, size, ImageFormatDetector.ConvertBmpToPng(foreignData.ImageData), crop);
			}
			else if (foreignData.ImageData != null && ImageFormatDetector.IsAnyWmf(foreignData.ImageData))
			{
				ShapeBounds imageInfo = ImageFormatDetector.GetImageInfo(foreignData.ImageData);
				byte[] data = ImageFormatDetector.BuildPlaceableHeader(foreignData.ImageData, imageInfo);
				image = new EmbeddedImage(location, size, data, crop);
			}
			else
			{
				image = new EmbeddedImage(location, size, foreignData.ImageData, crop);
			}
		}
		// The clip is the full, uncropped image rectangle.
		image.SetClipBounds(imageBounds);
		return image;
	}

	/// <summary>
	/// Shape box at the origin. On a background page it shrinks by half the line weight, so width 2
	/// with weight 0.02 gives 1.99. That calls GetLineStyle, which can add arrow and pattern
	/// children.
	/// </summary>
	[ConditionalWrite(true)]
	internal RectangleF GetPageBounds()
	{
		SizeF empty = new SizeF((float)xForm.Width.Value, (float)xForm.Height.Value);
		if (shape.Page != null && shape.Page.Background == BOOL.True)
		{
			empty = new SizeF((float)xForm.Width.Value - GetLineStyle().GetWeight() / 2f, (float)xForm.Height.Value - GetLineStyle().GetWeight() / 2f);
		}
		return new RectangleF(new PointF(0f, 0f), empty);
	}

	private RectangleF GetImageBounds(Foreign foreign)
	{
		// Offsets default to 0, and y is measured down from the top. A height of 3 with Y offset
		// 0.5 and image height 1 gives y = 1.5.
		double num = (foreign.ImgOffsetX.IsDefault ? 0.0 : foreign.ImgOffsetX.Value);
		double num2 = (foreign.ImgOffsetY.IsDefault ? 0.0 : foreign.ImgOffsetY.Value);
		double left = num;
		double num3 = xForm.Height.Value - num2 - foreign.ImgHeight.Value;
		PointF location = new PointF((float)left, (float)num3);
		SizeF size = new SizeF((float)foreign.ImgWidth.Value, (float)foreign.ImgHeight.Value);
		return new RectangleF(location, size);
	}

	private TextBlock ResolveTextBlock()
	{
		if (textBlock == null)
		{
			textBlock = InheriteHelper.InheritTextBlock(shape);
		}
		return textBlock;
	}

	private RectangleF ComputeTextRect()
	{
		RectangleF rectangleF;
		rectangleF = default(RectangleF);
		// Uses the text transform's size when it is set and finite, else the shape's size.
		// Explicit margins are subtracted unless the width is 0, so width 2 with margins of 0.1
		// gives 1.8, and the width can go negative.
		if (textXForm != null && !textXForm.IsEmpty() && DataConversionHelper.IsFiniteNumber(textXForm.TxtWidth.Value) && DataConversionHelper.IsFiniteNumber(textXForm.TxtHeight.Value))
		{
			rectangleF.Width = (float)textXForm.TxtWidth.Value;
			rectangleF.Height = (float)textXForm.TxtHeight.Value;
		}
		else
		{
			rectangleF.Width = (float)xForm.Width.Value;
			rectangleF.Height = (float)xForm.Height.Value;
		}
		TextBlock block = ResolveTextBlock();
		if (block != null)
		{
			if (!block.RightMargin.IsDefault && rectangleF.Width != 0f)
			{
				rectangleF.Width -= (float)block.RightMargin.Value;
			}
			if (!block.LeftMargin.IsDefault && rectangleF.Width != 0f)
			{
				rectangleF.Width -= (float)block.LeftMargin.Value;
			}
		}
		// A TxtWidth formula containing a table substring sets textWidthIsFormula, and it stays
		// set.
		if (textXForm != null && textXForm.TxtWidth.UnitFormula.F.IndexOf(StringTable.GetString2(-231398289)) != -1)
		{
			textWidthIsFormula = true;
		}
		return rectangleF;
	}

	private float ComputeLeftMargin()
	{
		// Returns 0 when there is no text block or the margin is default. ComputeBottomMargin
		// follows the same rule.
		float result = 0f;
		TextBlock block = ResolveTextBlock();
		if (block != null && !block.LeftMargin.IsDefault)
		{
			result = (float)block.LeftMargin.Value;
		}
		return result;
	}

	private float ComputeBottomMargin()
	{
		float result = 0f;
		TextBlock block = ResolveTextBlock();
		if (block != null && !block.BottomMargin.IsDefault)
		{
			result = (float)block.BottomMargin.Value;
		}
		return result;
	}

	private Text ResolveText()
	{
		// Own non-empty text wins. A non-group shape with a master falls back to the master's text
		// when any of the four conditions below holds; otherwise the result is null.
		Text text = null;
		if (shape.Text != null && !shape.Text.IsEmpty())
		{
			text = shape.Text;
		}
		else if (shape.MasterShape != null && shape.MasterShape.Text != null && !shape.MasterShape.Text.IsEmpty() && !shape.IsGroup())
		{
			// fieldOnly needs a single field whose UICod equals UIFmt, characters present, and a
			// non-negative text pin Y on the shape or its master.
			bool fieldOnly = shape.Fields != null && shape.Fields.Count == 1 && shape.Fields[0].UICod.Value == shape.Fields[0].UIFmt.Value && shape.Chars != null && shape.Chars.Count > 0 && (shape.TextXForm.TxtPinY.Value >= 0.0 || (shape.MasterShape != null && shape.MasterShape.TextXForm.TxtPinY.Value >= 0.0));
			bool topLevelShape = shape.ParentShape == null && shape.Type == TypeValue.Shape;
			bool inheritsInGroup = shape.ParentShape != null && ((shape.ParentShape.IsGroup() && (int)shape.Type == 0) || (shape.MasterShape.IsGroup() && shape.MasterShape.Chars != null && shape.MasterShape.Chars.Count > 0) || (shape.Type == TypeValue.Shape && !shape.ParentShape.IsGroup()) || (shape.Chars != null && shape.Chars.Count > 0));
			bool topLevelUntyped = shape.ParentShape == null && (int)shape.Type == 0;
			if (fieldOnly || topLevelShape || inheritsInGroup || topLevelUntyped)
			{
				// For an untyped top-level shape, a deleted child that uses the same master shape
				// suppresses the text entirely. This loop needs shape.Shapes to exist.
				if (shape.ParentShape == null && (int)shape.Type == 0)
				{
					long iD = shape.MasterShape.ID;
					foreach (Shape child in shape.Shapes)
					{
						if (child.MasterShape != null && child.MasterShape.ID == iD && child.Del == BOOL.True)
						{
							return null;
						}
					}
				}
				return shape.MasterShape.Text;
			}
		}
		return text;
	}

	private void AddPatternShapes(Line line)
	{
		// Places copies of the pattern master's first shape along the first geometry. Nothing is
		// placed when no master is found or its first shape uses quick-style variation 4.
		double offset;
		Master master = FindPatternMaster(line);
		if (master == null)
		{
			return;
		}
		if (master.Shapes.Count > 0 && master.Shapes[0].GetThemeProps() != null && master.Shapes[0].GetThemeProps().QuickStyleVariation.Value == 4)
		{
			return;
		}
		int count = GetGeoms()[0].CoordinateCol.Count;
		MoveTo moveTo = GetGeoms()[0].CoordinateCol[0] as MoveTo;
		double num = 0.0;
		double num2 = 0.0;
		double num3 = 0.0;
		double num4 = 0.0;
		if (moveTo != null)
		{
			num = (float)moveTo.X.Value;
			num2 = (float)moveTo.Y.Value;
		}
		LineTo lineTo = GetGeoms()[0].CoordinateCol[count - 1] as LineTo;
		if (lineTo != null)
		{
			num3 = (float)lineTo.X.Value;
			num4 = (float)lineTo.Y.Value;
		}
		// A two-point line with |dx + dy| < 1 gets one copy at its midpoint. (0, 0) to (0, 0.6)
		// places one at (0, 0.3).
		offset = num3 - num + num4 - num2;
		if (System.Math.Abs(offset) < 1.0 && count == 2)
		{
			if (num == num3)
			{
				AddPatternShape(num, num2 + (num4 - num2) / 2.0, master, moveTo, lineTo, null);
			}
			else
			{
				AddPatternShape(num + (num3 - num) / 2.0, num2, master, moveTo, lineTo, null);
			}
		}
		if (count <= 2)
		{
			return;
		}
		offset = 0.0;
		// Longer paths walk their segments backwards. Copies start 0.25 past the later endpoint
		// and step by 0.475 toward the earlier one, and the leftover is carried to the next
		// segment. A segment from x 0 back to 1.0 places copies at 0.25 and 0.725 and carries 0.2.
		// Only horizontal or vertical segments are used.
		for (int num5 = count - 1; num5 > 0; num5--)
		{
			LineTo lineTo2 = GetGeoms()[0].CoordinateCol[num5] as LineTo;
			LineTo lineTo3 = GetGeoms()[0].CoordinateCol[num5 - 1] as LineTo;
			if (lineTo3 == null)
			{
				MoveTo moveTo2 = GetGeoms()[0].CoordinateCol[num5 - 1] as MoveTo;
				if (moveTo2 == null || lineTo2 == null)
				{
					continue;
				}
				// In a vertical segment that follows a MoveTo, the carried offset replaces the
				// 0.25 start instead of being subtracted.
				if (lineTo2.X.Value == moveTo2.X.Value)
				{
					double num6 = lineTo2.Y.Value + 0.25;
					if (offset != 0.0)
					{
						num6 = lineTo2.Y.Value + offset;
					}
					while (true)
					{
						if (num6 >= moveTo2.Y.Value)
						{
							offset = num6 - moveTo2.Y.Value;
							break;
						}
						AddPatternShape(lineTo2.X.Value, num6, master, moveTo2, lineTo2, null);
						num6 += 0.475;
					}
					continue;
				}
				double num7 = lineTo2.X.Value + 0.25;
				if (offset != 0.0)
				{
					num7 -= offset;
				}
				while (true)
				{
					if (num7 >= moveTo2.X.Value)
					{
						offset = num7 - moveTo2.X.Value;
						break;
					}
					AddPatternShape(num7, lineTo2.Y.Value, master, moveTo2, lineTo2, null);
					num7 += 0.475;
				}
				continue;
			}
			if (lineTo2 == null)
			{
				continue;
			}
			if (lineTo2.X.Value == lineTo3.X.Value)
			{
				double num8 = lineTo2.Y.Value + 0.25;
				if (offset != 0.0)
				{
					num8 -= offset;
				}
				while (true)
				{
					if (num8 >= lineTo3.Y.Value)
					{
						offset = num8 - lineTo3.Y.Value;
						break;
					}
					AddPatternShape(lineTo2.X.Value, num8, master, null, lineTo3, lineTo2);
					num8 += 0.475;
				}
			}
			else if (lineTo2.Y.Value == lineTo3.Y.Value)
			{
				double num9 = lineTo2.X.Value + 0.25;
				if (offset != 0.0)
				{
					num9 -= offset;
				}
				while (true)
				{
					if (num9 >= lineTo3.X.Value)
					{
						offset = num9 - lineTo3.X.Value;
						break;
					}
					AddPatternShape(num9, lineTo2.Y.Value, master, null, lineTo3, lineTo2);
					num9 += 0.475;
				}
			}
		}
	}

	private void AddPatternShape(double x, double y, Master master, MoveTo moveTo, LineTo lineTo, LineTo nextLineTo)
	{
		// Each copy is flipped on both axes, pinned at (x, y), turned by GetSegmentAngle and added
		// through GetChildShapes, so the copy is dropped on preview views.
		Shape patternShape = new Shape();
		patternShape.XForm.FlipX.Value = BOOL.True;
		patternShape.XForm.FlipY.Value = BOOL.True;
		patternShape.XForm.PinX.Value = (float)x;
		patternShape.XForm.PinY.Value = (float)y;
		patternShape.XForm.Angle.Value = GetSegmentAngle(moveTo, lineTo, nextLineTo);
		patternShape.Master = master;
		patternShape.MasterShape = master.Shapes[0];
		patternShape.Diagram = shape.Diagram;
		ShapeView view = new ShapeView(patternShape, page, false);
		GetChildShapes().AddAndGetIndex(view);
	}

	private void AddArrowShape(Line line, bool isBegin)
	{
		// Builds an arrowhead from the master named in the arrow formula; nothing happens without
		// a master. The arrow line takes the current line style color. A fill foreground that
		// equals either of two table values becomes a solid fill in that color.
		Shape arrowShape;
		Master master = FindArrowMaster(line, isBegin);
		float num = 1f;
		if (master != null)
		{
			arrowShape = new Shape();
			if (line.LineColor != null)
			{
				arrowShape.Line.LineColor.Value = DiagramValueConverter.FormatHtmlColor(lineStyle.GetColor());
				if (master.Shapes[0].Fill != null)
				{
					arrowShape.Fill.FillForegnd = (ColorValue)master.Shapes[0].Fill.FillForegnd.Clone();
				}
				if (arrowShape.Fill.FillForegnd.Value == StringTable.GetString2(-231423664) || arrowShape.Fill.FillForegnd.Value == StringTable.GetString2(-231417702))
				{
					arrowShape.Fill.FillPattern.Value = 1;
					arrowShape.Fill.FillForegnd.Value = DiagramValueConverter.FormatHtmlColor(lineStyle.GetColor());
				}
			}
			// A begin arrow is flipped on both axes and pinned at the first MoveTo. An end arrow
			// is pinned at the last LineTo.
			if (isBegin)
			{
				arrowShape.XForm.FlipX.Value = BOOL.True;
				arrowShape.XForm.FlipY.Value = BOOL.True;
				MoveTo moveTo = GetGeoms()[0].CoordinateCol[0] as MoveTo;
				if (moveTo != null)
				{
					arrowShape.XForm.PinX.Value = (float)moveTo.X.Value;
					arrowShape.XForm.PinY.Value = (float)moveTo.Y.Value;
				}
			}
			else
			{
				LineTo lineTo = GetGeoms()[0].CoordinateCol[GetGeoms()[0].CoordinateCol.Count - 1] as LineTo;
				if (lineTo != null)
				{
					arrowShape.XForm.PinX.Value = (float)lineTo.X.Value;
					arrowShape.XForm.PinY.Value = (float)lineTo.Y.Value;
				}
			}
			arrowShape.XForm.Angle.Value = GetArrowAngle(isBegin);
			arrowShape.Master = master;
			arrowShape.MasterShape = master.Shapes[0];
			int patternFlags = master.PatternFlags;
			// When master flag bit 0x400 is clear, the scale is 80 times the master height and the
			// local pin is zeroed. A height of 0.1 gives 8, so lineScale becomes 0.125.
			if ((patternFlags & 0x400) == 0)
			{
				num = 80f * (float)master.Shapes[0].XForm.Height.Value;
				arrowShape.XForm.LocPinX.Value = 0.0;
				arrowShape.XForm.LocPinY.Value = 0.0;
			}
			arrowShape.Diagram = shape.Diagram;
			ShapeView view = new ShapeView(arrowShape, page, false);
			view.lineScale = 1f / num;
			GetChildShapes().AddAndGetIndex(view);
		}
	}

	private double GetSegmentAngle(MoveTo moveTo, LineTo lineTo, LineTo nextLineTo)
	{
		// Returns radians: π/2 for a vertical segment going up, -π/2 going down, π for a
		// horizontal segment going left, and 0 otherwise. Later checks override earlier ones. When
		// moveTo is null, the direction comes from lineTo to nextLineTo with no diagonal case.
		double num = 0.0;
		if (moveTo != null)
		{
			if (lineTo != null)
			{
				if (NearlyEqual(moveTo.X.Value, lineTo.X.Value) && moveTo.Y.Value < lineTo.Y.Value)
				{
					num = System.Math.PI / 2.0;
				}
				if (NearlyEqual(moveTo.X.Value, lineTo.X.Value) && moveTo.Y.Value > lineTo.Y.Value)
				{
					num = 0.0 - System.Math.PI / 2.0;
				}
				if (NearlyEqual(moveTo.Y.Value, lineTo.Y.Value) && moveTo.X.Value > lineTo.X.Value)
				{
					num = System.Math.PI;
				}
				if (!NearlyEqual(moveTo.Y.Value, lineTo.Y.Value) && !NearlyEqual(moveTo.X.Value, lineTo.X.Value) && NearlyEqual(moveTo.X.Value, moveTo.Y.Value))
				{
					double num2 = lineTo.X.Value - moveTo.X.Value;
					double num3 = lineTo.Y.Value - moveTo.Y.Value;
					double num4 = System.Math.Sqrt(num2 * num2 + num3 * num3);
					// Used only for a diagonal segment whose start has x ≈ y. It gives the angle
					// in radians. For example, dx = dy gives asin(0.707) = 45 degrees, and
					// (-180 + 45)/180 * pi = -0.75 pi.
					num = (-180.0 + System.Math.Asin(num2 / num4) * 180.0 / System.Math.PI) / 180.0 * System.Math.PI;
				}
			}
		}
		else if (lineTo != null && nextLineTo != null)
		{
			if (NearlyEqual(lineTo.X.Value, nextLineTo.X.Value) && lineTo.Y.Value < nextLineTo.Y.Value)
			{
				num = System.Math.PI / 2.0;
			}
			if (NearlyEqual(lineTo.X.Value, nextLineTo.X.Value) && lineTo.Y.Value > nextLineTo.Y.Value)
			{
				num = 0.0 - System.Math.PI / 2.0;
			}
			if (NearlyEqual(lineTo.Y.Value, nextLineTo.Y.Value) && lineTo.X.Value > nextLineTo.X.Value)
			{
				num = System.Math.PI;
			}
		}
		return num;
	}

	private double GetArrowAngle(bool isBegin)
	{
		// The begin arrow uses the first two coordinates. The end arrow uses the last two when
		// there is more than one LineTo, else the first two with an Atan2 diagonal. Callers
		// guarantee at least two coordinates.
		double num = 0.0;
		if (isBegin)
		{
			MoveTo moveTo = GetGeoms()[0].CoordinateCol[0] as MoveTo;
			LineTo lineTo = GetGeoms()[0].CoordinateCol[1] as LineTo;
			if (moveTo != null && lineTo != null)
			{
				if (NearlyEqual(moveTo.X.Value, lineTo.X.Value) && moveTo.Y.Value < lineTo.Y.Value)
				{
					num = System.Math.PI / 2.0;
				}
				if (NearlyEqual(moveTo.X.Value, lineTo.X.Value) && moveTo.Y.Value > lineTo.Y.Value)
				{
					num = 0.0 - System.Math.PI / 2.0;
				}
				if (NearlyEqual(moveTo.Y.Value, lineTo.Y.Value) && moveTo.X.Value > lineTo.X.Value)
				{
					num = System.Math.PI;
				}
				if (!NearlyEqual(moveTo.Y.Value, lineTo.Y.Value) && !NearlyEqual(moveTo.X.Value, lineTo.X.Value) && NearlyEqual(moveTo.X.Value, moveTo.Y.Value))
				{
					double num2 = lineTo.X.Value - moveTo.X.Value;
					double num3 = lineTo.Y.Value - moveTo.Y.Value;
					double num4 = System.Math.Sqrt(num2 * num2 + num3 * num3);
					num = (-180.0 + System.Math.Asin(num2 / num4) * 180.0 / System.Math.PI) / 180.0 * System.Math.PI;
				}
			}
		}
		else if (GetGeoms()[0].CoordinateCol.LineToCol.Count > 1)
		{
			LineTo lineTo2 = GetGeoms()[0].CoordinateCol[GetGeoms()[0].CoordinateCol.Count - 2] as LineTo;
			LineTo lineTo3 = GetGeoms()[0].CoordinateCol[GetGeoms()[0].CoordinateCol.Count - 1] as LineTo;
			if (lineTo2 != null && lineTo3 != null)
			{
				if (NearlyEqual(lineTo2.X.Value, lineTo3.X.Value) && lineTo2.Y.Value < lineTo3.Y.Value)
				{
					num = System.Math.PI / 2.0;
				}
				if (NearlyEqual(lineTo2.X.Value, lineTo3.X.Value) && lineTo2.Y.Value > lineTo3.Y.Value)
				{
					num = 0.0 - System.Math.PI / 2.0;
				}
				if (NearlyEqual(lineTo2.Y.Value, lineTo3.Y.Value) && lineTo2.X.Value > lineTo3.X.Value)
				{
					num = System.Math.PI;
				}
			}
		}
		else
		{
			MoveTo moveTo2 = GetGeoms()[0].CoordinateCol[0] as MoveTo;
			LineTo lineTo4 = GetGeoms()[0].CoordinateCol[1] as LineTo;
			if (moveTo2 != null && lineTo4 != null)
			{
				if (NearlyEqual(moveTo2.X.Value, lineTo4.X.Value) && moveTo2.Y.Value < lineTo4.Y.Value)
				{
					num = System.Math.PI / 2.0;
				}
				if (NearlyEqual(moveTo2.X.Value, lineTo4.X.Value) && moveTo2.Y.Value > lineTo4.Y.Value)
				{
					num = 0.0 - System.Math.PI / 2.0;
				}
				if (NearlyEqual(moveTo2.Y.Value, lineTo4.Y.Value) && moveTo2.X.Value > lineTo4.X.Value)
				{
					num = System.Math.PI;
				}
				if (!NearlyEqual(moveTo2.Y.Value, lineTo4.Y.Value) && !NearlyEqual(moveTo2.X.Value, lineTo4.X.Value) && NearlyEqual(moveTo2.X.Value, moveTo2.Y.Value))
				{
					double num5 = lineTo4.X.Value - moveTo2.X.Value;
					double num6 = lineTo4.Y.Value - moveTo2.Y.Value;
					// This fallback branch uses Atan2 in radians.
					double num7 = System.Math.Atan2(num6, num5);
					num = num7;
				}
			}
		}
		return num;
	}

	private static bool NearlyEqual(double first, double second)
	{
		// Compares values rounded to one decimal with the default to-even rounding. 1.04 and 0.96
		// both give 1.0 and match, while 1.04 and 1.06 give 1.0 and 1.1 and do not.
		return System.Math.Round(first, 1) == System.Math.Round(second, 1);
	}

	private Master FindPatternMaster(Line line)
	{
		// A formula containing a table substring is evaluated first.
		string text = line.LinePattern.Ufe.F;
		if (text.IndexOf(StringTable.GetString2(-231453837)) != -1)
		{
			ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
			FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
			text = evaluator.ResolveText(shape, line.LinePattern.Ufe);
		}
		string text2 = text;
		// A formula of three characters or fewer falls back to the master shape's pattern formula.
		if (text2.Length <= 3 && shape.MasterShape != null)
		{
			text2 = shape.MasterShape.Line.LinePattern.Ufe.F;
		}
		if (text2.Length > 3)
		{
			// The first three characters are dropped and table-defined characters are trimmed from
			// both ends. The rest names the master, looked up with GetMasterByName.
			text2 = text2.Substring(3).TrimStart(StringTable.GetString2(-231417474).ToCharArray()).TrimEnd(StringTable.GetString2(-231417482).ToCharArray())
				.Trim(StringTable.GetString2(-231433990).ToCharArray());
		}
		return shape.Diagram.Masters.GetMasterByName(text2);
	}

	private Master FindArrowMaster(Line line, bool isBegin)
	{
		// Like FindPatternMaster, but for the begin or end arrow formula, with lookup through
		// FindMaster.
		string text = (isBegin ? line.BeginArrow.Ufe.F : line.EndArrow.Ufe.F);
		if (text.IndexOf(StringTable.GetString2(-231453837)) != -1)
		{
			ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
			FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
			text = (isBegin ? evaluator.ResolveText(shape, line.BeginArrow.Ufe) : evaluator.ResolveText(shape, line.EndArrow.Ufe));
		}
		string text2 = text;
		if (text2.Length <= 3 && shape.MasterShape != null)
		{
			text2 = (isBegin ? shape.MasterShape.Line.BeginArrow.Ufe.F : shape.MasterShape.Line.EndArrow.Ufe.F);
		}
		if (text2.Length > 3)
		{
			// When a table substring is present, the name is cut from the text starting there.
			// Characters 5 to closing-index minus 1 are kept, so a closing marker at 12 gives six
			// characters.
			int num = text2.IndexOf(StringTable.GetString2(-231398014));
			if (num != -1)
			{
				string text3 = text2.Substring(num);
				int num2 = text3.IndexOf(StringTable.GetString2(-231417482));
				if (num2 != -1)
				{
					text2 = text3.Substring(5, num2 - 6);
				}
			}
			else
			{
				text2 = text2.Substring(3).TrimStart(StringTable.GetString2(-231417474).ToCharArray()).TrimEnd(StringTable.GetString2(-231417482).ToCharArray())
					.Trim(StringTable.GetString2(-231433990).ToCharArray());
			}
		}
		return shape.Diagram.Masters.FindMaster(text2);
	}

	private void ResolveTheme()
	{
		// Leaves theme and themeProps null when the diagram has no themes. The properties come
		// from the shape merged with the page's. The theme is FindTheme's match, else the page's
		// theme, else the diagram's first theme.
		if (shape.Diagram == null || shape.Diagram.GetThemes().Count == 0)
		{
			return;
		}
		themeProps = InheriteHelper.InheritThemeProps(shape);
		if (page != null)
		{
			InheriteHelper.InheritThemeProps(themeProps, page.PageSheet.GetThemeProps());
		}
		if (shape.Diagram != null)
		{
			theme = shape.Diagram.GetThemes().FindTheme(themeProps);
			if (theme == null && page != null)
			{
				theme = page.GetTheme();
			}
			if (theme == null && shape.Diagram.GetThemes().Count > 0)
			{
				theme = shape.Diagram.GetThemes()[0];
				return;
			}
			if (theme == null && shape.ParentShape != null && shape.ParentShape.GetThemeProps() != null)
			{
				theme = shape.Diagram.GetThemes().FindTheme(shape.ParentShape.GetThemeProps());
			}
		}
	}

	private bool IsThemeIgnored()
	{
		return shape.IgnoresTheme();
	}
}
