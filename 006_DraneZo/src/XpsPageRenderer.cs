/*
 * Converts a parsed XPS page tree into a tree of drawing elements grouped per page, driven by
 * StepPipeline callbacks. ResetState first runs a pre-pass, ProcessPages, over every document and
 * page to index link destinations and resources. Then BeginPage, BeginVisual, the Begin and End
 * pairs for groups, paths, glyph runs, clips and figures, and the segment callbacks build the
 * tree. ElementStack holds the element that new children go into, and OpacityStack the product of
 * nested opacities; what a Begin callback pushes, its End callback pops. Path geometry, clips and
 * visual brushes are built by short-lived nested renderers from the second constructor, which have
 * no TagStack or page list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal sealed class XpsPageRenderer : StepPipeline
{
	/// <summary>
	/// Read by the segment callbacks: ClipPending is only set while this is false.
	/// </summary>
	private bool IsTopLevel;
	/// <summary>
	/// When true, segments are added in full; when false, a segment whose fufv() is false ends the
	/// current figure and opens a new one at the segment's last point instead of being drawn. The
	/// first constructor leaves it false.
	/// </summary>
	private bool IsDrawing;
	/// <summary>
	/// Set once a drawing sub-renderer meets a segment whose fufv() is false; CreateBrushPair then
	/// builds a second, non-drawing outline from the same geometry.
	/// </summary>
	private bool ClipPending;
	private uuk Options;
	/// <summary>
	/// One inner list per BeginPage, holding one layer per visual accepted by BeginVisual; stays
	/// null in nested renderers.
	/// </summary>
	private List<List<hmx>> PageLayers;
	/// <summary>
	/// The top is the element that AppendToCurrent adds children to; while it is empty, appends are
	/// dropped.
	/// </summary>
	private Stack<wgz> ElementStack;
	/// <summary>
	/// The top is the opacity in force: each group, path and glyph run pushes its parent's value
	/// times its own, and brushes read the top when they are created.
	/// </summary>
	private Stack<float> OpacityStack;
	/// <summary>
	/// Link targets of enclosing groups. Only ResetState creates it, so in nested renderers it
	/// stays null and link targets and named bookmarks are skipped.
	/// </summary>
	private Stack<IBookmarkTarget> TagStack;
	private PointF CurrentPoint;
	private PointF FigureStartPoint;
	/// <summary>
	/// The element popped by the latest End callback; BuildElement and CreateBrushPair return it
	/// after a visit.
	/// </summary>
	private ElementKey CurrentElement;
	/// <summary>
	/// Placeholder solid brushes made by CreateVisualBrush, mapped to the vector content that
	/// DrawPath draws in place of a fill.
	/// </summary>
	private Dictionary<vvk, hsp> PatternsByBrush;
	private FontCache FontCaches;
	/// <summary>
	/// Page numbers to keep, taken from the options; null or empty keeps every page.
	/// </summary>
	private List<int> VisiblePages;
	/// <summary>
	/// Counts visuals seen by BeginVisual since ResetState, skipped ones included; compared with
	/// VisiblePages and with LinksByDestination keys.
	/// </summary>
	private int PageNumber;
	private int PageElementCount;
	private Dictionary<ElementKey, string> ElementNames;
	/// <summary>
	/// For each document key, a destination name mapped to its zero-based page index across all
	/// documents; the first occurrence of a name wins.
	/// </summary>
	private Dictionary<FontKey, Dictionary<string, int>> GlyphIndexByFont;
	/// <summary>
	/// Like GlyphIndexByFont, but holding the page index within the destination's own document.
	/// </summary>
	private Dictionary<FontKey, Dictionary<string, int>> GlyphOffsetByFont;
	/// <summary>
	/// One-based global page number mapped to the one-based page number inside its document.
	/// </summary>
	private Dictionary<int, int> PageIndexMap;
	/// <summary>
	/// Link expressions grouped by the page number their jsg target reports, gathered over all
	/// documents in the pre-pass.
	/// </summary>
	private Dictionary<int, List<PlaceholderExpression>> LinksByDestination;
	/// <summary>
	/// Link expressions of the current document grouped by destination name; rebuilt on each
	/// BeginPage.
	/// </summary>
	private Dictionary<string, List<PlaceholderExpression>> LinksByName;
	/// <summary>
	/// Resources of every page by kind, without duplicates, from the pre-pass; the Destination
	/// entries decide IsKnownDestination.
	/// </summary>
	private Dictionary<ResourceKind, IList<EvalResult>> ElementsByKind;
	private xme PositionResolver;

	/// <summary>
	/// Renderer for a whole source. The options must be uuk, else an ArgumentException is thrown;
	/// the stacks stay unset until ResetState creates them.
	/// </summary>
	internal XpsPageRenderer(IRenderSource source, IRenderOptions options) : base(source)
	{
		PatternsByBrush = new Dictionary<vvk, hsp>();
		FontCaches = new FontCache();
		ElementNames = new Dictionary<ElementKey, string>();
		GlyphIndexByFont = new Dictionary<FontKey, Dictionary<string, int>>();
		GlyphOffsetByFont = new Dictionary<FontKey, Dictionary<string, int>>();
		PageIndexMap = new Dictionary<int, int>();
		LinksByDestination = new Dictionary<int, List<PlaceholderExpression>>();
		LinksByName = new Dictionary<string, List<PlaceholderExpression>>();
		ElementsByKind = new Dictionary<ResourceKind, IList<EvalResult>>();
		PositionResolver = new xme();
		if (!(options is uuk))
			throw new ArgumentException(StringTable.ypf(1421980913));
		Options = (uuk)options;
		// The page selection is copied into a new list, so later changes to the options' list do
		// not reach this renderer.
		if (Options.bwdd() != null)
			VisiblePages = new List<int>(Options.bwdd());
	}

	/// <summary>
	/// Nested renderer with no source, used for geometry, clips and visual brushes. It starts with
	/// the given opacity on the stack, and its TagStack and PageLayers stay null, so it records no
	/// pages, links or bookmarks.
	/// </summary>
	internal XpsPageRenderer(float opacity, uuk options, bool isTopLevel = false, bool isDrawing = true) : base(null)
	{
		PatternsByBrush = new Dictionary<vvk, hsp>();
		FontCaches = new FontCache();
		ElementNames = new Dictionary<ElementKey, string>();
		GlyphIndexByFont = new Dictionary<FontKey, Dictionary<string, int>>();
		GlyphOffsetByFont = new Dictionary<FontKey, Dictionary<string, int>>();
		PageIndexMap = new Dictionary<int, int>();
		LinksByDestination = new Dictionary<int, List<PlaceholderExpression>>();
		LinksByName = new Dictionary<string, List<PlaceholderExpression>>();
		ElementsByKind = new Dictionary<ResourceKind, IList<EvalResult>>();
		PositionResolver = new xme();
		IsTopLevel = isTopLevel;
		IsDrawing = isDrawing;
		Options = options;
		ElementStack = new Stack<wgz>();
		OpacityStack = new Stack<float>();
		OpacityStack.Push(opacity);
	}

	/// <summary>
	/// Null until ResetState has run.
	/// </summary>
	internal List<List<hmx>> GetPages()
	{
		return PageLayers;
	}

	/// <summary>
	/// Visits the element with this renderer and returns what the last End callback popped; for a
	/// group that is the group element itself.
	/// </summary>
	internal ElementKey BuildElement(EvalResult element)
	{
		element.acpa(this);
		return CurrentElement;
	}

	/// <summary>
	/// Returns a fill geometry and an outline geometry. Both are the same object unless this is a
	/// nested drawing renderer that saw a segment whose fufv() is false; then a non-drawing
	/// renderer rebuilds the geometry, and those segments are left out of the outline.
	/// </summary>
	internal qbk[] CreateBrushPair(rie geometry)
	{
		geometry.acpa(this);
		qbk outline = (qbk)CurrentElement;
		if (!IsTopLevel && ClipPending)
			outline = new XpsPageRenderer(OpacityStack.Peek(), Options, false, false).CreateBrushPair(geometry)[0];
		return new qbk[] { (qbk)CurrentElement, outline };
	}

	/// <summary>
	/// Adds a child to the element on top of the stack. With an empty stack, as at the outermost
	/// clip of a nested renderer, the child is dropped.
	/// </summary>
	private void AppendToCurrent(ElementKey element)
	{
		if (ElementStack.Count <= 0)
			return;
		ElementStack.Peek().fyoe(element);
	}

	/// <summary>
	/// Creates fresh stacks and clears the cross-document indexes, then runs the pre-pass, so links
	/// and destinations for every page are known before any page is drawn. The order matters,
	/// because ProcessPages fills the maps just cleared.
	/// </summary>
	internal override void ResetState()
	{
		PageLayers = new List<List<hmx>>();
		ElementStack = new Stack<wgz>();
		OpacityStack = new Stack<float>();
		TagStack = new Stack<IBookmarkTarget>();
		PageNumber = 0;
		GlyphIndexByFont.Clear();
		GlyphOffsetByFont.Clear();
		PageIndexMap.Clear();
		TagStack.Clear();
		ElementsByKind.Clear();
		LinksByDestination.Clear();
		ProcessPages();
	}

	internal override void OnDocumentEnd()
	{
	}

	/// <summary>
	/// Starts a page: adds its layer list, resets the per-page counter and names, and reindexes
	/// named links for the current document.
	/// </summary>
	internal override void BeginPage()
	{
		PageLayers.Add(new List<hmx>());
		PageElementCount = 0;
		ElementNames.Clear();
		LinksByName.Clear();
		IndexLinksByName();
	}

	/// <summary>
	/// Groups the current document's link expressions by destination name: the bdxn of gahk() when
	/// present, else the name fegm() gives for gahm(). Expressions with other target kinds are
	/// skipped.
	/// </summary>
	private void IndexLinksByName()
	{
		Dictionary<FontKey, IList<PlaceholderExpression>> expressionsByKey = CurrentContext().feft();
		KeyValuePair<int, FontKey> current = CurrentContext().fefx();
		IList<PlaceholderExpression> expressions = null;
		// A document with no expressions leaves the map empty.
		if (!expressionsByKey.TryGetValue(current.Value, out expressions))
			return;
		foreach (PlaceholderExpression expression in expressions)
		{
			IDestinationTarget target = expression.cjtd() as IDestinationTarget;
			if (target != null)
			{
				string name = target.gahk() != null ? target.gahk().bdxn : CurrentContext().fegm(target.gahm());
				List<PlaceholderExpression> list = null;
				if (!LinksByName.TryGetValue(name, out list))
					LinksByName.Add(name, list = new List<PlaceholderExpression>());
				list.Add(expression);
			}
		}
	}

	internal override void OnPageFinished()
	{
	}

	/// <summary>
	/// Pre-pass over all documents and their pages. giuv numbers documents and pages from one, and
	/// pageNumber counts pages across documents, so the third page overall is recorded with global
	/// index 2. Both loops stop as soon as fefa() reports true after fefc(). Afterwards fefd() is
	/// called and a full garbage collection, with pending finalizers, is forced.
	/// </summary>
	protected void ProcessPages()
	{
		int pageNumber = 1;
		CurrentContext().fefb();
		for (int documentIndex = 0; documentIndex < giuv.ebbh(); documentIndex++)
		{
			giuv.ebas(documentIndex + 1);
			IndexLinksByDestination();
			int pageIndex = 0;
			// The page count is read again on each pass from the current document.
			while (pageIndex < CurrentContext().fefx().Value.caqb().Count)
			{
				giuv.ebat(pageIndex + 1);
				RecordPage(pageIndex, pageNumber - 1);
				pageNumber++;
				CurrentContext().fefc();
				if (CurrentContext().fefa())
					break;
				pageIndex++;
			}
			if (CurrentContext().fefa())
				break;
		}
		CurrentContext().fefd();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();
	}

	/// <summary>
	/// Collects, without duplicates, the current document's expressions whose target is jsg, keyed
	/// by the page number cmhf() gives. The map is not cleared between documents, so it spans all
	/// of them.
	/// </summary>
	internal void IndexLinksByDestination()
	{
		Dictionary<FontKey, IList<PlaceholderExpression>> expressionsByKey = CurrentContext().feft();
		KeyValuePair<int, FontKey> current = CurrentContext().fefx();
		IList<PlaceholderExpression> expressions = null;
		if (!expressionsByKey.TryGetValue(current.Value, out expressions))
			return;
		foreach (PlaceholderExpression expression in expressions)
		{
			if (expression.cjtd() is jsg)
			{
				int destination = ((jsg)expression.cjtd()).cmhf();
				List<PlaceholderExpression> list = null;
				if (!LinksByDestination.TryGetValue(destination, out list))
					LinksByDestination.Add(destination, list = new List<PlaceholderExpression>());
				if (!list.Contains(expression))
					list.Add(expression);
			}
		}
	}

	/// <summary>
	/// Records one page in the pre-pass: after the two fegj calls, indexes the page's resources and
	/// maps the one-based global number to the one-based number inside its document. The first page
	/// of a second document that follows three pages maps 4 to 1. A repeated global number would
	/// make Add throw.
	/// </summary>
	internal void RecordPage(int pageIndex, int globalIndex)
	{
		CurrentContext().fegj(ResourceKind.Hyperlink);
		CurrentContext().fegj(ResourceKind.Destination);
		IndexResources(globalIndex, pageIndex);
		PageIndexMap.Add(globalIndex + 1, pageIndex + 1);
	}

	/// <summary>
	/// Opens a page visual. PageNumber is raised before the check, so skipped pages still count:
	/// with a selection of {2}, the first visual returns false and adds nothing, and the second is
	/// drawn. An accepted visual gets a root group scaled by 0.75 and a layer whose two page
	/// dimensions are scaled by the same factor, so content and layer match.
	/// </summary>
	internal override bool BeginVisual(nxh page)
	{
		PageNumber++;
		PageElementCount++;
		if (VisiblePages != null && VisiblePages.Count > 0 && !VisiblePages.Contains(PageNumber))
			return false;
		hsp root = new hsp();
		root.carl(new qmb(0.75f, 0f, 0f, 0.75f, 0f, 0f));
		ElementStack.Push(root);
		OpacityStack.Push(1f);
		hmx layer = new hmx(page.dkyr() * 0.75f, page.dkyp() * 0.75f);
		layer.fyoe(root);
		PageLayers[PageLayers.Count - 1].Add(layer);
		// Bookmarks are added after the root is pushed, so they land inside it.
		AddPageBookmarks();
		AddNamedBookmarks(layer, page.bdxn);
		return true;
	}

	/// <summary>
	/// Pops what BeginVisual pushed.
	/// </summary>
	internal override void EndVisual(nxh page)
	{
		ElementStack.Pop();
		OpacityStack.Pop();
	}

	/// <summary>
	/// Pushes the parent opacity times the group's own. The group gets its clip from a nested
	/// renderer, its transform when cpew() exists and ggew() is false, and its name. It is appended
	/// to the parent before it is pushed, so later children go inside it. The group's link target
	/// is pushed only in the main renderer.
	/// </summary>
	internal override void BeginGroup(EdgeModeElement group)
	{
		OpacityStack.Push(OpacityStack.Peek() * group.cpfa());
		hsp element = new hsp();
		element.carm(BuildClipGeometry(group.cpey(), true, true)[0]);
		if (group.cpew() != null && !group.cpew().ggew())
			element.carl(group.cpew().ggfi().eaod());
		if (!string.IsNullOrEmpty(group.bdxn))
			element.adix(group.bdxn);
		if (TagStack != null && group.cjtd() != null)
			TagStack.Push(group.cjtd());
		AppendToCurrent(element);
		ElementStack.Push(element);
	}

	/// <summary>
	/// Pops the group with its opacity and link target; named bookmarks then go to the parent,
	/// since the group is already off the stack.
	/// </summary>
	internal override void EndGroup(EdgeModeElement group)
	{
		CurrentElement = ElementStack.Pop();
		OpacityStack.Pop();
		if (TagStack != null && group.cjtd() != null)
			TagStack.Pop();
		AddNamedBookmarks(CurrentElement, group.bdxn);
	}

	/// <summary>
	/// Draws a path and leaves its geometry on the stack for EndPath. Without geometry it returns
	/// false and pushes nothing, which EndPath matches by returning early.
	/// </summary>
	internal override bool DrawPath(StrokeStyle path)
	{
		if (path.GetPattern() == null)
			return false;
		OpacityStack.Push(OpacityStack.Peek() * path.cpfa());
		qmb transform = null;
		// The element transform. When eanj() is false, the geometry's own transform is appended to
		// it and then removed from the geometry, so it is applied once.
		if (path.cpew() != null && !path.cpew().ggew())
			transform = path.cpew().ggfi().eaod();
		qbk[] geometry = BuildClipGeometry(path.GetPattern(), false, true);
		if (geometry[0].awyi() != null && !geometry[0].awyi().eanj())
		{
			if (transform == null)
				transform = new qmb();
			transform.eans(geometry[0].awyi(), MatrixOrder.Append);
		}
		geometry[0].dxsw(null);
		// The path clip goes on the fill geometry, and the clip's dxtj() result on a separate
		// outline.
		geometry[0].dxsv(BuildClipGeometry(path.cpey(), true, true)[0]);
		if (geometry[1] != null && geometry[0].awyj() != null)
			geometry[1].dxsv(geometry[0].awyj().dxtj());
		// Bounds of the fill geometry, used to map gradients onto the path.
		suv bounds = new suv(geometry[0], PointF.Empty);
		if (!string.IsNullOrEmpty(path.bdxn))
			geometry[0].adix(path.bdxn);
		// Fill brush, fitted to the bounds and scaled by the current opacity.
		geometry[0].dxsu(AdjustBrush(CreateBrush(path.GetFill()), bounds, OpacityStack.Peek()));
		vvk stroke = CreateBrush(path.GetOutline());
		qbk outline = geometry[1];
		if (stroke != null)
		{
			// Pen properties are converted by enum name, so each path value must share its name
			// with the drawing enum or Enum.Parse throws. Square dash caps are not passed on, as
			// the GDI+ DashCap enum has no Square member.
			lib pen = new lib(tmw.fjbs);
			pen.cvrb((LineCap)Enum.Parse(typeof(LineCap), path.GetEndCap().ToString()));
			pen.cvrd((LineCap)Enum.Parse(typeof(LineCap), path.GetStartCap().ToString()));
			if (path.GetDashCap() != Aspose.Page.XPS.XpsModel.XpsDashCap.Square)
				pen.cvrn((DashCap)Enum.Parse(typeof(DashCap), path.GetDashCap().ToString()));
			pen.cvrl(path.GetDashOffset());
			pen.cvrf((LineJoin)Enum.Parse(typeof(LineJoin), path.GetLineJoin().ToString()));
			pen.cvrj(path.GetMiterLimit());
			pen.cvqz(path.GetOpacity());
			if (path.GetDashArray() != null)
			{
				// Zero-length pairs are dropped. If none remain, the dash offset is reset to 0 and
				// the dash cap to Flat, and no pattern is set.
				float[] dashes = FilterDashArray(path.GetDashArray());
				if (dashes != null)
					pen.cvrr(dashes);
				else
				{
					pen.cvrl(0f);
					pen.cvrn(DashCap.Flat);
				}
			}
			outline.dxss(pen);
			pen.cvrh(AdjustBrush(stroke, bounds, 1f));
		}
		// The opacity mask, fitted to the bounds with a scale of 1.
		vvk mask = CreateBrush(path.cpfc());
		mask = AdjustBrush(mask, bounds, 1f);
		hsp pattern = null;
		// A fill brush made by CreateVisualBrush for vector content: the pattern is clipped to the
		// path and drawn under the geometry, whose own fill is removed, with the element transform
		// on the enclosing group.
		if (geometry[0].dxst() != null && PatternsByBrush.TryGetValue(geometry[0].dxst(), out pattern))
		{
			hsp group = new hsp();
			pattern.carm(geometry[0]);
			group.carl(transform);
			group.fyoe(pattern);
			if (mask != null)
				group.fyoe(RenderMaskedImage(geometry[0], mask));
			else
				group.fyoe(geometry[0]);
			geometry[0].dxsu(null);
			AppendToCurrent(group);
		}
		else
		{
			// Ordinary fill: the transform goes on the geometry itself, and a mask turns the
			// geometry into a masked image.
			geometry[0].dxsw(transform);
			ElementKey element;
			if (mask != null)
				element = RenderMaskedImage(geometry[0], mask);
			else
				element = geometry[0];
			AppendToCurrent(element);
		}
		// The outline is a separate element only when CreateBrushPair built one.
		if (!ReferenceEquals(outline, geometry[0]))
			AppendToCurrent(outline);
		// Kept on the stack so EndPath can pop it and attach the link target.
		ElementStack.Push(geometry[0]);
		return true;
	}

	/// <summary>
	/// Pops the path geometry and its opacity, attaches a link target if the path or an enclosing
	/// group has one, and adds named bookmarks to the parent.
	/// </summary>
	internal override void EndPath(StrokeStyle path)
	{
		if (path.GetPattern() == null)
			return;
		CurrentElement = ElementStack.Pop();
		OpacityStack.Pop();
		((qbk)CurrentElement).dxtb(CreateLinkTarget(CurrentElement, path.cjtd()));
		AddNamedBookmarks(CurrentElement, path.bdxn);
	}

	/// <summary>
	/// Draws a glyph run and leaves one container on the stack for EndGlyphRun. With Options.fqrj()
	/// true, TextLayout splits the text into segments, one run each, laid out horizontally or, when
	/// GetVisible() is true, turned a quarter turn. Otherwise a single run is measured with the
	/// font and its per-index adjustments are built from the styles. Each branch pushes one element
	/// and one opacity.
	/// </summary>
	internal override void DrawGlyphRun(StyledPath glyphs)
	{
		OpacityStack.Push(OpacityStack.Peek() * glyphs.cpfa());
		quk run;
		qbk clip = BuildClipGeometry(glyphs.cpey(), true, true)[0];
		suv bounds = null;
		// An odd GetOrder() value marks right-to-left text: 1 and 3 do, 0 and 2 do not.
		bool rightToLeft = glyphs.GetOrder() % 2 == 1;
		string text = glyphs.GetUri();
		// A leading two-character prefix is removed; a string of just those two characters becomes
		// empty.
		if (text.StartsWith(StringTable.ypf(1421895622)))
			text = text.Length == 2 ? string.Empty : text.Substring(2);
		text = XmlHelper.atoy(text);
		FontStyle style = FontStyle.Regular;
		// Style simulations map to GDI+ font styles; any other value stays Regular.
		switch (glyphs.GetStyleSimulations())
		{
			case Aspose.Page.XPS.XpsModel.XpsStyleSimulations.ItalicSimulation:
				style = FontStyle.Italic;
				break;
			case Aspose.Page.XPS.XpsModel.XpsStyleSimulations.BoldSimulation:
				style = FontStyle.Bold;
				break;
			case Aspose.Page.XPS.XpsModel.XpsStyleSimulations.BoldItalicSimulation:
				style = FontStyle.Bold | FontStyle.Italic;
				break;
		}
		// The vertical layout flag together with right-to-left order is rejected with an
		// exception.
		if (glyphs.GetVisible() & rightToLeft)
			throw new ArgumentException(StringTable.ypf(1421980880));
		// The font size here is the value from GetWidth(); the same value is used below as an
		// offset on the Y axis.
		gxb font = new gxb(glyphs.GetWidth(), style, glyphs.GetContents().akva());
		if (Options.fqrj())
		{
			// The layout origin takes X from GetTop() and Y from GetLeft().
			TextLayout layout = new TextLayout(FontCaches, text, glyphs.GetStyles(), new PointF(glyphs.GetTop(), glyphs.GetLeft()), font, glyphs.GetVisible(), rightToLeft, Options.fqrb());
			layout.LayoutText();
			IList<TextSegment> segments = layout.GetRuns();
			// No segments: an empty, unattached container is pushed so EndGlyphRun still has one
			// element to pop.
			if (segments.Count == 0)
			{
				ElementStack.Push(new hsp());
				return;
			}
			// Horizontal layout: each segment becomes a run in a shared container, with its own
			// bounds for gradient brushes, its own copy of the clip, and the glyph transform.
			if (!glyphs.GetVisible())
			{
				hsp container = new hsp();
				AppendToCurrent(container);
				ElementStack.Push(container);
				for (int index = 0; index < segments.Count; index++)
				{
					TextSegment segment = segments[index];
					SizeF size = new SizeF(segment.GetWidth(), segment.GetFont().bvxb() + segment.GetFont().bvxc());
					// Bounds start at the layout origin raised by the segment font's bvxb(), with
					// height bvxb() plus bvxc().
					bounds = new suv(qbk.dxtd(new RectangleF(glyphs.GetTop(), glyphs.GetLeft() - segment.GetFont().bvxb(), size.Width, size.Height)), new PointF(glyphs.GetTop(), glyphs.GetLeft() - segment.GetFont().bvxb()));
					run = new quk(segment.GetFont(), tmw.fiwo, tmw.fiwo, segment.GetOrigin(), segment.GetText() ?? string.Empty, size, 0f);
					// The direction flag is set only when the options ask for right-to-left and
					// the segment is flagged.
					run.ephz(Options.fqrb() == kiu.RightToLeft && segment.IsFlagged() ? 1 : 0);
					run.ephn(null);
					run.epib(segment.BuildAdjustments());
					// Right-to-left runs are rebuilt with glyphs, advances and text reversed.
					if (rightToLeft)
						run = new SpacedTextRun(run).BuildRun();
					if (clip != null)
						run.ephu(clip.dxtj());
					run.ephk(AdjustBrush(CreateBrush(glyphs.GetResource()), bounds, 1f));
					run.epht(glyphs.cpew() == null ? new qmb() : glyphs.cpew().ggfi().eaod());
					// When eanj() reports true, the transform is dropped from the run.
					if (run.awyi().eanj())
						run.epht(null);
					if (!string.IsNullOrEmpty(glyphs.bdxn))
						run.adix(glyphs.bdxn);
					AppendToCurrent(run);
				}
				container.caro(CreateLinkTarget(container, glyphs.cjtd()));
				AddNamedBookmarks(container, glyphs.bdxn);
				return;
			}
			// Vertical layout: the container is moved to (GetTop(), GetLeft()) and the clip moved
			// back by the same amount, so the clip keeps its place on the page while runs are
			// placed relative to the container.
			hsp verticalContainer = new hsp();
			AppendToCurrent(verticalContainer);
			ElementStack.Push(verticalContainer);
			verticalContainer.carl(glyphs.cpew() == null ? new qmb() : glyphs.cpew().ggfi().eaod());
			verticalContainer.awyi().eanr(glyphs.GetTop(), glyphs.GetLeft());
			if (clip != null)
				clip.dxti(new qmb(1f, 0f, 0f, 1f, -glyphs.GetTop(), -glyphs.GetLeft()));
			verticalContainer.carm(clip);
			for (int index = 0; index < segments.Count; index++)
			{
				TextSegment segment = segments[index];
				SizeF size = new SizeF(segment.GetWidth(), segment.GetFont().bvxb() + segment.GetFont().bvxc());
				bounds = new suv(qbk.dxtd(new RectangleF(glyphs.GetTop(), glyphs.GetLeft() - glyphs.GetWidth(), size.Width, size.Height)), new PointF(glyphs.GetTop(), glyphs.GetLeft() - glyphs.GetWidth()));
				run = new quk(segment.GetFont(), tmw.fiwo, tmw.fiwo, PointF.Empty, segment.GetText() ?? string.Empty, size, 0f);
				run.ephn(null);
				PointF origin = segment.GetOrigin();
				// The matrix (0,-1,1,0) turns each run a quarter turn about its segment origin: a
				// glyph step of (10,0) becomes (0,-10).
				run.epht(new qmb(0f, -1f, 1f, 0f, origin.X, origin.Y));
				run.epib(segment.BuildAdjustments());
				run.ephk(AdjustBrush(CreateBrush(glyphs.GetResource()), bounds, 1f));
				if (!string.IsNullOrEmpty(glyphs.bdxn))
					run.adix(glyphs.bdxn);
				AppendToCurrent(run);
			}
			verticalContainer.caro(CreateLinkTarget(verticalContainer, glyphs.cjtd()));
			AddNamedBookmarks(verticalContainer, glyphs.bdxn);
			return;
		}
		// Simple path: the whole text becomes one run measured by the font, drawn at (0, size) and
		// moved into place by the transform below.
		SizeF textSize = font.bvxn(text);
		bounds = new suv(qbk.dxtd(new RectangleF(glyphs.GetTop(), glyphs.GetLeft() - glyphs.GetWidth(), textSize.Width, textSize.Height)), new PointF(glyphs.GetTop(), glyphs.GetLeft() - glyphs.GetWidth()));
		run = new quk(font, tmw.fiwo, tmw.fiwo, new PointF(0f, glyphs.GetWidth()), text ?? string.Empty, textSize, 0f);
		run.ephn(null);
		// Adjustments cover every index from 0 to the last styled one. An unstyled index gets no
		// cluster and -1 as its advance, the value used throughout for no explicit advance; with
		// styles at indices 0 and 3, indices 1 and 2 get that default.
		if (glyphs.GetStyles() != null && glyphs.GetStyles().Count > 0)
		{
			jne.jng adjustments = new jne.jng();
			for (int index = 0; index <= glyphs.GetStyles().Keys[glyphs.GetStyles().Keys.Count - 1]; index++)
			{
				if (!glyphs.GetStyles().ContainsKey(index))
					adjustments.ckqg(null, -1f, 0f, 0f);
				else
				{
					jne.jnf glyphInfo = null;
					if (glyphs.GetStyles()[index].bwln() != null)
					{
						glyphInfo = new jne.jnf();
						glyphInfo.ckpp(glyphs.GetStyles()[index].bwln().chwz());
						glyphInfo.ckpr(glyphs.GetStyles()[index].bwln().chxa());
						glyphInfo.ckpt(glyphs.GetStyles()[index].bwln().chxb());
					}
					adjustments.ckqg(glyphInfo, glyphs.GetStyles()[index].bwlo(), glyphs.GetStyles()[index].bwlp(), glyphs.GetStyles()[index].bwlq());
				}
			}
			run.epib(adjustments.ckqh());
		}
		// Clip and run are offset by opposite amounts, so the clip stays in page space while the
		// run moves to (GetTop(), GetLeft() - size).
		if (clip != null)
			clip.dxti(new qmb(1f, 0f, 0f, 1f, -glyphs.GetTop(), -glyphs.GetLeft() + glyphs.GetWidth()));
		run.ephu(clip);
		run.ephk(AdjustBrush(CreateBrush(glyphs.GetResource()), bounds, 1f));
		run.epht(glyphs.cpew() == null ? new qmb() : glyphs.cpew().ggfi().eaod());
		run.awyi().eanr(glyphs.GetTop(), glyphs.GetLeft() - glyphs.GetWidth(), MatrixOrder.Prepend);
		if (run.awyi().eanj())
			run.epht(null);
		run.ephw(CreateLinkTarget(run, glyphs.cjtd()));
		AddNamedBookmarks(run, glyphs.bdxn);
		if (!string.IsNullOrEmpty(glyphs.bdxn))
			run.adix(glyphs.bdxn);
		// The run is wrapped in a container, so EndGlyphRun pops a container in every branch.
		hsp runContainer = new hsp();
		runContainer.fyoe(run);
		AppendToCurrent(runContainer);
		ElementStack.Push(runContainer);
	}

	/// <summary>
	/// Pops what DrawGlyphRun pushed.
	/// </summary>
	internal override void EndGlyphRun(StyledPath glyphs)
	{
		CurrentElement = ElementStack.Pop();
		OpacityStack.Pop();
	}

	/// <summary>
	/// Opens a new figure at the point, appends it to the current element and makes it the target
	/// of the following segments.
	/// </summary>
	private wuc StartFigure(PointF point)
	{
		wuc figure = new wuc();
		CurrentPoint = point;
		AppendToCurrent(figure);
		ElementStack.Push(figure);
		return figure;
	}

	/// <summary>
	/// A missing or empty geometry gives an array of two nulls; otherwise a nested drawing renderer
	/// with the current opacity builds the fill and outline pair.
	/// </summary>
	private qbk[] BuildClipGeometry(rie geometry, bool isClip, bool isFill)
	{
		if (geometry == null || geometry.cjdi() == 0)
			return new qbk[2];
		return new XpsPageRenderer(OpacityStack.Peek(), Options, false, true).CreateBrushPair(geometry);
	}

	/// <summary>
	/// Starts the clip geometry that figures go into: fill mode Alternate when esmq() is 0, Winding
	/// otherwise, plus its transform when present. In a nested renderer the stack is empty, so the
	/// clip is not appended anywhere and is only returned through EndClip.
	/// </summary>
	internal override void BeginClip(rie geometry)
	{
		qbk clip = new qbk();
		clip.dxsy(geometry.esmq() == 0 ? FillMode.Alternate : FillMode.Winding);
		if (geometry.aevp() != null && !geometry.aevp().ggew())
			clip.dxsw(geometry.aevp().ggfi().eaod());
		ElementStack.Push(clip);
	}

	internal override void EndClip(rie geometry) => CurrentElement = ElementStack.Pop();

	/// <summary>
	/// Starts a figure at dted(), closed when dtdz() is true. A figure with no segments gets a
	/// single-point line so it is not empty.
	/// </summary>
	internal override bool BeginFigure(pdm figure)
	{
		wuc element = StartFigure(figure.dted());
		element.gbid(figure.dtdz());
		// Kept for the closing line in EndFigure.
		FigureStartPoint = CurrentPoint;
		if (figure.cjdi() == 0)
			element.fyoe(new kjv(new PointF[] { CurrentPoint }, tmw.fjbr));
		return true;
	}

	/// <summary>
	/// In a non-drawing renderer, a closed figure whose last segment has fufv() false gets an
	/// explicit line from the current point back to its start. The figure is then popped.
	/// </summary>
	internal override void EndFigure(pdm figure)
	{
		if (!IsDrawing && !figure.dtdy()[figure.dtdy().Count - 1].fufv() && figure.dtdz())
			AppendToCurrent(new kjv(CurrentPoint, FigureStartPoint));
		ElementStack.Pop();
	}

	/// <summary>
	/// Appends an arc as cubic curves. In a non-drawing renderer an arc with fufv() false is
	/// replaced by a figure break: the current figure ends and a new one starts at the arc's end
	/// point.
	/// </summary>
	internal override void ArcTo(jsw arc)
	{
		if (!IsTopLevel && IsDrawing && !ClipPending && !arc.fufv())
			ClipPending = true;
		if (!IsDrawing && !arc.fufv())
		{
			ElementStack.Pop();
			StartFigure(arc.cmmg());
			return;
		}
		AppendArc(CurrentPoint, arc.cmmg(), arc.cmmi(), arc.cmmk(), arc.cmmm(), arc.cmmo() == Aspose.Page.XPS.XpsModel.XpsSweepDirection.Clockwise, (wuc)ElementStack.Peek());
		CurrentPoint = arc.cmmg();
	}

	/// <summary>
	/// Adds one polyline from the current point: the first point creates it and later points extend
	/// it. An empty point list does nothing.
	/// </summary>
	internal override void PolyLineTo(syy polyLine)
	{
		if (polyLine.esfp().Count == 0)
			return;
		if (!IsTopLevel && IsDrawing && !ClipPending && !polyLine.fufv())
			ClipPending = true;
		if (!IsDrawing && !polyLine.fufv())
		{
			ElementStack.Pop();
			StartFigure(polyLine.esfp()[polyLine.esfp().Count - 1]);
			return;
		}
		kjv line = null;
		for (int index = 0; index < polyLine.esfp().Count; index++)
		{
			PointF point = polyLine.esfp()[index];
			if (line == null)
			{
				line = new kjv(CurrentPoint, point);
				AppendToCurrent(line);
			}
			else
				line.cqmi().Add(point);
			CurrentPoint = point;
		}
	}

	/// <summary>
	/// Points come in triples of control point, control point and end; each triple adds one cubic
	/// curve from the current point, so six points give two curves.
	/// </summary>
	internal override void PolyBezierTo(kxy polyBezier)
	{
		if (polyBezier.esfp().Count == 0)
			return;
		if (!IsTopLevel && IsDrawing && !ClipPending && !polyBezier.fufv())
			ClipPending = true;
		if (!IsDrawing && !polyBezier.fufv())
		{
			ElementStack.Pop();
			StartFigure(polyBezier.esfp()[polyBezier.esfp().Count - 1]);
			return;
		}
		for (int index = 0; index < polyBezier.esfp().Count; index += 3)
		{
			PointF end = polyBezier.esfp()[index + 2];
			qdv curve = new qdv(CurrentPoint, polyBezier.esfp()[index], polyBezier.esfp()[index + 1], end);
			AppendToCurrent(curve);
			CurrentPoint = end;
		}
	}

	/// <summary>
	/// Points come in pairs of control point and end; each pair adds one quadratic curve through
	/// the three-point qdv constructor.
	/// </summary>
	internal override void PolyQuadTo(swd polyQuad)
	{
		if (polyQuad.esfp().Count == 0)
			return;
		if (!IsTopLevel && IsDrawing && !ClipPending && !polyQuad.fufv())
			ClipPending = true;
		if (!IsDrawing && !polyQuad.fufv())
		{
			ElementStack.Pop();
			StartFigure(polyQuad.esfp()[polyQuad.esfp().Count - 1]);
			return;
		}
		for (int index = 0; index < polyQuad.esfp().Count; index += 2)
		{
			PointF end = polyQuad.esfp()[index + 1];
			qdv curve = new qdv(CurrentPoint, polyQuad.esfp()[index], end);
			AppendToCurrent(curve);
			CurrentPoint = end;
		}
	}

	/// <summary>
	/// Keeps dash and gap pairs where both are non-zero and returns null when none are left. For
	/// [2,0,3,1] the result is [3,1]; for [0,0] it is null.
	/// </summary>
	private static float[] FilterDashArray(float[] dashArray)
	{
		List<float> result = new List<float>();
		for (int index = 0; index < dashArray.Length; index += 2)
		{
			if (!dashArray[index].Equals(0f) && !dashArray[index + 1].Equals(0f))
			{
				result.Add(dashArray[index]);
				result.Add(dashArray[index + 1]);
			}
		}
		if (result.Count == 0)
			return null;
		return result.ToArray();
	}

	/// <summary>
	/// Builds an image with the colour channels of content and the alpha of mask. All bitmaps are
	/// locked as 32-bit ARGB, whose bytes are stored blue, green, red, alpha, so bytes 0 to 2 of
	/// each pixel come from content and byte 3 from mask. The mask must be at least the size of
	/// content; the only caller makes both the same size.
	/// </summary>
	private static Bitmap CombineAlpha(Bitmap content, Bitmap mask)
	{
		Rectangle area = new Rectangle(0, 0, content.Width, content.Height);
		BitmapData maskData = mask.LockBits(area, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		BitmapData contentData = content.LockBits(area, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		byte[] maskBytes = new byte[maskData.Stride * content.Height];
		byte[] contentBytes = new byte[contentData.Stride * content.Height];
		Marshal.Copy(maskData.Scan0, maskBytes, 0, maskBytes.Length);
		Marshal.Copy(contentData.Scan0, contentBytes, 0, contentBytes.Length);
		Bitmap result = new Bitmap(content.Width, content.Height, PixelFormat.Format32bppArgb);
		BitmapData resultData = result.LockBits(area, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
		byte[] resultBytes = new byte[resultData.Stride * content.Height];
		for (int row = 0; row < content.Height; row++)
		{
			int offset = row * resultData.Stride;
			for (int column = 0; column < content.Width; column++)
			{
				resultBytes[offset + 4 * column] = contentBytes[offset + 4 * column];
				resultBytes[offset + 4 * column + 1] = contentBytes[offset + 4 * column + 1];
				resultBytes[offset + 4 * column + 2] = contentBytes[offset + 4 * column + 2];
				resultBytes[offset + 4 * column + 3] = maskBytes[offset + 4 * column + 3];
			}
		}
		mask.UnlockBits(maskData);
		content.UnlockBits(contentData);
		// The pixels are written back before unlocking, since GDI+ takes the locked data into the
		// bitmap when it is unlocked.
		Marshal.Copy(resultBytes, 0, resultData.Scan0, resultBytes.Length);
		result.UnlockBits(resultData);
		return result;
	}

	/// <summary>
	/// Renders the path into a bitmap and uses the mask brush as its alpha, returning a PNG image
	/// element at the path's bounds. Bounds come from a kgu visitor; the bitmap size is the bounds
	/// times 2.0833333, which is 200/96, matching the 200 per inch set on both bitmaps. Bounds of
	/// 96 by 48 give bitmaps of 200 by 100 pixels.
	/// </summary>
	private udd RenderMaskedImage(qbk path, vvk mask)
	{
		kgu boundsVisitor = new kgu();
		path.acpa(boundsVisitor);
		RectangleF area = boundsVisitor.cpkt().GetBounds();
		int width = (int)Math.Ceiling(area.Width * 2.0833333f);
		int height = (int)Math.Ceiling(area.Height * 2.0833333f);
		using (Bitmap content = new Bitmap(width, height, PixelFormat.Format32bppArgb))
		{
			content.SetResolution(200f, 200f);
			using (Bitmap maskImage = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			{
				maskImage.SetResolution(200f, 200f);
				ucq renderer = new ucq(null);
				using (Graphics graphics = Graphics.FromImage(content))
				{
					// The content is drawn through ucq with a 0.75 scale and the bounds' corner
					// moved to the origin.
					graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, -area.X * 0.75f, -area.Y * 0.75f);
					renderer.fmki(path, graphics);
				}
				using (Graphics graphics = Graphics.FromImage(maskImage))
				{
					// The mask fills the same outline, scaled and shifted so the bounds' corner is
					// at the origin.
					graphics.ScaleTransform(2.0833333f, 2.0833333f);
					graphics.TranslateTransform(-area.X, -area.Y);
					graphics.FillPath(sfd.fbrs(mask, true), boundsVisitor.cpkt());
				}
				using (Bitmap combined = CombineAlpha(content, maskImage))
				using (MemoryStream stream = new MemoryStream())
				{
					combined.Save(stream, ImageFormat.Png);
					return new udd(area.Location, area.Size, stream.ToArray());
				}
			}
		}
	}

	/// <summary>
	/// Fits a gradient brush to the shape: linear gradients use the bounds when given and fqrf()
	/// allows it, radial ones when fqrh() allows it; otherwise the gradient is scaled by scale.
	/// Other brushes, and null, come back unchanged.
	/// </summary>
	private vvk AdjustBrush(vvk brush, suv bounds, float scale)
	{
		tyv linear = brush as tyv;
		if (linear != null)
		{
			if (bounds != null && Options.fqrf())
				return linear.flos(bounds);
			return linear.flor(scale);
		}
		gcn radial = brush as gcn;
		if (radial != null)
		{
			if (bounds != null && Options.fqrh())
				return radial.brdw(bounds);
			return radial.brdv(scale);
		}
		return brush;
	}

	/// <summary>
	/// Picks a converter by model type; anything not a gradient, image or visual brush is treated
	/// as a solid colour. Null gives null.
	/// </summary>
	private vvk CreateBrush(arq brush)
	{
		if (brush == null)
			return null;
		if (brush is LineShape)
			return CreateLinearGradientBrush(brush);
		if (brush is RadialGradient)
			return CreateRadialGradientBrush(brush);
		if (brush is ImageFileItem)
			return CreateImageBrush(brush);
		if (brush is LayoutElement)
			return CreateVisualBrush(brush);
		return CreateSolidBrush(brush);
	}

	/// <summary>
	/// Alpha is scaled by the current opacity and the brush's own aknu(): alpha 255 under opacity
	/// 0.5 with aknu() 0.8 gives 102.
	/// </summary>
	private vvk CreateSolidBrush(arq brush)
	{
		Color color = ((ModelHolder)brush).GetModel().agyj();
		return new sg(new tmw((int)(color.A * OpacityStack.Peek() * brush.aknu()), color.R, color.G, color.B));
	}

	/// <summary>
	/// The spread method is mapped by name onto the drawing library enum and then onto a wrap mode:
	/// Pad clamps, Repeat tiles, Reflect tiles mirrored in X.
	/// </summary>
	private vvk CreateLinearGradientBrush(arq brush)
	{
		LineShape shape = (LineShape)brush;
		tyv gradient = new tyv(shape.GetStartPoint(), shape.GetEndPoint(), tmw.fjaq, tmw.fiwq);
		gradient.floo((Aspose.Foundation.Drawing.GradientSpreadMethod)Enum.Parse(typeof(Aspose.Foundation.Drawing.GradientSpreadMethod), shape.asne().ToString()));
		gradient.ffwk(WrapMode.Tile);
		switch (gradient.flon())
		{
			case Aspose.Foundation.Drawing.GradientSpreadMethod.Pad:
				gradient.ffwk(WrapMode.Clamp);
				break;
			case Aspose.Foundation.Drawing.GradientSpreadMethod.Repeat:
				gradient.ffwk(WrapMode.Tile);
				break;
			case Aspose.Foundation.Drawing.GradientSpreadMethod.Reflect:
				gradient.ffwk(WrapMode.TileFlipX);
				break;
		}
		// Gradient opacity is the stack top times the brush's aknu().
		gradient.fwjo(OpacityStack.Peek() * shape.aknu());
		// Colours are interpolated in linear space only for ScRgbLinearInterpolation.
		gradient.floq(shape.asnc() == Aspose.Page.XPS.XpsModel.XpsColorInterpolationMode.ScRgbLinearInterpolation);
		if (shape.asna() != null)
			gradient.fpsm(CreateGradientStops(shape.asna(), shape.aknu(), false));
		if (shape.aevp() != null && !shape.aevp().ggew())
			gradient.ffwi(shape.aevp().ggfi().eaod());
		return gradient;
	}

	/// <summary>
	/// Same conversion as the linear case, built from centre, focal point and radii. Its stops are
	/// passed with reverse set, so order and offsets are mirrored as ReverseStops shows.
	/// </summary>
	private vvk CreateRadialGradientBrush(arq brush)
	{
		RadialGradient shape = (RadialGradient)brush;
		Aspose.Foundation.Drawing.GradientSpreadMethod spreadMethod = (Aspose.Foundation.Drawing.GradientSpreadMethod)Enum.Parse(typeof(Aspose.Foundation.Drawing.GradientSpreadMethod), shape.asne().ToString());
		WrapMode wrapMode = WrapMode.Tile;
		switch (shape.asne())
		{
			case Aspose.Page.XPS.XpsModel.XpsSpreadMethod.Pad:
				wrapMode = WrapMode.Clamp;
				break;
			case Aspose.Page.XPS.XpsModel.XpsSpreadMethod.Repeat:
				wrapMode = WrapMode.Tile;
				break;
			case Aspose.Page.XPS.XpsModel.XpsSpreadMethod.Reflect:
				wrapMode = WrapMode.TileFlipX;
				break;
		}
		gcn gradient = new gcn(shape.GetCenter(), shape.GetFocal(), shape.GetRadiusX(), shape.GetRadiusY(), tmw.fjbn, tmw.fiwo);
		gradient.brdu(spreadMethod);
		gradient.fwjo(OpacityStack.Peek() * shape.aknu());
		if (shape.asna() != null)
			gradient.fpsm(CreateGradientStops(shape.asna(), shape.aknu(), true));
		if (shape.aevp() != null && !shape.aevp().ggew())
			gradient.ffwi(shape.aevp().ggfi().eaod());
		gradient.ffwk(wrapMode);
		return gradient;
	}

	/// <summary>
	/// Makes stops with alpha scaled by the current opacity and the brush opacity, sorts them by
	/// offset, fills in missing 0 and 1 stops, and mirrors them when reverse is set.
	/// </summary>
	private njr[] CreateGradientStops(List<Segment> segments, float opacity, bool reverse)
	{
		List<njr> stops = new List<njr>();
		foreach (Segment segment in segments)
		{
			Color color = segment.epty().agyj();
			tmw stopColor = new tmw((int)(color.A * OpacityStack.Peek() * opacity), color.R, color.G, color.B);
			stops.Add(new njr(stopColor, segment.eptz()));
		}
		stops.Sort(new StopOffsetComparer());
		njr[] result = NormalizeStops(stops);
		if (reverse)
			result = ReverseStops(result);
		return result;
	}

	/// <summary>
	/// Reverses the order and maps each offset o to 1 - o: stops (red, 0.2) and (blue, 1) become
	/// (blue, 0) and (red, 0.8).
	/// </summary>
	private njr[] ReverseStops(njr[] stops)
	{
		njr[] result = new njr[stops.Length];
		for (int index = stops.Length - 1; index >= 0; index--)
			result[stops.Length - 1 - index] = new njr(stops[index].didb(), 1f - stops[index].didd());
		return result;
	}

	/// <summary>
	/// Makes sure the stops reach offsets 0 and 1. For each end it tracks the nearest stop below
	/// and above it, and when an end is missing adds a stop there, coloured by interpolating
	/// between those neighbours or by whichever exists. When it adds stops, it sorts, drops
	/// negative offsets and appends the 1 stop last. When 0 and 1 are both present, kept is
	/// returned without further change.
	/// </summary>
	private static njr[] NormalizeStops(List<njr> stops)
	{
		bool hasStart = false;
		bool hasEnd = false;
		float beforeStartOffset = float.MinValue;
		tmw beforeStartColor = null;
		float afterStartOffset = float.MaxValue;
		tmw afterStartColor = null;
		float beforeEndOffset = float.MinValue;
		tmw beforeEndColor = null;
		float afterEndOffset = float.MaxValue;
		tmw afterEndColor = null;
		List<njr> kept = new List<njr>();
		foreach (njr stop in stops)
		{
			if (stop.didd() == 0f)
				hasStart = true;
			if (stop.didd() == 1f)
				hasEnd = true;
			if (stop.didd() < 0f && stop.didd() > beforeStartOffset)
			{
				beforeStartOffset = stop.didd();
				beforeStartColor = stop.didb();
			}
			if (stop.didd() > 0f)
			{
				if (stop.didd() < afterStartOffset)
				{
					afterStartOffset = stop.didd();
					afterStartColor = stop.didb();
				}
				if (stop.didd() < 1f && stop.didd() > beforeEndOffset)
				{
					beforeEndOffset = stop.didd();
					beforeEndColor = stop.didb();
				}
				if (stop.didd() > 1f && stop.didd() < afterEndOffset)
				{
					afterEndOffset = stop.didd();
					afterEndColor = stop.didb();
				}
			}
			if (stop.didd() >= 0f || stop.didd() <= 1f)
				kept.Add(stop);
		}
		// For stops (A,-0.5), (B,0.5), (C,1.5), the 0 stop is halfway between A and B, since (0 +
		// 0.5) / (0.5 + 0.5) is 0.5, and the 1 stop halfway between B and C; A is dropped, leaving
		// mid(A,B) at 0, B at 0.5, C at 1.5 and mid(B,C) at 1.
		if (!hasStart || !hasEnd)
		{
			List<njr> result = new List<njr>();
			if (!hasStart)
			{
				if (beforeStartColor == null && afterStartColor != null)
					result.Add(new njr(afterStartColor, 0f));
				else if (beforeStartColor != null && afterStartColor != null)
					result.Add(new njr(InterpolateColor(beforeStartColor, afterStartColor, ComputeRatio(0f, beforeStartOffset, afterStartOffset)), 0f));
				else if (beforeStartColor != null)
					result.Add(new njr(beforeStartColor, 0f));
			}
			result.AddRange(kept);
			result.Sort(new AscendingStopComparer());
			List<njr> sorted = new List<njr>();
			sorted.AddRange(result);
			result.Clear();
			foreach (njr stop in sorted)
				if (!(stop.didd() < 0f))
					result.Add(stop);
			if (!hasEnd)
			{
				if (beforeEndColor != null && afterEndColor == null)
					result.Add(new njr(beforeEndColor, 1f));
				else if (beforeEndColor != null)
					result.Add(new njr(InterpolateColor(beforeEndColor, afterEndColor, ComputeRatio(1f, beforeEndOffset, afterEndOffset)), 1f));
				else
					result.Add(new njr(afterEndColor, 1f));
			}
			return result.ToArray();
		}
		return kept.ToArray();
	}

	/// <summary>
	/// Blends channel by channel; ratios 0 and 1 return the end colours themselves, and channel
	/// values above 255 are capped.
	/// </summary>
	private static tmw InterpolateColor(tmw from, tmw to, float ratio)
	{
		if (ratio == 1f)
			return to;
		if (ratio == 0f)
			return from;
		float red = (to.fjbz() - from.fjbz()) * ratio + from.fjbz();
		float green = (to.fjca() - from.fjca()) * ratio + from.fjca();
		float blue = (to.fjcb() - from.fjcb()) * ratio + from.fjcb();
		float alpha = (to.fjby() - from.fjby()) * ratio + from.fjby();
		if (red > 255f)
			red = 255f;
		if (green > 255f)
			green = 255f;
		if (blue > 255f)
			blue = 255f;
		if (alpha > 255f)
			alpha = 255f;
		return tmw.fjbw((int)alpha, (int)red, (int)green, (int)blue);
	}

	/// <summary>
	/// Position of value between lower and upper, clamped to [0, 1]: value 0 with bounds -0.5 and
	/// 0.5 gives 0.5.
	/// </summary>
	private static float ComputeRatio(float value, float lower, float upper)
	{
		if (value < lower)
			return 0f;
		if (value > upper)
			return 1f;
		return (value - lower) / (upper - lower);
	}

	/// <summary>
	/// Builds an image brush from the image part. The stream is read whole and rewound. Images that
	/// are neither JPEG nor PNG in a 32-bit alpha format are re-encoded as JPEG at the quality from
	/// fohg(), falling back to PNG if JPEG encoding throws ExternalException; other images keep
	/// their source bytes.
	/// </summary>
	private vvk CreateImageBrush(arq brush)
	{
		ImageFileItem image = (ImageFileItem)brush;
		WrapMode wrapMode = ToWrapMode(image.cqul());
		qmb transform = null;
		if (image.aevp() != null && !image.aevp().ggew())
			transform = image.aevp().ggfi().eaod();
		RectangleF viewbox = image.cquh();
		RectangleF viewport = image.cquj();
		// An image whose akvd() equals a table string is rejected with an ArgumentException.
		if (image.fthx().akvd() == StringTable.ypf(1421980770))
			throw new ArgumentException(image.fthx().akvd().ToUpperInvariant() + StringTable.ypf(1421980783));
		image.fthx().fuut().Seek(0L, SeekOrigin.Begin);
		byte[] data = new byte[image.fthx().fuut().Length];
		image.fthx().fuut().Read(data, 0, data.Length);
		using (MemoryStream source = new MemoryStream(data))
		{
			image.fthx().fuut().Seek(0L, SeekOrigin.Begin);
			byte[] encoded = null;
			SizeF size, resolution;
			using (Bitmap bitmap = new Bitmap(source))
			{
				size = new SizeF(bitmap.Width, bitmap.Height);
				// An image that reports no resolution is taken as 96 per inch.
				resolution = new SizeF(bitmap.HorizontalResolution > 0f ? bitmap.HorizontalResolution : 96f, bitmap.VerticalResolution > 0f ? bitmap.VerticalResolution : 96f);
				if (!ImageFormat.Jpeg.Equals(bitmap.RawFormat) && (!ImageFormat.Png.Equals(bitmap.RawFormat) || (bitmap.PixelFormat != PixelFormat.Format32bppArgb && bitmap.PixelFormat != PixelFormat.Format32bppPArgb)))
				{
					try
					{
						using (MemoryStream jpegStream = new MemoryStream())
						{
							ImageCodecInfo codec = FindCodec(ImageFormat.Jpeg);
							EncoderParameters parameters = new EncoderParameters(1);
							parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)Options.fohg());
							bitmap.Save(jpegStream, codec, parameters);
							encoded = jpegStream.ToArray();
						}
					}
					catch (ExternalException)
					{
						using (MemoryStream pngStream = new MemoryStream())
						{
							bitmap.Save(pngStream, ImageFormat.Png);
							encoded = pngStream.ToArray();
						}
					}
				}
			}
			csj result = new csj(encoded != null ? encoded : source.ToArray(), wrapMode);
			// Maps the viewbox onto the viewport, with image pixels converted to units at 96 per
			// inch. For example, a 96 dpi 200x100 image whose viewbox covers it whole, in a 100x50
			// viewport at (10,20), gets a scale of 0.5 and an offset of (10,20).
			float viewScaleX = viewport.Width / viewbox.Width;
			float viewScaleY = viewport.Height / viewbox.Height;
			qmb placement = new qmb(viewScaleX * 96f / resolution.Width, 0f, 0f, viewScaleY * 96f / resolution.Height, viewport.X - viewbox.X * viewScaleX, viewport.Y - viewbox.Y * viewScaleY);
			// With a brush transform, the brush takes it and placement is combined into it through
			// eans; otherwise placement alone is used.
			if (transform != null)
			{
				result.ffwi(transform);
				transform.eans(placement);
			}
			else
				result.ffwi(placement);
			result.fwjo(OpacityStack.Peek() * image.aknu());
			return result;
		}
	}

	/// <summary>
	/// Converts a visual brush whose content is rendered by a nested renderer. Content that is not
	/// tiled and is at full opacity stays vector: a container clipped to the viewbox and mapped
	/// onto the viewport is stored under a new solid placeholder brush, which DrawPath finds in
	/// PatternsByBrush. Every other case is rasterised.
	/// </summary>
	public vvk CreateVisualBrush(arq brush)
	{
		LayoutElement visual = (LayoutElement)brush;
		WrapMode wrapMode = ToWrapMode(visual.cqul());
		qmb transform = null;
		if (visual.aevp() != null && !visual.aevp().ggew())
			transform = visual.aevp().ggfi().eaod();
		RectangleF viewbox = visual.cquh();
		RectangleF viewport = visual.cquj();
		float opacity = OpacityStack.Peek() * visual.aknu();
		// A visual brush without a model is rejected.
		if (visual.GetModel() == null)
			throw new ArgumentException(StringTable.ypf(1421980750));
		// The content is built at full opacity, because the opacity is applied once, to the
		// rasterised brush below.
		wgz content = RenderVisual(visual.GetModel(), 1f);
		vvk result;
		if (wrapMode == WrapMode.Clamp && opacity.Equals(1f))
		{
			hsp container = new hsp();
			hsp group = new hsp();
			container.fyoe(group);
			qbk clip = new qbk();
			wuc figure = new wuc();
			figure.gbik(viewbox);
			figure.gbid(true);
			clip.fyoe(figure);
			group.carm(clip);
			group.fyoe(content);
			// Maps the viewbox onto the viewport. The translation subtracts the viewbox origin
			// scaled by the same factor as the content.
			group.carl(new qmb(viewport.Width / viewbox.Width, 0f, 0f, viewport.Height / viewbox.Height, viewport.X - viewbox.X * (viewport.Width / viewbox.Width), viewport.Y - viewbox.Y * (viewport.Height / viewbox.Height)));
			// The new solid brush serves as the lookup key for the pattern; DrawPath removes it as
			// a fill when it draws the pattern.
			result = new sg(tmw.fjbn);
			PatternsByBrush[result] = container;
		}
		else
			result = RasterizeVisual(content, viewbox, viewport, wrapMode, transform, opacity);
		return result;
	}

	/// <summary>
	/// Looks a format up by GUID among the installed decoders and returns null when none matches.
	/// </summary>
	private static ImageCodecInfo FindCodec(ImageFormat format)
	{
		foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
			if (codec.FormatID == format.Guid)
				return codec;
		return null;
	}

	/// <summary>
	/// Renders a model through a nested renderer at the given opacity and wraps the result in a new
	/// container.
	/// </summary>
	private wgz RenderVisual(EvalResult model, float opacity)
	{
		hsp container = new hsp();
		container.fyoe(new XpsPageRenderer(opacity, Options, false, true).BuildElement(model));
		return container;
	}

	/// <summary>
	/// Draws the content into a bitmap the size of the viewport rounded up, at 96 per inch, saves
	/// it as PNG and places it at the viewport origin less half a unit on each axis. For a 100x50
	/// viewport at (10,20) showing a 200x100 viewbox at (0,0), both scales are 0.5 times 0.75,
	/// which is 0.375, and the image is placed at (9.5, 19.5).
	/// </summary>
	private static csj RasterizeVisual(wgz content, RectangleF viewbox, RectangleF viewport, WrapMode wrapMode, qmb transform, float opacity)
	{
		using (Bitmap bitmap = new Bitmap((int)Math.Ceiling(viewport.Width), (int)Math.Ceiling(viewport.Height), PixelFormat.Format32bppArgb))
		{
			bitmap.SetResolution(96f, 96f);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			using (MemoryStream stream = new MemoryStream())
			{
				float scaleX = viewport.Width / viewbox.Width * 0.75f;
				float scaleY = viewport.Height / viewbox.Height * 0.75f;
				graphics.Transform = new Matrix(scaleX, 0f, 0f, scaleY, -viewbox.X * scaleX, -viewbox.Y * scaleY);
				new ucq(null).fmki(content, graphics);
				bitmap.Save(stream, ImageFormat.Png);
				csj result = new csj(stream.ToArray(), wrapMode);
				qmb placement = new qmb(1f, 0f, 0f, 1f, viewport.X - 0.5f, viewport.Y - 0.5f);
				if (transform != null)
				{
					result.ffwi(transform);
					result.ffwh().eans(placement);
				}
				else
					result.ffwi(placement);
				result.fwjo(opacity);
				return result;
			}
		}
	}

	/// <summary>
	/// Tile mode to wrap mode; None and any unlisted value give Clamp.
	/// </summary>
	private static WrapMode ToWrapMode(Aspose.Page.XPS.XpsModel.XpsTileMode tileMode)
	{
		WrapMode wrapMode = WrapMode.Clamp;
		switch (tileMode)
		{
			case Aspose.Page.XPS.XpsModel.XpsTileMode.FlipX:
				wrapMode = WrapMode.TileFlipX;
				break;
			case Aspose.Page.XPS.XpsModel.XpsTileMode.FlipY:
				wrapMode = WrapMode.TileFlipY;
				break;
			case Aspose.Page.XPS.XpsModel.XpsTileMode.FlipXY:
				wrapMode = WrapMode.TileFlipXY;
				break;
			case Aspose.Page.XPS.XpsModel.XpsTileMode.None:
				wrapMode = WrapMode.Clamp;
				break;
			case Aspose.Page.XPS.XpsModel.XpsTileMode.Tile:
				wrapMode = WrapMode.Tile;
				break;
		}
		return wrapMode;
	}

	/// <summary>
	/// Adds each of the page's resources to ElementsByKind once. Destinations also record their
	/// name, resolved through fegm() or else the raw name, against the global and the in-document
	/// page index under the current document's key; only the first page seen for a name is kept.
	/// </summary>
	private void IndexResources(int globalIndex, int pageIndex)
	{
		KeyValuePair<int, cwx> entry = CurrentContext().fefz();
		foreach (ResourceKind kind in entry.Value.awxd().akxc().Keys)
		{
			IList<EvalResult> elements = null;
			if (!ElementsByKind.TryGetValue(kind, out elements))
			{
				elements = new List<EvalResult>();
				ElementsByKind.Add(kind, elements);
			}
			foreach (EvalResult element in CurrentContext().fefz().Value.awxd().akxc()[kind])
			{
				if (!elements.Contains(element))
					elements.Add(element);
				if (kind == ResourceKind.Destination)
				{
					string name = CurrentContext().fegm(element.bdxn) ?? element.bdxn;
					FontKey key = CurrentContext().fefx().Value;
					Dictionary<string, int> pages = null;
					if (!GlyphIndexByFont.TryGetValue(key, out pages))
						GlyphIndexByFont.Add(key, pages = new Dictionary<string, int>());
					if (!pages.ContainsKey(name))
						pages.Add(name, globalIndex);
					if (!GlyphOffsetByFont.TryGetValue(key, out pages))
						GlyphOffsetByFont.Add(key, pages = new Dictionary<string, int>());
					if (!pages.ContainsKey(name))
						pages.Add(name, pageIndex);
				}
			}
		}
	}

	/// <summary>
	/// A target without gahk() is known when fegm() resolves its gahm(); one with gahk() must be
	/// among the indexed Destination resources.
	/// </summary>
	private bool IsKnownDestination(IDestinationTarget target)
	{
		if (target.gahk() == null)
			return CurrentContext().fegm(target.gahm()) != null;
		if (!ElementsByKind.ContainsKey(ResourceKind.Destination))
			return false;
		return ElementsByKind[ResourceKind.Destination].Contains(target.gahk());
	}

	/// <summary>
	/// Resolves the link for an element: the given target, or else the innermost group target. ubv
	/// targets use fmfd(), jsg targets the zero-based page cmhf() - 1, and named destinations the
	/// global page index from the pre-pass. Returns null in nested renderers, for unknown
	/// destinations and for other target kinds. The area comes from PositionResolver.
	/// </summary>
	private ivn CreateLinkTarget(ElementKey element, IBookmarkTarget target)
	{
		if (TagStack == null)
			return null;
		IBookmarkTarget current = target == null && TagStack.Count > 0 ? TagStack.Peek() : target;
		if (current == null)
			return null;
		if (current is ubv)
			return new ivn(PositionResolver.gfdb(element), ((ubv)current).fmfd());
		if (current is jsg)
			return new ivn(PositionResolver.gfdb(element), ((jsg)current).cmhf() - 1);
		IDestinationTarget destination = current as IDestinationTarget;
		if (destination != null)
		{
			if (!IsKnownDestination(destination))
				return null;
			Dictionary<string, int> pages = null;
			if (!GlyphIndexByFont.TryGetValue(CurrentContext().fefx().Value, out pages))
				return null;
			return new ivn(PositionResolver.gfdb(element), pages[destination.gahk() != null ? destination.gahk().bdxn : CurrentContext().fegm(destination.gahm())]);
		}
		return null;
	}

	/// <summary>
	/// Adds a bookmark at the page origin for each link aimed at this page number.
	/// </summary>
	private void AddPageBookmarks()
	{
		List<PlaceholderExpression> expressions = null;
		if (!LinksByDestination.TryGetValue(PageNumber, out expressions))
			return;
		foreach (PlaceholderExpression expression in expressions)
			AppendToCurrent(new nem(PointF.Empty, expression.GetOrdinal(), expression.GetLabel()));
	}

	/// <summary>
	/// Adds a bookmark at the element's position for each link aimed at its name, looked up through
	/// fegm() first. The bookmark goes to whatever is on top of the stack, which after an End
	/// callback's pop is the parent.
	/// </summary>
	private void AddNamedBookmarks(ElementKey element, string name)
	{
		if (TagStack == null || string.IsNullOrEmpty(name))
			return;
		List<PlaceholderExpression> expressions = null;
		if (!LinksByName.TryGetValue(CurrentContext().fegm(name) ?? name, out expressions))
			return;
		foreach (PlaceholderExpression expression in expressions)
			AppendToCurrent(new nem(PositionResolver.gfdb(element).Location, expression.GetOrdinal(), expression.GetLabel()));
	}

	/// <summary>
	/// Keeps every node.
	/// </summary>
	internal override bool ShouldSkipNode(cdz node) => false;

	internal override void OnNodeSkipped(cdz node)
	{
	}

	/// <summary>
	/// Converts an arc to curves in the figure. A segmentCount of -1 means the endpoints coincide
	/// and a zero-length line is added; 0 means a radius too small to use, and a straight line is
	/// added. Otherwise points come in triples, each curve starting where the last one ended.
	/// </summary>
	private static void AppendArc(PointF start, PointF end, SizeF size, float rotation, bool isLargeArc, bool clockwise, wuc figure)
	{
		int segmentCount;
		List<PointF> points = ComputeArcPoints(start.X, start.Y, size.Width, size.Height, rotation, isLargeArc, clockwise, end.X, end.Y, out segmentCount);
		if (segmentCount == -1)
		{
			figure.fyoe(new kjv(start, start));
			return;
		}
		if (segmentCount == 0)
		{
			figure.fyoe(new kjv(start, end));
			return;
		}
		for (int index = 0; index < points.Count; index += 3)
			figure.fyoe(new qdv(index == 0 ? start : points[index - 1], points[index], points[index + 1], points[index + 2]));
	}

	/// <summary>
	/// Endpoint-to-centre arc conversion on a unit circle. The half chord is rotated by minus the
	/// x-axis rotation, in degrees times pi/180, and divided by the radii. If the endpoints lie
	/// outside the ellipse, both radii grow by the square root of the length squared and the centre
	/// is the chord midpoint; otherwise the centre is offset across the chord, on the side chosen
	/// by whether isLargeArc differs from clockwise.
	/// </summary>
	private static List<PointF> ComputeArcPoints(float startX, float startY, float radiusX, float radiusY, float rotation, bool isLargeArc, bool clockwise, float endX, float endY, out int segmentCount)
	{
		bool scaledUp = false;
		segmentCount = -1;
		float x = (endX - startX) / 2f;
		float y = (endY - startY) / 2f;
		float lengthSquared = x * x + y * y;
		if (lengthSquared < 1e-12f)
			return null;
		// A radius counts as usable only if its square exceeds the half-chord length squared times
		// 1e-12. A negative radius that passes is made positive.
		if (!CheckRadius(lengthSquared, 1e-12f, ref radiusX) || !CheckRadius(lengthSquared, 1e-12f, ref radiusY))
		{
			segmentCount = 0;
			return null;
		}
		if (radiusX == 0f || radiusY == 0f)
		{
			segmentCount = 0;
			return null;
		}
		rotation = -rotation * 0.017453292f;
		float cos = (float)Math.Cos(rotation);
		float sin = (float)Math.Sin(rotation);
		float temp = x * cos - y * sin;
		y = x * sin + y * cos;
		x = temp;
		x /= radiusX;
		y /= radiusY;
		lengthSquared = x * x + y * y;
		float centerX, centerY;
		if (lengthSquared > 1f)
		{
			temp = (float)Math.Sqrt(lengthSquared);
			radiusX *= temp;
			radiusY *= temp;
			centerX = centerY = 0f;
			scaledUp = true;
			x /= temp;
			y /= temp;
		}
		else
		{
			// Distance from the chord midpoint to the centre in unit space, as a multiple of the
			// rotated half chord: for a half chord of length 0.6, sqrt((1 - 0.36) / 0.36) is about
			// 1.333.
			temp = (float)Math.Sqrt((1f - lengthSquared) / lengthSquared);
			if (isLargeArc != clockwise)
			{
				centerX = -temp * y;
				centerY = temp * x;
			}
			else
			{
				centerX = temp * y;
				centerY = -temp * x;
			}
		}
		// Start and end as points on the unit circle around the centre.
		PointF current = new PointF(-x - centerX, -y - centerY);
		PointF last = new PointF(x - centerX, y - centerY);
		// Maps unit-circle points back to the page: radii and rotation in the linear part, the
		// chord midpoint as translation.
		qmb matrix = new qmb(cos * radiusX, -sin * radiusX, sin * radiusY, cos * radiusY, (endX + startX) / 2f, (endY + startY) / 2f);
		// Shifts the midpoint-based matrix by the centre offset, mapped through the linear part.
		if (!scaledUp)
			matrix.eanr(matrix.eaof() * centerX + matrix.eaoh() * centerY, matrix.eaog() * centerX + matrix.eaoi() * centerY, MatrixOrder.Append);
		float stepCos, stepSin;
		ComputeArcAngle(current, last, isLargeArc, clockwise, out stepCos, out stepSin, out segmentCount);
		// Control distance for one step of the sweep, negated for counter-clockwise so tangents
		// point along the direction of travel.
		float factor = ComputeControlFactor(stepCos, 1f);
		if (!clockwise)
			factor = -factor;
		float controlX = -factor * current.Y;
		float controlY = factor * current.X;
		float nextControlX, nextControlY;
		List<PointF> points = new List<PointF>();
		// Each step rotates the current point by the step angle and emits two control points along
		// the tangents (-y, x) and the new point, all mapped to the page.
		for (int index = 1; index < segmentCount; index++)
		{
			PointF next = new PointF(current.X * stepCos - current.Y * stepSin, current.X * stepSin + current.Y * stepCos);
			nextControlX = -factor * next.Y;
			nextControlY = factor * next.X;
			points.Add(matrix.eano(new PointF(current.X + controlX, current.Y + controlY)));
			points.Add(matrix.eano(new PointF(next.X - nextControlX, next.Y - nextControlY)));
			points.Add(matrix.eano(next));
			current = next;
			controlX = nextControlX;
			controlY = nextControlY;
		}
		nextControlX = -factor * last.Y;
		nextControlY = factor * last.X;
		points.Add(matrix.eano(new PointF(current.X + controlX, current.Y + controlY)));
		points.Add(matrix.eano(new PointF(last.X - nextControlX, last.Y - nextControlY)));
		// The last point is the exact endpoint rather than a mapped value, so rounding cannot
		// leave a gap.
		points.Add(new PointF(endX, endY));
		return points;
	}

	/// <summary>
	/// A radius is usable when its square is above lengthSquared times epsilon; a usable negative
	/// radius is made positive.
	/// </summary>
	private static bool CheckRadius(float lengthSquared, float epsilon, ref float radius)
	{
		bool valid = radius * radius > lengthSquared * epsilon;
		if (valid && radius < 0f)
			radius = -radius;
		return valid;
	}

	/// <summary>
	/// Chooses the number of curves from the dot product of the unit start and end vectors: a small
	/// arc spanning up to 90 degrees needs 1, a large arc with a non-negative dot product 4,
	/// otherwise 2 for small or 3 for large. For one curve the dot and cross products are returned
	/// as the step's cosine and sine. Otherwise the sweep, made positive for clockwise and negative
	/// otherwise by adding or subtracting 2 pi, is split evenly.
	/// </summary>
	private static void ComputeArcAngle(PointF start, PointF end, bool isLargeArc, bool clockwise, out float stepCos, out float stepSin, out int segmentCount)
	{
		stepCos = start.X * end.X + start.Y * end.Y;
		stepSin = start.X * end.Y - start.Y * end.X;
		if (stepCos >= 0f)
		{
			if (!isLargeArc)
			{
				segmentCount = 1;
				return;
			}
			segmentCount = 4;
		}
		else
			segmentCount = isLargeArc ? 3 : 2;
		float angle = (float)Math.Atan2(stepSin, stepCos);
		if (clockwise)
		{
			if (angle < 0f)
				angle += 6.2831855f;
		}
		else if (angle > 0f)
			angle -= 6.2831855f;
		angle /= segmentCount;
		stepCos = (float)Math.Cos(angle);
		stepSin = (float)Math.Sin(angle);
	}

	/// <summary>
	/// Control distance for a circular arc of angle theta, given cos theta: with radius 1, as the
	/// only caller passes, it is 4/3 times (1 - cos(theta/2)) / sin(theta/2). For a quarter circle,
	/// cosine 0, it is about 0.5523; invalid or vanishing values give 0.
	/// </summary>
	private static float ComputeControlFactor(float cosine, float radius)
	{
		float radiusSquared = radius * radius;
		float factor = 0f;
		float halfCos = (radiusSquared + cosine) / 2f;
		if (halfCos < 0f)
			return factor;
		float halfSin = radiusSquared - halfCos;
		if (halfSin <= 0f)
			return factor;
		halfSin = (float)Math.Sqrt(halfSin);
		halfCos = (float)Math.Sqrt(halfCos);
		factor = 4f * (radius - halfCos) / 3f;
		// A numerator at or below a millionth of the half-angle sine is treated as 0.
		if (factor <= halfSin * 1e-06f)
			factor = 0f;
		else
			factor = 4f * (radius - halfCos) / halfSin / 3f;
		return factor;
	}

	/// <summary>
	/// Rebuilds a run for right-to-left display: glyphs are laid out leftwards from the origin,
	/// each glyph's extra spacing moves onto the next glyph, and the new run holds glyphs, advances
	/// and text in reverse order.
	/// </summary>
	private sealed class SpacedTextRun : TextRunBase
	{
		/// <summary>
		/// Per-glyph adjustments of the source run; null when it has none, and the getters then
		/// return -1 for the advance and 0 for offsets.
		/// </summary>
		private jne.jnh SpacingAdjustments;

		internal SpacedTextRun(quk run) : base(run)
		{
			if (Run.epia() != null)
				SpacingAdjustments = new jne.jnh(Run.epia(), Run.advl().Length, null);
		}

		private jne.jnf GetGlyphInfo(int index)
		{
			if (SpacingAdjustments == null)
				return null;
			return SpacingAdjustments.ckqu(index);
		}

		private cee GetGlyphShape(int index)
		{
			if (SpacingAdjustments == null)
				return null;
			return SpacingAdjustments.ckqv(index);
		}

		private float GetAdvance(int index)
		{
			if (SpacingAdjustments == null)
				return -1f;
			return SpacingAdjustments.ckqr(index);
		}

		private float GetOffsetX(int index)
		{
			if (SpacingAdjustments == null)
				return 0f;
			return SpacingAdjustments.ckqs(index);
		}

		private float GetOffsetY(int index)
		{
			if (SpacingAdjustments == null)
				return 0f;
			return SpacingAdjustments.ckqt(index);
		}

		/// <summary>
		/// Walks the glyph adjustments, then any characters past them. natural is the font's own
		/// width, advance the explicit one or natural, and delta the previous glyph's extra, added
		/// to the next. Advances equal to the natural width are stored as -1. For two glyphs of
		/// natural width 10 and 12 with an explicit advance of 15 on the first, x moves left by 10
		/// and then by 5 + 12, ending 27 left of the origin, and totalWidth is 27.
		/// </summary>
		internal override quk BuildRun()
		{
			float totalWidth = 0f;
			IList<float> advances = new List<float>();
			int charIndex = 0;
			int glyphIndex = 0;
			PointF origin = Run.ephp();
			float x = origin.X;
			float offsetX = GetOffsetX(glyphIndex);
			float offsetY = GetOffsetY(glyphIndex);
			cee shape = GetGlyphShape(glyphIndex);
			// A glyph with a shape takes its adjustment advance as its natural width; others are
			// measured from the character.
			float natural = shape != null && shape.asxz() != null ? GetAdvance(glyphIndex) : Run.ephh().bvxl(Run.advl()[charIndex]);
			float advance = !GetAdvance(glyphIndex).Equals(-1f) ? GetAdvance(glyphIndex) : natural;
			advances.Add(natural.Equals(advance) ? -1f : advance);
			totalWidth += natural;
			jne.jnf glyphInfo = GetGlyphInfo(glyphIndex);
			if (glyphInfo != null)
				charIndex += glyphInfo.ckpo() - glyphInfo.ckpq();
			charIndex++;
			glyphIndex++;
			x -= natural;
			while (SpacingAdjustments != null && glyphIndex < SpacingAdjustments.ckqq())
			{
				shape = GetGlyphShape(glyphIndex);
				float delta = advance - natural;
				float glyphNatural = shape != null && shape.asxz() != null ? GetAdvance(glyphIndex) : Run.ephh().bvxl(Run.advl()[charIndex]);
				x -= delta + glyphNatural;
				natural = glyphNatural;
				advance = !GetAdvance(glyphIndex).Equals(-1f) ? GetAdvance(glyphIndex) : glyphNatural;
				float adjusted = glyphNatural + delta;
				advances.Add(!(shape != null && shape.asxz() != null || !glyphNatural.Equals(adjusted)) ? -1f : adjusted);
				totalWidth += adjusted;
				glyphInfo = GetGlyphInfo(glyphIndex);
				if (glyphInfo != null)
					charIndex += glyphInfo.ckpo() - glyphInfo.ckpq();
				charIndex++;
				glyphIndex++;
			}
			while (charIndex < Run.advl().Length)
			{
				float delta = advance - natural;
				float charNatural = Run.ephh().bvxl(Run.advl()[charIndex]);
				x -= delta + charNatural;
				natural = charNatural;
				advance = !GetAdvance(charIndex).Equals(-1f) ? GetAdvance(charIndex) : charNatural;
				float adjusted = charNatural + delta;
				advances.Add(charNatural.Equals(adjusted) ? -1f : adjusted);
				totalWidth += adjusted;
				charIndex++;
			}
			// The reversed run starts at the leftmost point, corrected by the first glyph's
			// offsets.
			PointF start = new PointF(x - offsetX, Run.ephp().Y - offsetY);
			IList<jne.jnf> glyphInfos = new List<jne.jnf>();
			IList<float> reversedAdvances = new List<float>();
			IList<cee> shapes = new List<cee>();
			// Glyph info and shapes are read at the reversed index so they stay paired with their
			// advances.
			for (int index = advances.Count - 1; index >= 0; index--)
			{
				glyphInfos.Add(GetGlyphInfo(index));
				reversedAdvances.Add(advances[index]);
				shapes.Add(GetGlyphShape(index));
			}
			advances = reversedAdvances;
			string reversedText = string.Empty;
			// The text is reversed character by character.
			for (int index = Run.advl().Length - 1; index >= 0; index--)
				reversedText += Run.advl()[index].ToString();
			jne.jng adjustments = new jne.jng();
			for (int index = 0; index < advances.Count; index++)
				adjustments.ckqg(glyphInfos[index], advances[index], 0f, 0f, shapes[index]);
			quk result = new quk(Run.ephh(), Run.ephj(), Run.ephm(), start, reversedText, new SizeF(totalWidth, Run.ephh().bvxn(reversedText).Height), 0f);
			result.epib(adjustments.ckqh());
			return result;
		}
	}

	/// <summary>
	/// Orders stops by ascending offset.
	/// </summary>
	private sealed class AscendingStopComparer : IComparer<njr>
	{
		public int Compare(njr x, njr y) => x.didd().CompareTo(y.didd());
	}

	/// <summary>
	/// Orders stops by ascending offset; List.Sort is not stable, so stops with equal offsets may
	/// change places.
	/// </summary>
	private sealed class StopOffsetComparer : IComparer<njr>
	{
		public int Compare(njr x, njr y) => x.didd().CompareTo(y.didd());
	}

	/// <summary>
	/// Shared by all text layouts of one renderer: parsed font programs by font key and, for each
	/// program, glyph outlines by glyph index.
	/// </summary>
	private sealed class FontCache
	{
		private Dictionary<gta, uwg> FontsByKey;
		private Dictionary<uwg, Dictionary<int, qbk>> GlyphMapsByFont;

		public FontCache()
		{
			FontsByKey = new Dictionary<gta, uwg>();
			GlyphMapsByFont = new Dictionary<uwg, Dictionary<int, qbk>>();
		}

		internal Dictionary<gta, uwg> GetFonts()
		{
			return FontsByKey;
		}

		internal Dictionary<uwg, Dictionary<int, qbk>> GetGlyphMaps()
		{
			return GlyphMapsByFont;
		}
	}

	/// <summary>
	/// Receives outline commands from a glyph reader and writes closed figures into the target
	/// geometry. Lines and curves open a figure when none is open; MoveTo always, and CloseFigure
	/// when a figure exists, opens a new one, so each contour gets its own figure.
	/// </summary>
	internal sealed class PathGeometryBuilder : qu, hii
	{
		private qbk target;
		private PointF currentPoint;
		private wuc currentFigure;

		public PathGeometryBuilder(qbk target)
		{
			currentPoint = PointF.Empty;
			this.target = target;
		}

		public void MoveTo(mur point)
		{
			currentFigure = CreateFigure();
			// Coordinates arrive as doubles and are narrowed to float.
			currentPoint = new PointF((float)point.dehe(), (float)point.dehg());
		}

		public void LineTo(wpx point)
		{
			currentFigure = currentFigure ?? CreateFigure();
			PointF end = new PointF((float)point.gals(), (float)point.galu());
			currentFigure.gbij(currentPoint, end);
			currentPoint = end;
		}

		public void CurveTo(ods curve)
		{
			currentFigure = currentFigure ?? CreateFigure();
			PointF control1 = new PointF((float)curve.dnfw(), (float)curve.dnfy());
			PointF control2 = new PointF((float)curve.dnga(), (float)curve.dngc());
			PointF end = new PointF((float)curve.dnge(), (float)curve.dngg());
			currentFigure.fyoe(new qdv(currentPoint, control1, control2, end));
			currentPoint = end;
		}

		public void CloseFigure()
		{
			if (currentFigure != null)
				currentFigure = CreateFigure();
		}

		private wuc CreateFigure()
		{
			wuc figure = new wuc();
			figure.gbid(true);
			target.fyoe(figure);
			return figure;
		}
	}

	/// <summary>
	/// One run of text in one direction, with per-piece lists: character and glyph counts, glyph
	/// index (-1 for a plain character), width, spacing, bearings and outline.
	/// </summary>
	private sealed class TextSegment
	{
		private gxb font;
		private string text;
		private List<int> characterCounts;
		private List<int> glyphCounts;
		private List<int> segmentKinds;
		private List<qbk> segmentGlyphs;
		private List<float> segmentWidths;
		private List<float> segmentSpacings;
		private List<float> segmentLeftBearings;
		private List<float> segmentRightBearings;
		private bool isReversed;
		private bool isFlagged;
		private List<float> segmentPositions;
		private float totalWidth;
		private float leftSpacing;
		private float rightSpacing;
		private PointF origin;

		internal TextSegment(gxb font, bool isReversed)
		{
			characterCounts = new List<int>();
			glyphCounts = new List<int>();
			segmentKinds = new List<int>();
			segmentGlyphs = new List<qbk>();
			segmentWidths = new List<float>();
			segmentSpacings = new List<float>();
			segmentLeftBearings = new List<float>();
			segmentRightBearings = new List<float>();
			segmentPositions = new List<float>();
			this.font = font;
			this.isReversed = isReversed;
		}

		internal string GetText()
		{
			return text;
		}

		internal gxb GetFont()
		{
			return font;
		}

		/// <summary>
		/// Returns the per-piece glyph indices.
		/// </summary>
		internal IList<int> GetSegmentStarts()
		{
			return segmentKinds;
		}

		internal IList<float> GetSegmentWidths()
		{
			return segmentWidths;
		}

		internal float GetLeftSpacing()
		{
			return leftSpacing;
		}

		internal void SetLeftSpacing(float value) => leftSpacing = value;

		/// <summary>
		/// Returns the per-piece left bearings.
		/// </summary>
		internal IList<float> GetSegmentSpacings()
		{
			return segmentLeftBearings;
		}

		internal float GetRightSpacing()
		{
			return rightSpacing;
		}

		internal void SetRightSpacing(float value) => rightSpacing = value;

		internal IList<float> GetSegmentRightBearings()
		{
			return segmentRightBearings;
		}

		internal bool IsFlagged()
		{
			return isFlagged;
		}

		internal PointF GetOrigin()
		{
			return origin;
		}

		internal void SetOrigin(PointF value) => origin = value;

		/// <summary>
		/// A plain character, glyphIndex -1, stores zero bearings in the lists and puts its
		/// bearings into the segment-wide left and right spacing, replacing earlier values.
		/// </summary>
		internal void AddSegment(int characterCount, int glyphCount, int glyphIndex, float width, float spacing, float leftBearing, float rightBearing, qbk glyph, bool flagged)
		{
			characterCounts.Add(characterCount);
			glyphCounts.Add(glyphCount);
			segmentKinds.Add(glyphIndex);
			segmentWidths.Add(width);
			segmentSpacings.Add(spacing);
			segmentLeftBearings.Add(glyphIndex == -1 ? 0f : leftBearing);
			if (glyphIndex == -1)
				SetLeftSpacing(leftBearing);
			segmentRightBearings.Add(glyphIndex == -1 ? 0f : rightBearing);
			if (glyphIndex == -1)
				SetRightSpacing(rightBearing);
			segmentGlyphs.Add(glyph);
			isFlagged = flagged;
		}

		/// <summary>
		/// Appends text without a piece, for characters covered by a cluster already added.
		/// </summary>
		internal void AppendText(string value, bool flagged)
		{
			text += value;
			isFlagged = flagged;
		}

		internal void AppendSpacedText(string value, float width, float spacing, bool flagged)
		{
			text += value;
			AddSegment(1, 1, -1, width, spacing, 0f, 0f, null, flagged);
			isFlagged = flagged;
		}

		/// <summary>
		/// Decides whether a new piece can join this segment: yes when the spacings match;
		/// otherwise yes only when both the last stored outline and the new one are present.
		/// </summary>
		internal bool MatchesEnd(float left, float right, qbk glyph)
		{
			if (GetLeftSpacing().Equals(left) && GetRightSpacing().Equals(right))
				return true;
			if (segmentGlyphs.Count > 0 && segmentGlyphs[segmentGlyphs.Count - 1] != null)
				return glyph != null;
			return false;
		}

		internal bool HasPositiveSegment()
		{
			foreach (float width in segmentWidths)
				if (width >= 0f)
					return true;
			return false;
		}

		/// <summary>
		/// A piece counts as visible unless it is a plain character with width -1 and zero
		/// bearings; BuildAdjustments returns null when nothing is visible.
		/// </summary>
		internal bool HasVisibleSegments()
		{
			for (int index = 0; index < segmentWidths.Count; index++)
			{
				if (segmentKinds[index] < 0 && segmentWidths[index].Equals(-1f) && segmentLeftBearings[index].Equals(0f) && segmentRightBearings[index].Equals(0f))
					continue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Places each piece from the origin, forward or backward; a width of -1 means the spacing
		/// is used instead. For widths 5 (from spacing) and 7 from origin 0, positions are 0 and 5
		/// and the total is 12; reversed, positions are 0 and -5 and the total is -12.
		/// </summary>
		internal void ComputePositions()
		{
			float position = GetOrigin().X;
			float direction = isReversed ? -1 : 1;
			float extent = position;
			for (int index = 0; index < segmentWidths.Count; index++)
			{
				float width = segmentWidths[index].Equals(-1f) ? segmentSpacings[index] : segmentWidths[index];
				extent = isReversed ? Math.Min(extent, position - width) : Math.Max(extent, position + width);
				segmentPositions.Add(position);
				position += direction * width;
			}
			totalWidth = extent - GetOrigin().X;
		}

		/// <summary>
		/// Positions are computed once, on the first call, so every piece must be added before; the
		/// absolute total is returned.
		/// </summary>
		internal float GetWidth()
		{
			if (segmentPositions.Count == 0)
				ComputePositions();
			return Math.Abs(totalWidth);
		}

		/// <summary>
		/// One adjustment per piece, with cluster information only for pieces that have a glyph
		/// index.
		/// </summary>
		internal jne BuildAdjustments()
		{
			if (!HasVisibleSegments())
				return null;
			jne.jng adjustments = new jne.jng();
			for (int index = 0; index < segmentWidths.Count; index++)
			{
				jne.jnf glyphInfo = null;
				if (segmentKinds[index] != -1)
				{
					glyphInfo = new jne.jnf();
					glyphInfo.ckpp(characterCounts[index]);
					glyphInfo.ckpr(glyphCounts[index]);
					glyphInfo.ckpt(segmentKinds[index]);
				}
				cee shape = segmentGlyphs[index] == null ? null : new cee(segmentGlyphs[index]);
				adjustments.ckqg(glyphInfo, segmentWidths[index], segmentLeftBearings[index], segmentRightBearings[index], shape);
			}
			return adjustments.ckqh();
		}
	}

	/// <summary>
	/// Splits glyph-run text into TextSegments using the per-index styles, then places the segments
	/// along the line.
	/// </summary>
	private sealed class TextLayout
	{
		private FontCache caches;
		private IList<TextSegment> runs;
		private string textContent;
		private SortedList<int, gyj> spanStyles;
		private PointF origin;
		private gxb font;
		private bool isVertical;
		private bool isRightToLeft;
		private kiu textDirection;

		internal TextLayout(FontCache caches, string text, SortedList<int, gyj> styles, PointF origin, gxb font, bool isVertical, bool isRightToLeft, kiu textDirection)
		{
			this.caches = caches;
			runs = new List<TextSegment>();
			textContent = text;
			spanStyles = styles;
			this.origin = origin;
			this.font = font;
			this.isVertical = isVertical;
			this.isRightToLeft = isRightToLeft;
			this.textDirection = textDirection;
		}

		internal IList<TextSegment> GetRuns()
		{
			return runs;
		}

		/// <summary>
		/// Walks style indices from 0 to the last key. An unstyled index in character mode takes
		/// one character as plain text. A styled index makes one piece whose advance and offsets
		/// are percentages of the font size: advance 50 at size 12 gives 6. A cluster of two
		/// characters and one glyph takes both characters; one of one character and two glyphs
		/// leaves a pending glyph, and the next index takes no character. Characters past the last
		/// index get default pieces.
		/// </summary>
		internal void LayoutText()
		{
			char current = default(char);
			bool usesGlyphs = font.bvws().bvaf();
			int charIndex = 0;
			int pendingGlyphs = 0;
			int pendingChars = 0;
			bool rightToLeft = isRightToLeft;
			for (int index = 0; spanStyles != null && spanStyles.Count > 0 && index <= spanStyles.Keys[spanStyles.Keys.Count - 1]; index++)
			{
				if (!spanStyles.ContainsKey(index) && !usesGlyphs)
				{
					// A pending cluster glyph at an index without a style is invalid.
					if (pendingGlyphs > 0)
						ThrowInvalidLayout();
					// Direction is taken from each character through gaw.bqpk().
					rightToLeft = !string.IsNullOrEmpty(textContent) && gaw.bqpk(textContent[charIndex]);
					if (textContent.Length > 0)
					{
						current = textContent[charIndex];
						AppendSpacedText(current.ToString(), -1f, font.bvxl(textContent[charIndex]), rightToLeft);
					}
					charIndex++;
				}
				else
				{
					pendingChars = 0;
					bool hasText = textContent.Length > 0 && pendingGlyphs == 0;
					if (hasText)
						rightToLeft = gaw.bqpk(textContent[charIndex]);
					if (pendingGlyphs > 0 && !usesGlyphs && spanStyles[index].bwln() == null)
						ThrowInvalidLayout();
					if (pendingGlyphs > 0)
						pendingGlyphs--;
					float advance;
					if (spanStyles.ContainsKey(index) && !spanStyles[index].bwlo().Equals(-1f))
						advance = spanStyles[index].bwlo() * font.bvwz() / 100f;
					else
						advance = -1f;
					float offsetX = spanStyles.ContainsKey(index) ? spanStyles[index].bwlp() * font.bvwz() / 100f : 0f;
					float offsetY = spanStyles.ContainsKey(index) ? spanStyles[index].bwlq() * font.bvwz() / 100f : 0f;
					int characterCount;
					if (spanStyles.ContainsKey(index) && spanStyles[index].bwln() != null)
						characterCount = spanStyles[index].bwln().chwz();
					else
						characterCount = 1;
					int glyphCount;
					if (spanStyles.ContainsKey(index) && spanStyles[index].bwln() != null)
						glyphCount = spanStyles[index].bwln().chxa();
					else
						glyphCount = 1;
					int glyphIndex = !(spanStyles.ContainsKey(index) && spanStyles[index].bwln() != null) ? -1 : spanStyles[index].bwln().chxb();
					// In glyph mode a piece with no cluster takes its glyph index from fmyo() of
					// the character.
					if (glyphIndex == -1 & usesGlyphs && textContent.Length > 0)
						glyphIndex = font.bvws().buyi().fmyo(textContent[charIndex]).fxsy();
					float naturalAdvance = -1f;
					// An outline is fetched in glyph mode or when the style has a cluster.
					qbk glyph = !(usesGlyphs || spanStyles[index].bwln() != null) ? null : GetGlyphShape(glyphIndex, out naturalAdvance);
					if (glyph == null && !usesGlyphs && spanStyles[index].bwln() != null)
						ThrowInvalidLayout();
					if (glyph == null & hasText)
						naturalAdvance = font.bvxl(textContent[charIndex]);
					// With an outline and no explicit advance, the outline's advance is the width;
					// spacing is -1 when an explicit advance is given, else the natural advance.
					AddSegment(characterCount, glyphCount, glyphIndex, glyph != null && advance.Equals(-1f) ? naturalAdvance : advance, !advance.Equals(-1f) ? -1f : naturalAdvance, offsetX, offsetY, glyph, rightToLeft);
					pendingChars += characterCount - 1;
					pendingGlyphs += glyphCount - 1;
					for (; hasText && pendingChars >= 0; pendingChars--, charIndex++)
					{
						current = textContent[charIndex];
						AppendText(current.ToString(), rightToLeft);
					}
				}
			}
			while (charIndex < textContent.Length)
			{
				char character = textContent[charIndex];
				rightToLeft = gaw.bqpk(character);
				float width = font.bvxl(character);
				if (!usesGlyphs)
					AppendSpacedText(character.ToString(), -1f, width, rightToLeft);
				else
				{
					int glyphIndex = font.bvws().buyi().fmyo(textContent[charIndex]).fxsy();
					float unusedWidth = -1f;
					AddSegment(1, 1, glyphIndex, width, -1f, 0f, 0f, GetGlyphShape(glyphIndex, out unusedWidth), rightToLeft);
					AppendText(character.ToString(), rightToLeft);
				}
				charIndex++;
			}
			PlaceSegments();
			AdjustSegments();
		}

		/// <summary>
		/// Raises an ArgumentException naming the text and the styles.
		/// </summary>
		private void ThrowInvalidLayout()
		{
			throw new ArgumentException(string.Concat(new object[] { StringTable.ypf(1421982540), textContent, StringTable.ypf(1421980809), spanStyles, StringTable.ypf(1422266885) }));
		}

		/// <summary>
		/// Parses the font once per key, as TrueType from the whole stream, and registers an empty
		/// glyph cache for it.
		/// </summary>
		private uwg GetFontProgram()
		{
			uwg program = null;
			if (caches.GetFonts().TryGetValue(font.bvws(), out program))
				return program;
			using (Stream stream = font.bvws().bvaj().ayoq())
			{
				program = uwg.frdj(new bga(rdq.TTF, new fkx(new BinaryReader(stream).ReadBytes((int)stream.Length))));
				caches.GetFonts().Add(font.bvws(), program);
				caches.GetGlyphMaps().Add(program, new Dictionary<int, qbk>());
			}
			return program;
		}

		/// <summary>
		/// Outlines are cached per glyph index and built with Winding fill through a matrix that
		/// flips the Y axis; the width is the glyph's metric scaled by the font size over buym().
		/// </summary>
		private qbk GetGlyphShape(int glyphIndex, out float width)
		{
			uwg program = GetFontProgram();
			qbk glyph;
			if (!caches.GetGlyphMaps()[program].TryGetValue(glyphIndex, out glyph))
			{
				glyph = new qbk();
				glyph.dxsy(FillMode.Winding);
				new ksh(new PathGeometryBuilder(glyph)).bqmn(program, glyphIndex, new iah(new double[] { font.bvws().buym() * 10d, 0d, 0d, -font.bvws().buym() * 10d, 0d, (font.bvws().buyo() - font.bvws().buym()) * 10d }));
				caches.GetGlyphMaps()[program].Add(glyphIndex, glyph);
			}
			ltj metrics = program.akov(new GlyphCodeWrapper(glyphIndex));
			width = (float)(metrics.cyby() * font.bvwz() / font.bvws().buym());
			return glyph;
		}

		/// <summary>
		/// Vertical text and the first piece always start a new segment; otherwise the last segment
		/// decides through MatchesEnd.
		/// </summary>
		private bool NeedsNewSegment(float left, float right, qbk glyph)
		{
			if (isVertical || runs.Count == 0)
				return true;
			return !runs[runs.Count - 1].MatchesEnd(left, right, glyph);
		}

		/// <summary>
		/// A change of direction flag also starts a new segment.
		/// </summary>
		private bool DirectionChanged(bool flagged)
		{
			return runs[runs.Count - 1].IsFlagged() != flagged;
		}

		private void AddSegment(int characterCount, int glyphCount, int glyphIndex, float width, float spacing, float leftBearing, float rightBearing, qbk glyph, bool flagged)
		{
			if (NeedsNewSegment(leftBearing, rightBearing, glyph) || DirectionChanged(flagged))
				runs.Add(new TextSegment(font, isRightToLeft));
			runs[runs.Count - 1].AddSegment(characterCount, glyphCount, glyphIndex, width, spacing, leftBearing, rightBearing, glyph, flagged);
		}

		private void AppendText(string text, bool flagged)
		{
			if (DirectionChanged(flagged))
				runs.Add(new TextSegment(font, isRightToLeft));
			runs[runs.Count - 1].AppendText(text, flagged);
		}

		private void AppendSpacedText(string text, float width, float spacing, bool flagged)
		{
			if (NeedsNewSegment(0f, 0f, null) || DirectionChanged(flagged))
				runs.Add(new TextSegment(font, isRightToLeft));
			runs[runs.Count - 1].AppendSpacedText(text, width, spacing, flagged);
		}

		/// <summary>
		/// Lays segments end to end from the origin, leftwards when right-to-left: widths 12 and 8
		/// from 100 give origins 100 and 112, or 100 and 88.
		/// </summary>
		private void PlaceSegments()
		{
			float position = origin.X;
			float direction = isRightToLeft ? -1 : 1;
			for (int index = 0; index < runs.Count; index++)
			{
				TextSegment segment = runs[index];
				segment.SetOrigin(new PointF(position, origin.Y));
				position += direction * segment.GetWidth();
			}
		}

		/// <summary>
		/// Vertical: each segment is placed down a column that starts at a position from the font
		/// program, using its first piece's bearings and spacing, and those values are zeroed so
		/// they apply once; the step is the first width, or the font size when no width is
		/// non-negative. Right-to-left: only the segment order is reversed. Otherwise each origin
		/// moves by its left spacing and up by its right spacing, which are then zeroed.
		/// </summary>
		private void AdjustSegments()
		{
			if (isVertical)
			{
				float position = (float)GetFontProgram().anxu().borj(font.bvwz());
				for (int index = 0; index < runs.Count; index++)
				{
					TextSegment segment = runs[index];
					segment.SetOrigin(new PointF(position + segment.GetSegmentSpacings()[0] + segment.GetLeftSpacing(), font.bvxm(segment.GetText()) / 2f - segment.GetSegmentRightBearings()[0] - segment.GetRightSpacing()));
					position += !segment.HasPositiveSegment() ? font.bvwz() : segment.GetSegmentWidths()[0];
					segment.GetSegmentWidths()[0] = 0f;
					segment.SetLeftSpacing(0f);
					segment.SetRightSpacing(0f);
					segment.GetSegmentSpacings()[0] = 0f;
					segment.GetSegmentRightBearings()[0] = 0f;
				}
				return;
			}
			if (isRightToLeft)
			{
				IList<TextSegment> reversed = new List<TextSegment>();
				for (int index = runs.Count - 1; index >= 0; index--)
					reversed.Add(runs[index]);
				runs = reversed;
				return;
			}
			for (int index = 0; index < runs.Count; index++)
			{
				TextSegment segment = runs[index];
				segment.SetOrigin(new PointF(segment.GetOrigin().X + (isRightToLeft ? -1 : 1) * segment.GetLeftSpacing(), segment.GetOrigin().Y - segment.GetRightSpacing()));
				segment.SetLeftSpacing(0f);
				segment.SetRightSpacing(0f);
			}
		}
	}

	/// <summary>
	/// Base for run rewriters: holds the source run and builds a new run from it.
	/// </summary>
	private abstract class TextRunBase
	{
		protected quk Run;

		protected TextRunBase(quk run) => Run = run;

		internal abstract quk BuildRun();
	}
}
