/*
 * Turns an XPS object model into a tree of render nodes: one list per page call, holding one page
 * node per visual. The base runner walks the document and calls the Begin/End pairs here. Each
 * Begin appends a node to the node on top of containerStack and usually pushes it, so that
 * children nest inside it. The matching End pops that node into resultElement. A parallel
 * scaleStack holds a cumulative multiplier that the brush converters apply to colour alpha. Path
 * data, clip geometry and tile-brush visuals are built by short-lived nested instances of this
 * class. Glyph runs go through GlyphRunLayout and GlyphRunSegment, and tile brushes either become
 * cached vector groups or rasterized image brushes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Aspose.Page.XPS.XpsModel;

/// <summary>
/// Every Begin callback that returns true, or returns nothing, must leave exactly one node on
/// containerStack and one value on scaleStack for its End callback to pop; the path-geometry pair
/// is the one exception and only touches containerStack, so the stacks stay balanced only if calls
/// arrive in properly nested pairs.
/// </summary>
internal sealed class XpsCanvasRenderer : SequenceRunner
{
	/// <summary>
	/// Set only by the nested-renderer constructor; when true, no segment ever sets
	/// hasDeferredFill, so RenderWithFallback never builds its second geometry.
	/// </summary>
	private bool isStrokeOnly;

	/// <summary>
	/// When false, a segment whose eecq() is false is not drawn: the current figure is ended and a
	/// new one starts at the segment's end point, leaving a gap.
	/// </summary>
	private bool keepFigures;

	/// <summary>
	/// Latches true on the first segment with eecq() false while keepFigures is true and
	/// isStrokeOnly is false; RenderWithFallback reads it after the walk to decide on a second
	/// pass.
	/// </summary>
	private bool hasDeferredFill;

	private XpsDocument sourceDocument;

	/// <summary>
	/// Outer list gets one entry per BeginPage; each inner list gets one uyd per accepted visual.
	/// Stays null until ResetState runs.
	/// </summary>
	private List<List<uyd>> pages;

	/// <summary>
	/// The top node is the parent that AppendToContainer writes into. When the stack is empty,
	/// appended nodes are dropped.
	/// </summary>
	private Stack<IRenderNode> containerStack;

	/// <summary>
	/// Each group, path and glyph run pushes the product of the current top and its own bloh()
	/// value. ConvertSolidBrush and the gradient converters multiply alpha by the top value.
	/// </summary>
	private Stack<float> scaleStack;

	/// <summary>
	/// Created only in ResetState, so it stays null in nested renderers, and CreateLink and
	/// AddNamedAnnotations then do nothing.
	/// </summary>
	private Stack<bfw> sourceStack;

	private PointF currentPoint;

	private PointF figureStartPoint;

	/// <summary>
	/// Holds the node popped by the most recent End callback; BuildElement and RenderWithFallback
	/// return it after dispatching.
	/// </summary>
	private wwx resultElement;

	/// <summary>
	/// Keys are the placeholder solid brushes made by ConvertTileBrush, compared by reference;
	/// values are the vector groups that BeginStrokedPath draws in place of the brush.
	/// </summary>
	private Dictionary<IBrush, GroupNode> tileBrushCache;

	private FontCache fontCache;

	/// <summary>
	/// One-based visual numbers compared with visualCounter; null or empty means every visual is
	/// kept.
	/// </summary>
	private List<int> selectedPages;

	/// <summary>
	/// Counts visuals across the whole run and is never reset per page. It drives both the page
	/// selection and the annotationsById lookup.
	/// </summary>
	private int visualCounter;

	private int elementCounter;

	private Dictionary<wwx, string> elementNames;

	/// <summary>
	/// Per page, maps a destination name to the pageIndex first passed to CollectLinkTargets for
	/// it; CreateLink reads its value as the link target.
	/// </summary>
	private Dictionary<uzi, Dictionary<string, int>> firstGlyphIndexByName;

	/// <summary>
	/// Per page, maps a destination name to the itemIndex first passed to CollectLinkTargets for
	/// it.
	/// </summary>
	private Dictionary<uzi, Dictionary<string, int>> lastGlyphIndexByName;

	/// <summary>
	/// Filled by ProcessItem with the global one-based item number as key and the one-based item
	/// index within the page as value; Dictionary.Add throws if a key repeats.
	/// </summary>
	private Dictionary<int, int> pageMap;

	/// <summary>
	/// Entries whose fsml() is a uqs, grouped by its fdld() value; AddPageAnnotations reads the
	/// list under the current visualCounter.
	/// </summary>
	private Dictionary<int, List<nxv>> annotationsById;

	/// <summary>
	/// Rebuilt for every page by IndexPageLinks; AddNamedAnnotations looks names up here.
	/// </summary>
	private Dictionary<string, List<nxv>> linksByDestination;

	/// <summary>
	/// Accumulates every element seen for each dns kind across pages without duplicates; kind 3 is
	/// what IsKnownTarget checks against.
	/// </summary>
	private Dictionary<dns, IList<upd>> elementsByKind;

	/// <summary>
	/// Its bzrc(element) rectangle supplies the link area in CreateLink and the annotation location
	/// in AddNamedAnnotations.
	/// </summary>
	private hye coordinateMapper;

	/// <summary>
	/// Top-level constructor: the stacks and pages are left unset here and are created by
	/// ResetState, which also starts rendering.
	/// </summary>
	internal XpsCanvasRenderer(rpw options, vq document) : base(options)
	{
		tileBrushCache = new Dictionary<IBrush, GroupNode>();
		fontCache = new FontCache();
		elementNames = new Dictionary<wwx, string>();
		firstGlyphIndexByName = new Dictionary<uzi, Dictionary<string, int>>();
		lastGlyphIndexByName = new Dictionary<uzi, Dictionary<string, int>>();
		pageMap = new Dictionary<int, int>();
		annotationsById = new Dictionary<int, List<nxv>>();
		linksByDestination = new Dictionary<string, List<nxv>>();
		elementsByKind = new Dictionary<dns, IList<upd>>();
		coordinateMapper = new hye();
		// Only an XpsDocument is accepted; any other vq type is rejected before any field depends
		// on it.
		if (!(document is XpsDocument))
		{
			throw new ArgumentException(LiteralResolver.cvvz(-1746093728));
		}
		sourceDocument = (XpsDocument)document;
		// A non-null page selection from the document is copied into selectedPages, so later
		// changes to the source list do not affect this run.
		if (sourceDocument.__n9d7ab5118259f6a6d75a0fbc() != null)
		{
			selectedPages = new List<int>(sourceDocument.__n9d7ab5118259f6a6d75a0fbc());
		}
	}

	/// <summary>
	/// Nested-renderer constructor used for path geometry, clips and tile visuals. Passing null
	/// options to the base and never creating sourceStack turns off links and annotations.
	/// </summary>
	internal XpsCanvasRenderer(float initialScale, XpsDocument document, bool strokeOnly = false, bool keepFigureSegments = true) : base(null)
	{
		tileBrushCache = new Dictionary<IBrush, GroupNode>();
		fontCache = new FontCache();
		elementNames = new Dictionary<wwx, string>();
		firstGlyphIndexByName = new Dictionary<uzi, Dictionary<string, int>>();
		lastGlyphIndexByName = new Dictionary<uzi, Dictionary<string, int>>();
		pageMap = new Dictionary<int, int>();
		annotationsById = new Dictionary<int, List<nxv>>();
		linksByDestination = new Dictionary<string, List<nxv>>();
		elementsByKind = new Dictionary<dns, IList<upd>>();
		coordinateMapper = new hye();
		isStrokeOnly = strokeOnly;
		keepFigures = keepFigureSegments;
		sourceDocument = document;
		containerStack = new Stack<IRenderNode>();
		scaleStack = new Stack<float>();
		// The initial multiplier is pushed up front because nested runs start at a path or
		// element, not a visual, and their first Peek must find a value.
		scaleStack.Push(initialScale);
	}

	/// <summary>
	/// Returns null until ResetState has run on this instance.
	/// </summary>
	internal List<List<uyd>> GetPageLists()
	{
		return pages;
	}

	/// <summary>
	/// Dispatches the element back into this renderer; the result is whatever the element's
	/// outermost End callback popped into resultElement.
	/// </summary>
	internal wwx BuildElement(upd element)
	{
		element.__ncf24ecca4773f29ca954d60f(this);
		return resultElement;
	}

	/// <summary>
	/// Returns a pair: the geometry as built by this instance, and a second geometry for stroking.
	/// When the first walk set hasDeferredFill, the second comes from a fresh renderer with
	/// keepFigures false, which splits figures at every segment whose eecq() is false. Otherwise
	/// both slots hold the same object.
	/// </summary>
	internal FilledPath[] RenderWithFallback(rxh geometry)
	{
		geometry.__ncf24ecca4773f29ca954d60f(this);
		FilledPath fallback = (FilledPath)resultElement;
		if (!isStrokeOnly && hasDeferredFill)
		{
			// The nested renderer starts with its own clean flags, so its hasDeferredFill stays
			// false and this recursion goes only one level deep.
			fallback = new XpsCanvasRenderer(scaleStack.Peek(), sourceDocument, false, false).RenderWithFallback(geometry)[0];
		}
		return new FilledPath[2] { (FilledPath)resultElement, fallback };
	}

	/// <summary>
	/// Silently ignores the element when no container is open, which is the normal case for the
	/// root path in a nested geometry walk.
	/// </summary>
	private void AppendToContainer(wwx element)
	{
		if (containerStack.Count > 0)
		{
			containerStack.Peek().__nd479f12c67c4c463498c8fb8(element);
		}
	}

	/// <summary>
	/// Creates fresh per-run collections and then renders the whole document inside this call.
	/// scaleStack starts empty because BeginVisual pushes 1 before anything peeks at it.
	/// </summary>
	internal override void ResetState()
	{
		pages = new List<List<uyd>>();
		containerStack = new Stack<IRenderNode>();
		scaleStack = new Stack<float>();
		sourceStack = new Stack<bfw>();
		firstGlyphIndexByName.Clear();
		lastGlyphIndexByName.Clear();
		pageMap.Clear();
		sourceStack.Clear();
		elementsByKind.Clear();
		annotationsById.Clear();
		// All page, visual and element callbacks fire while this call runs, so every field above
		// must be initialised before this line.
		RenderAllPages();
	}

	internal override void FinishDocument()
	{
	}

	/// <summary>
	/// Starts a new inner page list and rebuilds the per-page link index, so links from an earlier
	/// page never match names on this one.
	/// </summary>
	internal override void BeginPage()
	{
		pages.Add(new List<uyd>());
		elementCounter = 0;
		elementNames.Clear();
		linksByDestination.Clear();
		IndexPageLinks();
	}

	/// <summary>
	/// Groups the current page's rcp link entries by destination key. The key is the linked
	/// element's fdea name when ekxz() is set, otherwise the name resolved from ekyb(). Entries
	/// whose key resolves to null are skipped, and several links may share a key.
	/// </summary>
	private void IndexPageLinks()
	{
		Dictionary<uzi, IList<nxv>> linksByPage = ResolveContext().cgcz();
		KeyValuePair<int, uzi> currentPage = ResolveContext().cgdd();
		IList<nxv> links = null;
		if (!linksByPage.TryGetValue(currentPage.Value, out links))
		{
			return;
		}
		foreach (nxv link in links)
		{
			rcp target = link.fsml() as rcp;
			if (target != null)
			{
				string key = ((target.ekxz() != null) ? target.ekxz().fdea : ResolveContext().cgds(target.ekyb()));
				if (key == null)
				{
					continue;
				}
				List<nxv> entries = null;
				if (!linksByDestination.TryGetValue(key, out entries))
				{
					linksByDestination.Add(key, entries = new List<nxv>());
				}
				entries.Add(link);
			}
		}
	}

	internal override void EndPage()
	{
	}

	/// <summary>
	/// Walks every entry counted by auio.ensq() and every item of the current entry, giving
	/// ProcessItem a zero-based item number that keeps growing across entries. For example, two
	/// entries of three items each get the numbers 0 to 5.
	/// </summary>
	protected void RenderAllPages()
	{
		int pageNumber = 1;
		ResolveContext().cgch();
		for (int i = 0; i < auio.ensq(); i++)
		{
			auio.ensa(i + 1);
			IndexClipEntries();
			// The item count is read from the context on every pass, so it reflects whichever
			// entry cgdd() reports after the calls above.
			for (int j = 0; j < ResolveContext().cgdd().Value.ffbh().Count; j++)
			{
				auio.ensb(j + 1);
				ProcessItem(j, pageNumber - 1);
				pageNumber++;
				ResolveContext().cgci();
				// A true cgcg() stops the inner loop here and the outer loop just below, so no
				// further items are processed.
				if (ResolveContext().cgcg())
				{
					break;
				}
			}
			if (ResolveContext().cgcg())
			{
				break;
			}
		}
		ResolveContext().cgcj();
		// The collect, wait for finalizers, collect sequence also reclaims objects that only
		// become unreachable once their finalizers have run.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();
	}

	/// <summary>
	/// Collects the current page's entries whose fsml() is a uqs into annotationsById, keyed by
	/// fdld(). The Contains check keeps an entry from being added twice when the same page is
	/// indexed again.
	/// </summary>
	internal void IndexClipEntries()
	{
		Dictionary<uzi, IList<nxv>> entriesByPage = ResolveContext().cgcz();
		KeyValuePair<int, uzi> currentPage = ResolveContext().cgdd();
		IList<nxv> entries = null;
		if (!entriesByPage.TryGetValue(currentPage.Value, out entries))
		{
			return;
		}
		foreach (nxv item in entries)
		{
			if (item.fsml() is uqs)
			{
				int key = ((uqs)item.fsml()).fdld();
				List<nxv> annotations = null;
				if (!annotationsById.TryGetValue(key, out annotations))
				{
					annotationsById.Add(key, annotations = new List<nxv>());
				}
				if (!annotations.Contains(item))
				{
					annotations.Add(item);
				}
			}
		}
	}

	/// <summary>
	/// Records link targets for this item and maps its one-based global number to its one-based
	/// index within the page. With pageIndex 4 and itemIndex 1, pageMap gains 5 → 2.
	/// </summary>
	internal void ProcessItem(int itemIndex, int pageIndex)
	{
		ResolveContext().cgdp((dns)2);
		ResolveContext().cgdp((dns)3);
		CollectLinkTargets(pageIndex, itemIndex);
		pageMap.Add(pageIndex + 1, itemIndex + 1);
	}

	/// <summary>
	/// Counts the visual first, even if it is then rejected, so selectedPages numbers stay aligned
	/// with document order. A rejected visual pushes nothing, and EndVisual pops without checking,
	/// so the runner must not call EndVisual for a visual that returned false.
	/// </summary>
	internal override bool BeginVisual(qqw visual)
	{
		visualCounter++;
		elementCounter++;
		if (selectedPages != null && selectedPages.Count > 0 && !selectedPages.Contains(visualCounter))
		{
			return false;
		}
		GroupNode root = new GroupNode();
		// The root group scales everything on the page by 0.75, matching the page size computed
		// below.
		root.__na835f9db16b91939239269e6(new jrv(0.75f, 0f, 0f, 0.75f, 0f, 0f));
		containerStack.Push(root);
		scaleStack.Push(1f);
		// Both page dimensions are scaled by 0.75: an 816 by 1056 visual becomes 612 by 792.
		uyd page = new uyd(visual.eisy() * 0.75f, visual.eisw() * 0.75f);
		page.__nd479f12c67c4c463498c8fb8(root);
		pages[pages.Count - 1].Add(page);
		// Annotations are appended after the root is pushed, so they land inside the root group
		// next to the visual's content.
		AddPageAnnotations();
		AddNamedAnnotations(page, visual.fdea);
		return true;
	}

	/// <summary>
	/// Pops the root group and the multiplier of 1 pushed by BeginVisual.
	/// </summary>
	internal override void EndVisual(qqw visual)
	{
		containerStack.Pop();
		scaleStack.Pop();
	}

	/// <summary>
	/// The group's clip comes from a nested geometry walk. Its transform is kept unless ecrm()
	/// reports true. The node is appended to the current parent before being pushed, so later
	/// children nest inside it.
	/// </summary>
	internal override void BeginGroup(jyc group)
	{
		// Example: a multiplier of 0.5 above a group whose bloh() is 0.4 leaves 0.2 for everything
		// inside the group.
		scaleStack.Push(scaleStack.Peek() * group.bloh());
		GroupNode node = new GroupNode();
		node.__n4a592aeb60688f3c39ddd1af(BuildGeometry(group.blof(), true, true)[0]);
		if (group.blod() != null && !group.blod().ecrm())
		{
			node.__na835f9db16b91939239269e6(group.blod().ecry().cklx());
		}
		if (!string.IsNullOrEmpty(group.fdea))
		{
			node.fols(group.fdea);
		}
		// Only groups with a non-null fsml() push onto sourceStack; EndGroup pops under the same
		// test so the stack stays balanced. CreateLink uses the top entry for children that have
		// no link of their own.
		if (sourceStack != null && group.fsml() != null)
		{
			sourceStack.Push(group.fsml());
		}
		AppendToContainer(node);
		containerStack.Push(node);
	}

	/// <summary>
	/// Leaves the popped group in resultElement, so BuildElement on a group returns it.
	/// </summary>
	internal override void EndGroup(jyc group)
	{
		resultElement = containerStack.Pop();
		scaleStack.Pop();
		if (sourceStack != null && group.fsml() != null)
		{
			sourceStack.Pop();
		}
		AddNamedAnnotations(resultElement, group.fdea);
	}

	/// <summary>
	/// Builds fill geometry, clip, fill brush, pen and an optional mask raster for one path.
	/// Returns false, pushing nothing, when the path has no data; EndStrokedPath applies the same
	/// test.
	/// </summary>
	internal override bool BeginStrokedPath(ira path)
	{
		if (path.cdky() == null)
		{
			return false;
		}
		scaleStack.Push(scaleStack.Peek() * path.bloh());
		jrv transform = null;
		if (path.blod() != null && !path.blod().ecrm())
		{
			transform = path.blod().ecry().cklx();
		}
		// Slot 0 is the fill geometry and slot 1 the stroke geometry; they are the same object
		// unless the walk needed the split-figure fallback.
		FilledPath[] geometries = BuildGeometry(path.cdky(), false, true);
		// A geometry transform that cklb() does not report as identity is folded into the render
		// transform, using a new jrv when there is no render transform. The geometry's own
		// transform is then cleared, so it is applied only once.
		if (geometries[0].__nf9c8fce92d8403ce8d44623f() != null && !geometries[0].__nf9c8fce92d8403ce8d44623f().cklb())
		{
			jrv combined = ((transform != null) ? transform : new jrv());
			transform = combined;
			combined.cklk(geometries[0].__nf9c8fce92d8403ce8d44623f(), MatrixOrder.Append);
		}
		geometries[0].__na835f9db16b91939239269e6(null);
		geometries[0].__n4a592aeb60688f3c39ddd1af(BuildGeometry(path.blof(), true, true)[0]);
		// The stroke geometry gets the clip too, through fcqj(), but only when it is a separate
		// object; otherwise it already has the clip.
		if (geometries[1] != null && geometries[0].__nf2cb62c5a0b8375e08aa372a() != null)
		{
			geometries[1].__n4a592aeb60688f3c39ddd1af(geometries[0].__nf2cb62c5a0b8375e08aa372a().fcqj());
		}
		// The bounds are taken at the origin before any brush is set; AdjustBrush can use them to
		// fit gradients to the path.
		ftm bounds = new ftm(geometries[0], PointF.Empty);
		if (!string.IsNullOrEmpty(path.fdea))
		{
			geometries[0].fols(path.fdea);
		}
		// The fill brush is the only brush here that uses the current multiplier for AdjustBrush;
		// the stroke and bloj() brushes use 1.
		geometries[0].__n095eeeb23bc79a422194feef(AdjustBrush(ConvertBrush(path.cdkw()), bounds, scaleStack.Peek()));
		IBrush strokeBrush = ConvertBrush(path.cdla());
		FilledPath strokePath = geometries[1];
		if (strokeBrush != null)
		{
			// XPS cap, join and dash enums are converted by member name into System.Drawing enums,
			// so each XPS name used must exist in the target enum.
			che pen = new che(sov.esnv);
			pen.arjw((LineCap)Enum.Parse(typeof(LineCap), path.cdli().ToString()));
			pen.arjy((LineCap)Enum.Parse(typeof(LineCap), path.cdlk().ToString()));
			// DashCap has no member named Square, so Enum.Parse would throw; square dash caps keep
			// the pen's default.
			if (path.cdle() != XpsDashCap.Square)
			{
				pen.arki((DashCap)Enum.Parse(typeof(DashCap), path.cdle().ToString()));
			}
			pen.arkg(path.cdlg());
			pen.arka((LineJoin)Enum.Parse(typeof(LineJoin), path.cdlm().ToString()));
			pen.arke(path.cdlo());
			pen.arjs(path.cdlq());
			if (path.cdlc() != null)
			{
				// When the cleaned pattern is empty, the value set through arkg from cdlg() is
				// replaced by 0 and the dash cap becomes Flat.
				float[] dashes = NormalizeDashPattern(path.cdlc());
				if (dashes != null)
				{
					pen.arkm(dashes);
				}
				else
				{
					pen.arkg(0f);
					pen.arki(DashCap.Flat);
				}
			}
			// The pen goes on the stroke geometry, which is the fill geometry itself when no
			// fallback was built.
			strokePath.__n6abb04da58e7f11f11c22a16(pen);
			pen.arkc(AdjustBrush(strokeBrush, bounds, 1f));
		}
		// The bloj() brush is never painted directly; when present, RasterizeFill uses it only as
		// the alpha source for a raster of the path.
		IBrush fillBrush = ConvertBrush(path.bloj());
		fillBrush = AdjustBrush(fillBrush, bounds, 1f);
		GroupNode cachedTile = null;
		// A fill brush found in tileBrushCache is a placeholder, so its cached vector group is
		// drawn instead, clipped to this path and wrapped in the path's transform.
		if (geometries[0].__nf7573d913a057d02e248f924() != null && tileBrushCache.TryGetValue(geometries[0].__nf7573d913a057d02e248f924(), out cachedTile))
		{
			GroupNode wrapper = new GroupNode();
			// This sets the clip on the cached group object itself, so each path that reuses the
			// same placeholder brush updates that shared group.
			cachedTile.__n4a592aeb60688f3c39ddd1af(geometries[0]);
			wrapper.__na835f9db16b91939239269e6(transform);
			wrapper.__nd479f12c67c4c463498c8fb8(cachedTile);
			if (fillBrush != null)
			{
				wrapper.__nd479f12c67c4c463498c8fb8(RasterizeFill(geometries[0], fillBrush));
			}
			else
			{
				wrapper.__nd479f12c67c4c463498c8fb8(geometries[0]);
			}
			// Clears the placeholder from the path so it is not painted as a plain solid fill on
			// top of the tile content.
			geometries[0].__n095eeeb23bc79a422194feef(null);
			AppendToContainer(wrapper);
		}
		else
		{
			// Without a cached tile, the combined transform sits directly on the path, or on the
			// path being rasterized.
			geometries[0].__na835f9db16b91939239269e6(transform);
			wwx element = null;
			if (fillBrush != null)
			{
				element = RasterizeFill(geometries[0], fillBrush);
			}
			else
			{
				element = geometries[0];
			}
			AppendToContainer(element);
		}
		// A separate stroke geometry is appended as its own sibling after the fill, so the stroke
		// draws above it.
		if ((object)strokePath != geometries[0])
		{
			AppendToContainer(strokePath);
		}
		// The fill geometry is pushed even when a wrapper or raster was appended instead, so
		// EndStrokedPath always pops a FilledPath.
		containerStack.Push(geometries[0]);
		return true;
	}

	/// <summary>
	/// Mirrors the no-data test in BeginStrokedPath, so nothing is popped for a path that pushed
	/// nothing. It then attaches the link and named annotations to the popped geometry.
	/// </summary>
	internal override void EndStrokedPath(ira path)
	{
		if (path.cdky() != null)
		{
			resultElement = containerStack.Pop();
			scaleStack.Pop();
			((FilledPath)resultElement).__n0d8a173be9355d06b700e94d(CreateLink(resultElement, path.fsml()));
			AddNamedAnnotations(resultElement, path.fdea);
		}
	}

	/// <summary>
	/// Turns one glyph run into text nodes. With dwlj() set it lays the glyphs out into segments,
	/// horizontally or vertically; otherwise it emits one measured text run. Every branch pushes
	/// exactly one node, a group or an empty placeholder, for EndGlyphs to pop.
	/// </summary>
	internal override void BeginGlyphs(jye glyphs)
	{
		scaleStack.Push(scaleStack.Peek() * glyphs.bloh());
		FilledPath clip = BuildGeometry(glyphs.blof(), true, true)[0];
		ftm bounds = null;
		// An odd cqfs() value is treated as right-to-left: 1 and 3 are right-to-left, 0 and 2 are
		// not.
		bool isRightToLeft = glyphs.cqfs() % 2 == 1;
		string text = glyphs.cqgi();
		// A text starting with the resolved two-character prefix loses it; when the text is
		// exactly that prefix, it becomes empty.
		if (text.StartsWith(LiteralResolver.cvvz(-1746093759)))
		{
			text = ((text.Length == 2) ? string.Empty : text.Substring(2));
		}
		text = Logger.blmy(text);
		FontStyle fontStyle = FontStyle.Regular;
		// Style simulations map onto FontStyle flags; any other value keeps Regular.
		switch (glyphs.cqgo())
		{
		case XpsStyleSimulations.ItalicSimulation:
			fontStyle = FontStyle.Italic;
			break;
		case XpsStyleSimulations.BoldSimulation:
			fontStyle = FontStyle.Bold;
			break;
		case XpsStyleSimulations.BoldItalicSimulation:
			fontStyle = FontStyle.Bold | FontStyle.Italic;
			break;
		}
		// The vertical flag combined with right-to-left is rejected before any node is created or
		// pushed.
		if (glyphs.cqgg() && isRightToLeft)
		{
			throw new ArgumentException(LiteralResolver.cvvz(-1746093738));
		}
		cgn font = new cgn(glyphs.cqfy(), fontStyle, glyphs.cqfw().dljv());
		// The layout branches below return early, so the plain measured-text path at the end runs
		// only when dwlj() is false.
		if (sourceDocument.dwlj())
		{
			GlyphRunLayout layout = new GlyphRunLayout(fontCache, text, glyphs.cqgk(), new PointF(glyphs.cqgc(), glyphs.cqge()), font, glyphs.cqgg(), isRightToLeft, sourceDocument.dwlb());
			layout.LayoutGlyphs();
			IList<GlyphRunSegment> segments = layout.GetRuns();
			// An empty group is pushed if layout gives no segments, so EndGlyphs has its own entry
			// to pop.
			if (segments.Count == 0)
			{
				containerStack.Push(new GroupNode());
				return;
			}
			// Horizontal layout: each segment becomes its own text run inside one group. The group
			// is pushed here and popped by EndGlyphs.
			if (!glyphs.cqgg())
			{
				GroupNode group = new GroupNode();
				AppendToContainer(group);
				containerStack.Push(group);
				for (int i = 0; i < segments.Count; i++)
				{
					GlyphRunSegment segment = segments[i];
					// Segment height is the sum of the font's aral() and aram() values, and its
					// width comes from the segment's measured extent.
					SizeF size = new SizeF(segment.GetWidth(), segment.GetFontInfo().aral() + segment.GetFontInfo().aram());
					bounds = new ftm(FilledPath.fcqd(new RectangleF(glyphs.cqgc(), glyphs.cqge() - segment.GetFontInfo().aral(), size.Width, size.Height)), new PointF(glyphs.cqgc(), glyphs.cqge() - segment.GetFontInfo().aral()));
					acw run = new acw(segment.GetFontInfo(), sov.esir, sov.esir, segment.GetPosition(), (segment.GetText() != null) ? segment.GetText() : string.Empty, size, 0f);
					int sideways;
					// The sideways flag is set only when dwlb() equals (rap)1 and the segment's
					// last added glyph or text was flagged right-to-left.
					if (sourceDocument.dwlb() == (rap)1 && segment.IsTrailingBoundary())
					{
						sideways = 1;
					}
					else
					{
						sideways = 0;
					}
					run.afju(sideways);
					run.afji(null);
					run.afjw(segment.BuildRunSpec());
					// Right-to-left runs are rebuilt by JustifiedTextRun, which reverses the glyph
					// order and moves the start point left by the run's total width.
					if (isRightToLeft)
					{
						run = new JustifiedTextRun(run).BuildJustifiedRun();
					}
					// Each run receives the clip through fcqj() rather than sharing the one clip
					// object.
					if (clip != null)
					{
						run.afjp(clip.fcqj());
					}
					run.afjf(AdjustBrush(ConvertBrush(glyphs.cqfu()), bounds, 1f));
					run.afjo((glyphs.blod() == null) ? new jrv() : glyphs.blod().ecry().cklx());
					// An identity transform is dropped rather than stored on the run.
					if (run.__nf9c8fce92d8403ce8d44623f().cklb())
					{
						run.afjo(null);
					}
					if (!string.IsNullOrEmpty(glyphs.fdea))
					{
						run.fols(glyphs.fdea);
					}
					AppendToContainer(run);
				}
				group.__n0d8a173be9355d06b700e94d(CreateLink(group, glyphs.fsml()));
				AddNamedAnnotations(group, glyphs.fdea);
				return;
			}
			// Vertical layout: the group carries the render transform plus the glyph origin, so
			// the clip and the runs inside it use coordinates relative to that origin.
			GroupNode verticalGroup = new GroupNode();
			AppendToContainer(verticalGroup);
			containerStack.Push(verticalGroup);
			verticalGroup.__na835f9db16b91939239269e6((glyphs.blod() == null) ? new jrv() : glyphs.blod().ecry().cklx());
			verticalGroup.__nf9c8fce92d8403ce8d44623f().cklj(glyphs.cqgc(), glyphs.cqge());
			if (clip != null)
			{
				// The clip is moved by the negated origin so it lines up with the group-local
				// coordinates set just above.
				clip.fcqi(new jrv(1f, 0f, 0f, 1f, 0f - glyphs.cqgc(), 0f - glyphs.cqge()));
			}
			verticalGroup.__n4a592aeb60688f3c39ddd1af(clip);
			for (int k = 0; k < segments.Count; k++)
			{
				GlyphRunSegment segment = segments[k];
				SizeF size = new SizeF(segment.GetWidth(), segment.GetFontInfo().aral() + segment.GetFontInfo().aram());
				bounds = new ftm(FilledPath.fcqd(new RectangleF(glyphs.cqgc(), glyphs.cqge() - glyphs.cqfy(), size.Width, size.Height)), new PointF(glyphs.cqgc(), glyphs.cqge() - glyphs.cqfy()));
				acw run = new acw(segment.GetFontInfo(), sov.esir, sov.esir, PointF.Empty, (segment.GetText() != null) ? segment.GetText() : string.Empty, size, 0f);
				run.afji(null);
				// The (0, -1, 1, 0) matrix is a quarter turn, combined with a move to the segment
				// position that ApplyWritingMode computed.
				run.afjo(new jrv(0f, -1f, 1f, 0f, segment.GetPosition().X, segment.GetPosition().Y));
				run.afjw(segment.BuildRunSpec());
				run.afjf(AdjustBrush(ConvertBrush(glyphs.cqfu()), bounds, 1f));
				if (!string.IsNullOrEmpty(glyphs.fdea))
				{
					run.fols(glyphs.fdea);
				}
				AppendToContainer(run);
			}
			verticalGroup.__n0d8a173be9355d06b700e94d(CreateLink(verticalGroup, glyphs.fsml()));
			AddNamedAnnotations(verticalGroup, glyphs.fdea);
			return;
		}
		// Fallback without layout: one run holds the whole text, measured with the font's arax().
		SizeF textSize = font.arax(text);
		bounds = new ftm(FilledPath.fcqd(new RectangleF(glyphs.cqgc(), glyphs.cqge() - glyphs.cqfy(), textSize.Width, textSize.Height)), new PointF(glyphs.cqgc(), glyphs.cqge() - glyphs.cqfy()));
		// The run sits at y equal to the font size and the transform below moves it up by the same
		// amount. With origin (100, 200) and size 12, the run at (0, 12) plus the translation
		// (100, 188) lands at (100, 200).
		acw textRun = new acw(font, sov.esir, sov.esir, new PointF(0f, glyphs.cqfy()), (text != null) ? text : string.Empty, textSize, 0f);
		textRun.afji(null);
		// Index entries are copied in order from 0 to the largest key. A gap gets a null mapping
		// with advance -1 and zero offsets, so keys {0, 2} produce three entries.
		if (glyphs.cqgk() != null && glyphs.cqgk().Count > 0)
		{
			aqz.arb builder = new aqz.arb();
			for (int i = 0; i <= glyphs.cqgk().Keys[glyphs.cqgk().Keys.Count - 1]; i++)
			{
				if (!glyphs.cqgk().ContainsKey(i))
				{
					builder.ajfk((aqz.ara)null, -1f, 0f, 0f);
					continue;
				}
				aqz.ara mapping = null;
				if (glyphs.cqgk()[i].cwev() != null)
				{
					mapping = new aqz.ara();
					mapping.ajet(glyphs.cqgk()[i].cwev().ambf());
					mapping.ajev(glyphs.cqgk()[i].cwev().ambg());
					mapping.ajex(glyphs.cqgk()[i].cwev().ambh());
				}
				builder.ajfk(mapping, glyphs.cqgk()[i].cwew(), glyphs.cqgk()[i].cwex(), glyphs.cqgk()[i].cwey());
			}
			textRun.afjw(builder.ajfl());
		}
		// The clip moves by (-x, -y + size), the inverse of the run's translation; in the example
		// above that is (-100, -188).
		if (clip != null)
		{
			clip.fcqi(new jrv(1f, 0f, 0f, 1f, 0f - glyphs.cqgc(), 0f - glyphs.cqge() + glyphs.cqfy()));
		}
		textRun.afjp(clip);
		textRun.afjf(AdjustBrush(ConvertBrush(glyphs.cqfu()), bounds, 1f));
		textRun.afjo((glyphs.blod() == null) ? new jrv() : glyphs.blod().ecry().cklx());
		// The origin translation is prepended, so it applies before the render transform.
		textRun.__nf9c8fce92d8403ce8d44623f().cklj(glyphs.cqgc(), glyphs.cqge() - glyphs.cqfy(), MatrixOrder.Prepend);
		if (textRun.__nf9c8fce92d8403ce8d44623f().cklb())
		{
			textRun.afjo(null);
		}
		textRun.afjr(CreateLink(textRun, glyphs.fsml()));
		AddNamedAnnotations(textRun, glyphs.fdea);
		if (!string.IsNullOrEmpty(glyphs.fdea))
		{
			textRun.fols(glyphs.fdea);
		}
		AppendToContainer(textRun);
		// The text run was already appended, so this empty group exists only to give EndGlyphs
		// something to pop.
		containerStack.Push(new GroupNode());
	}

	/// <summary>
	/// resultElement ends up as whatever group BeginGlyphs pushed, including the empty placeholder.
	/// </summary>
	internal override void EndGlyphs(jye glyphs)
	{
		resultElement = containerStack.Pop();
		scaleStack.Pop();
	}

	/// <summary>
	/// Moves the pen to the figure start and makes the new figure both a child of the current
	/// container and the new top of the stack. Callers that replace a figure pop the old one first.
	/// </summary>
	private foz StartFigure(PointF start)
	{
		foz figure = new foz();
		currentPoint = start;
		AppendToContainer(figure);
		containerStack.Push(figure);
		return figure;
	}

	/// <summary>
	/// Empty or missing geometry yields two null slots, which callers pass on as "no clip" or check
	/// before use. Otherwise a nested renderer at the current multiplier builds the fill and
	/// fallback pair.
	/// </summary>
	private FilledPath[] BuildGeometry(rxh geometry, bool asClip, bool keepSegments)
	{
		if (geometry == null || geometry.eons() == 0)
		{
			return new FilledPath[2];
		}
		return new XpsCanvasRenderer(scaleStack.Peek(), sourceDocument, false, true).RenderWithFallback(geometry);
	}

	/// <summary>
	/// eoun() equal to 0 selects Alternate, the even-odd rule; any other value selects Winding.
	/// </summary>
	internal override void BeginPathGeometry(rxh geometry)
	{
		FilledPath path = new FilledPath();
		path.fcqa(((int)geometry.eoun() == 0) ? FillMode.Alternate : FillMode.Winding);
		if (geometry.__nbd088520144c52fea2bb08f2() != null && !geometry.__nbd088520144c52fea2bb08f2().ecrm())
		{
			path.__na835f9db16b91939239269e6(geometry.__nbd088520144c52fea2bb08f2().ecry().cklx());
		}
		// The path is pushed without being appended; in a nested walk the stack is empty here, so
		// the path becomes the root that EndPathGeometry returns.
		containerStack.Push(path);
	}

	internal override void EndPathGeometry(rxh geometry)
	{
		resultElement = containerStack.Pop();
	}

	/// <summary>
	/// Opens a figure at the subpath start and remembers that start for a closing segment. A
	/// subpath with no segments gets a one-point hhp so the figure is not empty.
	/// </summary>
	internal override bool BeginSubpath(FrameNode figureNode)
	{
		foz figure = StartFigure(figureNode.GetPosition());
		figure.bnls(figureNode.GetHidden());
		figureStartPoint = currentPoint;
		if (figureNode.eons() == 0)
		{
			figure.__nd479f12c67c4c463498c8fb8(new hhp(new PointF[1] { currentPoint }, sov.esnu));
		}
		return true;
	}

	/// <summary>
	/// Only in the split-figure pass (keepFigures false), when the last segment's eecq() is false
	/// and GetHidden() is true, a line back to the start is added to the current figure. Reading
	/// the last item assumes the subpath has at least one segment, which is checked only after
	/// keepFigures.
	/// </summary>
	internal override void EndSubpath(FrameNode figureNode)
	{
		if (!keepFigures && !figureNode.GetItems()[figureNode.GetItems().Count - 1].eecq() && figureNode.GetHidden())
		{
			AppendToContainer(new hhp(currentPoint, figureStartPoint));
		}
		containerStack.Pop();
	}

	/// <summary>
	/// Each segment type follows the same three steps: record that a fallback pass will be needed,
	/// drop the segment in the fallback pass by starting a new figure at its end point, or draw it
	/// normally.
	/// </summary>
	internal override void ArcTo(ShapeElement arc)
	{
		if (!isStrokeOnly && keepFigures && !hasDeferredFill && !arc.eecq())
		{
			hasDeferredFill = true;
		}
		// The figure being popped has already been appended to its container, so it keeps the
		// segments drawn so far; the dropped segment becomes a gap before the new figure.
		if (!keepFigures && !arc.eecq())
		{
			containerStack.Pop();
			StartFigure(arc.etbz());
			return;
		}
		// The arc is converted to cubic curves from the current point; the sweep flag is true only
		// for Clockwise.
		AddArc(currentPoint, arc.etbz(), arc.etcb(), arc.etcd(), arc.etcf(), arc.etch() == XpsSweepDirection.Clockwise, (foz)containerStack.Peek());
		currentPoint = arc.etbz();
	}

	/// <summary>
	/// An empty point list returns before touching hasDeferredFill, so it neither triggers nor
	/// takes part in the fallback.
	/// </summary>
	internal override void PolyLineTo(LineElement line)
	{
		if (line.figg().Count == 0)
		{
			return;
		}
		if (!isStrokeOnly && keepFigures && !hasDeferredFill && !line.eecq())
		{
			hasDeferredFill = true;
		}
		if (!keepFigures && !line.eecq())
		{
			containerStack.Pop();
			StartFigure(line.figg()[line.figg().Count - 1]);
			return;
		}
		hhp segment = null;
		// All points go into one hhp polyline. Points A, B and C give one segment from the current
		// point to A, with B and C appended, and the pen ends at C.
		for (int i = 0; i < line.figg().Count; i++)
		{
			PointF point = line.figg()[i];
			if (segment == null)
			{
				segment = new hhp(currentPoint, point);
				AppendToContainer(segment);
			}
			else
			{
				segment.bwew().Add(point);
			}
			currentPoint = point;
		}
	}

	/// <summary>
	/// Points are read in groups of three, two control points and an end point, so the count must
	/// be a multiple of three. Six points give two curves, each starting where the previous one
	/// ended.
	/// </summary>
	internal override void PolyBezierTo(TextElement bezier)
	{
		if (bezier.figg().Count == 0)
		{
			return;
		}
		if (!isStrokeOnly && keepFigures && !hasDeferredFill && !bezier.eecq())
		{
			hasDeferredFill = true;
		}
		if (!keepFigures && !bezier.eecq())
		{
			containerStack.Pop();
			StartFigure(bezier.figg()[bezier.figg().Count - 1]);
			return;
		}
		for (int i = 0; i < bezier.figg().Count; i += 3)
		{
			PointF end = bezier.figg()[i + 2];
			vat curve = new vat(currentPoint, bezier.figg()[i], bezier.figg()[i + 1], end);
			AppendToContainer(curve);
			currentPoint = end;
		}
	}

	/// <summary>
	/// Points are read in pairs, one control point and an end point, so the count must be even;
	/// each pair becomes a three-point vat.
	/// </summary>
	internal override void PolyQuadTo(ImageElement quad)
	{
		if (quad.figg().Count == 0)
		{
			return;
		}
		if (!isStrokeOnly && keepFigures && !hasDeferredFill && !quad.eecq())
		{
			hasDeferredFill = true;
		}
		if (!keepFigures && !quad.eecq())
		{
			containerStack.Pop();
			StartFigure(quad.figg()[quad.figg().Count - 1]);
			return;
		}
		for (int i = 0; i < quad.figg().Count; i += 2)
		{
			PointF end = quad.figg()[i + 1];
			vat curve = new vat(currentPoint, quad.figg()[i], end);
			AppendToContainer(curve);
			currentPoint = end;
		}
	}

	/// <summary>
	/// Keeps only dash and gap pairs where both values are non-zero, and returns null when none
	/// remain. [2, 0, 3, 1] becomes [3, 1]. The input must have an even length.
	/// </summary>
	private static float[] NormalizeDashPattern(float[] pattern)
	{
		List<float> result = new List<float>();
		for (int i = 0; i < pattern.Length; i += 2)
		{
			if (!pattern[i].Equals(0f) && !pattern[i + 1].Equals(0f))
			{
				result.Add(pattern[i]);
				result.Add(pattern[i + 1]);
			}
		}
		if (result.Count == 0)
		{
			return null;
		}
		return result.ToArray();
	}

	/// <summary>
	/// Builds a 32-bit ARGB bitmap taking blue, green and red from content and alpha from mask.
	/// Both bitmaps must be the same size as content.
	/// </summary>
	private static Bitmap CombineAlpha(Bitmap content, Bitmap mask)
	{
		Rectangle rect = new Rectangle(0, 0, content.Width, content.Height);
		BitmapData maskData = mask.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		BitmapData contentData = content.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		// All three buffers share one width and the 32bpp format, so one row offset computed from
		// the result stride fits all of them.
		byte[] maskBytes = new byte[maskData.Stride * content.Height];
		byte[] contentBytes = new byte[contentData.Stride * content.Height];
		Marshal.Copy(maskData.Scan0, maskBytes, 0, maskBytes.Length);
		Marshal.Copy(contentData.Scan0, contentBytes, 0, contentBytes.Length);
		Bitmap bitmap = new Bitmap(content.Width, content.Height, PixelFormat.Format32bppArgb);
		BitmapData resultData = bitmap.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
		byte[] resultBytes = new byte[resultData.Stride * content.Height];
		for (int y = 0; y < content.Height; y++)
		{
			int rowOffset = y * resultData.Stride;
			for (int x = 0; x < content.Width; x++)
			{
				// In Format32bppArgb memory the bytes run blue, green, red, alpha, so bytes 0 to 2
				// are colour and byte 3 is alpha.
				resultBytes[rowOffset + 4 * x] = contentBytes[rowOffset + 4 * x];
				resultBytes[rowOffset + 4 * x + 1] = contentBytes[rowOffset + 4 * x + 1];
				resultBytes[rowOffset + 4 * x + 2] = contentBytes[rowOffset + 4 * x + 2];
				resultBytes[rowOffset + 4 * x + 3] = maskBytes[rowOffset + 4 * x + 3];
			}
		}
		// The sources are unlocked before the result bytes are copied in, and the result bitmap is
		// unlocked last.
		mask.UnlockBits(maskData);
		content.UnlockBits(contentData);
		Marshal.Copy(resultBytes, 0, resultData.Scan0, resultBytes.Length);
		bitmap.UnlockBits(resultData);
		return bitmap;
	}

	/// <summary>
	/// Rasterizes a path at 200 dpi twice: once with its own painting and once filled with the
	/// given brush. The path's colour and the brush's alpha are then merged into a PNG image node
	/// placed at the path bounds.
	/// </summary>
	private aju RasterizeFill(FilledPath path, IBrush brush)
	{
		kuo outlineCollector = new kuo();
		path.__ncf24ecca4773f29ca954d60f(outlineCollector);
		RectangleF bounds = outlineCollector.cvin().GetBounds();
		// A path bounded by 96 by 48 units gives a 200 by 100 pixel bitmap.
		int width = (int)Math.Ceiling(bounds.Width * 2.0833333f);
		int height = (int)Math.Ceiling(bounds.Height * 2.0833333f);
		using (Bitmap content = new Bitmap(width, height, PixelFormat.Format32bppArgb))
		{
			content.SetResolution(200f, 200f);
			using (Bitmap mask = new Bitmap(width, height, PixelFormat.Format32bppArgb))
			{
				mask.SetResolution(200f, 200f);
				djr renderer = new djr(null);
				using (Graphics graphics = Graphics.FromImage(content))
				{
					// The content pass uses a 0.75 scale and moves the bounds corner to the bitmap
					// origin before djr draws the path.
					graphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, (0f - bounds.X) * 0.75f, (0f - bounds.Y) * 0.75f);
					renderer.awul(path, graphics);
				}
				using (Graphics graphics2 = Graphics.FromImage(mask))
				{
					// The mask pass scales by 2.0833333 and moves the bounds corner to the origin,
					// then fills the collected outline with the brush produced by fjv.bmkv.
					graphics2.ScaleTransform(2.0833333f, 2.0833333f);
					graphics2.TranslateTransform(0f - bounds.X, 0f - bounds.Y);
					graphics2.FillPath(fjv.bmkv(brush, true), outlineCollector.cvin());
				}
				using (Bitmap combined = CombineAlpha(content, mask))
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						combined.Save(memoryStream, ImageFormat.Png);
						// The image node keeps the bounds in path units while its PNG data holds
						// the pixel raster.
						return new aju(bounds.Location, bounds.Size, memoryStream.ToArray());
					}
				}
			}
		}
	}

	/// <summary>
	/// Gradients are either fitted to bounds, when bounds are given and the document's matching
	/// flag (dwlf() for linear, dwlh() for radial) is set, or have the opacity applied; the fitted
	/// case ignores opacity. Other brushes and null are returned unchanged.
	/// </summary>
	private IBrush AdjustBrush(IBrush brush, ftm bounds, float opacity)
	{
		if (brush is ryi)
		{
			ryi linear = brush as ryi;
			if (bounds != null && sourceDocument.dwlf())
			{
				return linear.eoyz(bounds);
			}
			return linear.eoyy(opacity);
		}
		if (brush is kiu)
		{
			kiu radial = brush as kiu;
			if (bounds != null && sourceDocument.dwlh())
			{
				return radial.cssx(bounds);
			}
			return radial.cssw(opacity);
		}
		return brush;
	}

	/// <summary>
	/// A null brush gives null. Any type other than the four gradient, image and tile types is
	/// treated as solid and cast to hrd.
	/// </summary>
	private IBrush ConvertBrush(lrd brush)
	{
		if (brush == null)
		{
			return null;
		}
		if (brush is fuk)
		{
			return ConvertLinearGradient(brush);
		}
		if (brush is fer)
		{
			return ConvertRadialGradient(brush);
		}
		if (brush is iax)
		{
			return ConvertImageBrush(brush);
		}
		if (brush is qtj)
		{
			return ConvertTileBrush(brush);
		}
		return ConvertSolidBrush(brush);
	}

	/// <summary>
	/// Colour channels are kept; alpha is scaled and truncated. With alpha 255, a multiplier of 0.5
	/// and czoo() 0.8, the result alpha is 102.
	/// </summary>
	private IBrush ConvertSolidBrush(lrd brush)
	{
		Color color = ((hrd)brush).byij().__nbed75a758fba493997daed3d();
		return new gxp(new sov((int)(color.A * scaleStack.Peek() * brush.czoo()), color.R, color.G, color.B));
	}

	/// <summary>
	/// Builds a linear gradient from start and end points with its spread mode, opacity,
	/// colour-space flag, stops and transform.
	/// </summary>
	private IBrush ConvertLinearGradient(lrd brush)
	{
		fuk source = (fuk)brush;
		ryi gradient = new ryi(source.bopk(), source.bopm(), sov.esmt, sov.esit);
		// The spread method is converted by member name, so XPS and target names must match. The
		// WrapMode is then derived from the parsed value, with Tile for anything unlisted.
		gradient.eoyv((Aspose.Foundation.Drawing.GradientSpreadMethod)Enum.Parse(typeof(Aspose.Foundation.Drawing.GradientSpreadMethod), source.amlh().ToString()));
		gradient.bsnx(WrapMode.Tile);
		switch (gradient.eoyu())
		{
		case Aspose.Foundation.Drawing.GradientSpreadMethod.Pad:
			gradient.bsnx(WrapMode.Clamp);
			break;
		case Aspose.Foundation.Drawing.GradientSpreadMethod.Repeat:
			gradient.bsnx(WrapMode.Tile);
			break;
		case Aspose.Foundation.Drawing.GradientSpreadMethod.Reflect:
			gradient.bsnx(WrapMode.TileFlipX);
			break;
		}
		gradient.cbjh(scaleStack.Peek() * source.czoo());
		// The interpolation flag is true only for ScRgbLinearInterpolation.
		gradient.eoyx(source.amlf() == XpsColorInterpolationMode.ScRgbLinearInterpolation);
		if (source.amld() != null)
		{
			gradient.blwr(ConvertGradientStops(source.amld(), source.czoo(), false));
		}
		if (source.__nbd088520144c52fea2bb08f2() != null && !source.__nbd088520144c52fea2bb08f2().ecrm())
		{
			gradient.bsnv(source.__nbd088520144c52fea2bb08f2().ecry().cklx());
		}
		return gradient;
	}

	/// <summary>
	/// Builds a radial gradient the same way as the linear one, except that its stops are reversed.
	/// </summary>
	private IBrush ConvertRadialGradient(lrd brush)
	{
		fer source = (fer)brush;
		Aspose.Foundation.Drawing.GradientSpreadMethod spreadMethod = (Aspose.Foundation.Drawing.GradientSpreadMethod)Enum.Parse(typeof(Aspose.Foundation.Drawing.GradientSpreadMethod), source.amlh().ToString());
		WrapMode wrapMode = WrapMode.Tile;
		switch (source.amlh())
		{
		case XpsSpreadMethod.Pad:
			wrapMode = WrapMode.Clamp;
			break;
		case XpsSpreadMethod.Repeat:
			wrapMode = WrapMode.Tile;
			break;
		case XpsSpreadMethod.Reflect:
			wrapMode = WrapMode.TileFlipX;
			break;
		}
		// The wrap mode is chosen from the XPS value before construction and applied after stops
		// and transform are set.
		kiu gradient = new kiu(source.blpg(), source.blpi(), source.blpk(), source.blpm(), sov.esnq, sov.esir);
		gradient.cssv(spreadMethod);
		gradient.cbjh(scaleStack.Peek() * source.czoo());
		if (source.amld() != null)
		{
			gradient.blwr(ConvertGradientStops(source.amld(), source.czoo(), true));
		}
		if (source.__nbd088520144c52fea2bb08f2() != null && !source.__nbd088520144c52fea2bb08f2().ecrm())
		{
			gradient.bsnv(source.__nbd088520144c52fea2bb08f2().ecry().cklx());
		}
		gradient.bsnx(wrapMode);
		return gradient;
	}

	/// <summary>
	/// Scales each stop's alpha by the current multiplier and the brush opacity, sorts the stops by
	/// offset and fits them to 0..1. When reverse is true it also mirrors them.
	/// </summary>
	private nyb[] ConvertGradientStops(List<ehc> stops, float opacity, bool reverse)
	{
		List<nyb> result = new List<nyb>();
		foreach (ehc stop in stops)
		{
			Color color = stop.bgnm().__nbed75a758fba493997daed3d();
			sov converted = new sov((int)(color.A * scaleStack.Peek() * opacity), color.R, color.G, color.B);
			result.Add(new nyb(converted, stop.bgnn()));
		}
		// List.Sort is not stable, so stops with equal offsets may come out in either order.
		result.Sort(new GradientStopAscendingComparer());
		nyb[] normalized = NormalizeStops(result);
		if (reverse)
		{
			normalized = ReverseStops(normalized);
		}
		return normalized;
	}

	/// <summary>
	/// Mirrors stops around 0.5 and reverses their order: (red, 0) and (blue, 1) become (blue, 0)
	/// and (red, 1).
	/// </summary>
	private nyb[] ReverseStops(nyb[] stops)
	{
		nyb[] reversed = new nyb[stops.Length];
		for (int i = stops.Length - 1; i >= 0; i--)
		{
			reversed[stops.Length - 1 - i] = new nyb(stops[i].dqwj(), 1f - stops[i].dqwl());
		}
		return reversed;
	}

	/// <summary>
	/// Fits sorted stops to the 0..1 range. When both end offsets exist, only in-range stops are
	/// kept. Otherwise missing end stops are added: their colours come from the nearest stops on
	/// each side of 0 and of 1, blended where both exist or copied where only one does. Stops -0.5
	/// red, 0.5 green and 1.5 blue give a red-green mix at 0, green at 0.5 and a green-blue mix at
	/// 1.
	/// </summary>
	private static nyb[] NormalizeStops(List<nyb> stops)
	{
		bool hasStart = false;
		bool hasEnd = false;
		float belowZeroOffset = float.MinValue;
		sov belowZeroColor = null;
		float aboveZeroOffset = float.MaxValue;
		sov aboveZeroColor = null;
		float belowOneOffset = float.MinValue;
		sov belowOneColor = null;
		float aboveOneOffset = float.MaxValue;
		sov aboveOneColor = null;
		List<nyb> inRange = new List<nyb>();
		foreach (nyb stop in stops)
		{
			if (stop.dqwl() == 0f)
			{
				hasStart = true;
			}
			if (stop.dqwl() == 1f)
			{
				hasEnd = true;
			}
			if (stop.dqwl() < 0f && stop.dqwl() > belowZeroOffset)
			{
				belowZeroOffset = stop.dqwl();
				belowZeroColor = stop.dqwj();
			}
			if (stop.dqwl() > 0f)
			{
				if (stop.dqwl() < aboveZeroOffset)
				{
					aboveZeroOffset = stop.dqwl();
					aboveZeroColor = stop.dqwj();
				}
				if (stop.dqwl() < 1f && stop.dqwl() > belowOneOffset)
				{
					belowOneOffset = stop.dqwl();
					belowOneColor = stop.dqwj();
				}
				if (stop.dqwl() > 1f && stop.dqwl() < aboveOneOffset)
				{
					aboveOneOffset = stop.dqwl();
					aboveOneColor = stop.dqwj();
				}
			}
			if (stop.dqwl() >= 0f && stop.dqwl() <= 1f)
			{
				inRange.Add(stop);
			}
		}
		// With exact stops at 0 and 1, anything outside the range is simply dropped.
		if (hasStart && hasEnd)
		{
			return inRange.ToArray();
		}
		List<nyb> result = new List<nyb>();
		// If nothing lies on either side of 0, no start stop is added; an empty input stays empty.
		if (!hasStart)
		{
			if (belowZeroColor == null && aboveZeroColor != null)
			{
				result.Add(new nyb(aboveZeroColor, 0f));
			}
			else if (belowZeroColor != null && aboveZeroColor != null)
			{
				// The factor is how far 0 lies between the two neighbours: (0 - (-0.5)) / (0.5 -
				// (-0.5)) = 0.5 in the example above.
				result.Add(new nyb(InterpolateColor(belowZeroColor, aboveZeroColor, GetInterpolationFactor(0f, belowZeroOffset, aboveZeroOffset)), 0f));
			}
			else if (belowZeroColor != null)
			{
				result.Add(new nyb(belowZeroColor, 0f));
			}
		}
		result.AddRange(inRange);
		result.Sort(new GradientStopSortComparer());
		List<nyb> sorted = new List<nyb>();
		sorted.AddRange(result);
		result.Clear();
		// Negative offsets are filtered again after sorting, so only stops at 0 or above reach the
		// end step.
		foreach (nyb stop in sorted)
		{
			if (!(stop.dqwl() < 0f))
			{
				result.Add(stop);
			}
		}
		// The end stop prefers the nearest stop below 1, blended with the nearest stop above 1
		// when one exists, and falls back to the stop above 1 alone.
		if (!hasEnd)
		{
			if (belowOneColor != null && aboveOneColor == null)
			{
				result.Add(new nyb(belowOneColor, 1f));
			}
			else if (belowOneColor != null)
			{
				result.Add(new nyb(InterpolateColor(belowOneColor, aboveOneColor, GetInterpolationFactor(1f, belowOneOffset, aboveOneOffset)), 1f));
			}
			else if (aboveOneColor != null)
			{
				result.Add(new nyb(aboveOneColor, 1f));
			}
		}
		return result.ToArray();
	}

	/// <summary>
	/// Blends each channel linearly and truncates to int; factor 0 or 1 returns an input unchanged.
	/// Halfway between 0 and 255 gives 127.
	/// </summary>
	private static sov InterpolateColor(sov from, sov to, float factor)
	{
		if (factor == 1f)
		{
			return to;
		}
		if (factor == 0f)
		{
			return from;
		}
		float red = (float)(to.esoc() - from.esoc()) * factor + (float)from.esoc();
		float green = (float)(to.esod() - from.esod()) * factor + (float)from.esod();
		float blue = (float)(to.esoe() - from.esoe()) * factor + (float)from.esoe();
		float alpha = (float)(to.esob() - from.esob()) * factor + (float)from.esob();
		// Only the upper bound is clamped; with factors in 0..1 the blend cannot fall below the
		// smaller input.
		red = Math.Min(red, 255f);
		green = Math.Min(green, 255f);
		blue = Math.Min(blue, 255f);
		alpha = Math.Min(alpha, 255f);
		return sov.esnz((int)alpha, (int)red, (int)green, (int)blue);
	}

	/// <summary>
	/// Returns where value lies between lower and upper, clamped to 0..1: 0.75 between 0.5 and 1.5
	/// gives 0.25.
	/// </summary>
	private static float GetInterpolationFactor(float value, float lower, float upper)
	{
		if (value < lower)
		{
			return 0f;
		}
		if (value > upper)
		{
			return 1f;
		}
		return (value - lower) / (upper - lower);
	}

	/// <summary>
	/// Builds an image brush from the referenced image part. The image is re-encoded when needed,
	/// and the brush is scaled so the image's pixel size fills the viewport rectangle.
	/// </summary>
	private IBrush ConvertImageBrush(lrd brush)
	{
		iax source = (iax)brush;
		WrapMode wrapMode = ToWrapMode(source.fsuj());
		jrv transform = null;
		if (source.__nbd088520144c52fea2bb08f2() != null && !source.__nbd088520144c52fea2bb08f2().ecrm())
		{
			transform = source.__nbd088520144c52fea2bb08f2().ecry().cklx();
		}
		source.fsuf();
		RectangleF viewport = source.fsuh();
		MemoryStream imageStream;
		// A part whose type matches the resolved literal is decoded with the WPF Windows Media
		// Photo decoder into BMP before System.Drawing reads it.
		if (source.cafe().__n1ce9f1e8f0bf37cff3744523() == LiteralResolver.cvvz(-1746092312))
		{
			imageStream = ConvertToBmp(source.cafe().blun());
			imageStream.Position = 0L;
		}
		else
		{
			// The part stream is rewound both before and after copying, so it is left at its start
			// for any later reader.
			source.cafe().blun().Seek(0L, SeekOrigin.Begin);
			byte[] data = new byte[source.cafe().blun().Length];
			source.cafe().blun().Read(data, 0, data.Length);
			imageStream = new MemoryStream(data);
			source.cafe().blun().Seek(0L, SeekOrigin.Begin);
		}
		using (imageStream)
		{
			byte[] encoded = null;
			SizeF imageSize;
			using (Bitmap bitmap = new Bitmap(imageStream))
			{
				imageSize = new SizeF(bitmap.Width, bitmap.Height);
				// Re-encoding is skipped only for JPEG, and for PNG that is already 32bpp ARGB or
				// PARGB; everything else is saved as JPEG at the document's adxu() quality.
				if (!ImageFormat.Jpeg.Equals(bitmap.RawFormat) && (!ImageFormat.Png.Equals(bitmap.RawFormat) || (ImageFormat.Png.Equals(bitmap.RawFormat) && bitmap.PixelFormat != PixelFormat.Format32bppArgb && bitmap.PixelFormat != PixelFormat.Format32bppPArgb)))
				{
					try
					{
						using (MemoryStream jpegStream = new MemoryStream())
						{
							ImageCodecInfo codec = FindCodec(ImageFormat.Jpeg);
							EncoderParameters encoderParameters = new EncoderParameters(1);
							EncoderParameter quality = new EncoderParameter(Encoder.Quality, (long)sourceDocument.adxu());
							encoderParameters.Param[0] = quality;
							bitmap.Save(jpegStream, codec, encoderParameters);
							encoded = jpegStream.ToArray();
						}
					}
					catch (ExternalException)
					{
						// If GDI+ fails to save the JPEG, the same bitmap is saved as PNG instead.
						using (MemoryStream pngStream = new MemoryStream())
						{
							bitmap.Save(pngStream, ImageFormat.Png);
							encoded = pngStream.ToArray();
						}
					}
				}
			}
			// With no re-encoded bytes, the original bytes are used as they are.
			ung imageBrush = new ung((encoded != null) ? encoded : imageStream.ToArray(), wrapMode);
			// A 200 by 100 image in a viewport at (50, 60) sized 400 by 100 gets scale (2, 1) and
			// offset (50, 60).
			jrv placement = new jrv(viewport.Width / imageSize.Width, 0f, 0f, viewport.Height / imageSize.Height, viewport.X, viewport.Y);
			// With a brush transform, the brush keeps that transform object, which is then
			// combined with the placement through cklk.
			if (transform != null)
			{
				imageBrush.bsnv(transform);
				transform.cklk(placement);
			}
			else
			{
				imageBrush.bsnv(placement);
			}
			imageBrush.cbjh(scaleStack.Peek() * source.czoo());
			return imageBrush;
		}
	}

	/// <summary>
	/// Decodes only the first frame and re-encodes it as BMP into a new stream. The returned stream
	/// is left positioned at its end, so callers must reset Position before reading.
	/// </summary>
	internal static MemoryStream ConvertToBmp(Stream source)
	{
		System.Windows.Media.Imaging.BitmapSource frame = new System.Windows.Media.Imaging.WmpBitmapDecoder(source, System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default).Frames[0];
		System.Windows.Media.Imaging.BmpBitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
		encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(frame));
		MemoryStream memoryStream = new MemoryStream();
		encoder.Save(memoryStream);
		return memoryStream;
	}

	/// <summary>
	/// Converts a visual brush. A clamped brush at full opacity stays vector: its rendered visual
	/// is clipped to the viewbox and mapped onto the viewport inside a cached group, and a
	/// placeholder solid brush stands in for it. Every other brush is rasterized into an image
	/// tile.
	/// </summary>
	public IBrush ConvertTileBrush(lrd brush)
	{
		qtj source = (qtj)brush;
		WrapMode wrapMode = ToWrapMode(source.fsuj());
		jrv transform = null;
		if (source.__nbd088520144c52fea2bb08f2() != null && !source.__nbd088520144c52fea2bb08f2().ecrm())
		{
			transform = source.__nbd088520144c52fea2bb08f2().ecry().cklx();
		}
		RectangleF viewbox = source.fsuf();
		RectangleF viewport = source.fsuh();
		float opacity = scaleStack.Peek() * source.czoo();
		// A visual brush with no visual is rejected rather than rendered empty.
		if (source.ejhh() == null)
		{
			throw new ArgumentException(LiteralResolver.cvvz(-1746092289));
		}
		IRenderNode visual = RenderVisual(source.ejhh(), opacity);
		IBrush result;
		// opacity.Equals(1f) is an exact test, so even a tiny opacity below 1 falls through to
		// rasterizing.
		if (wrapMode == WrapMode.Clamp && opacity.Equals(1f))
		{
			GroupNode outer = new GroupNode();
			GroupNode inner = new GroupNode();
			outer.__nd479f12c67c4c463498c8fb8(inner);
			FilledPath clipPath = new FilledPath();
			foz figure = new foz();
			figure.bnlz(viewbox);
			figure.bnls(true);
			clipPath.__nd479f12c67c4c463498c8fb8(figure);
			inner.__n4a592aeb60688f3c39ddd1af(clipPath);
			inner.__nd479f12c67c4c463498c8fb8(visual);
			// The viewbox is mapped onto the viewport: viewbox (0, 0, 10, 10) and viewport (20,
			// 30, 40, 40) give scale 4 and offset (20, 30).
			inner.__na835f9db16b91939239269e6(new jrv(viewport.Width / viewbox.Width, 0f, 0f, viewport.Height / viewbox.Height, viewport.X - viewbox.X * (viewport.Width / viewbox.Width), viewport.Y - viewbox.Y * (viewport.Height / viewbox.Height)));
			// A new brush is created per call, so each tile brush has its own reference key in
			// tileBrushCache.
			result = new gxp(sov.esnq);
			tileBrushCache[result] = outer;
		}
		else
		{
			result = RasterizeTile(visual, viewbox, viewport, wrapMode, transform, opacity);
		}
		return result;
	}

	/// <summary>
	/// Picks the first installed GDI+ codec whose FormatID equals the format's Guid, or returns
	/// null when none matches.
	/// </summary>
	private static ImageCodecInfo FindCodec(ImageFormat format)
	{
		ImageCodecInfo[] decoders = ImageCodecInfo.GetImageDecoders();
		foreach (ImageCodecInfo codec in decoders)
		{
			if (codec.FormatID == format.Guid)
			{
				return codec;
			}
		}
		return null;
	}

	/// <summary>
	/// Renders the visual with a nested renderer at the given multiplier and wraps the result in a
	/// group.
	/// </summary>
	private IRenderNode RenderVisual(upd visual, float opacity)
	{
		GroupNode holder = new GroupNode();
		holder.__nd479f12c67c4c463498c8fb8(new XpsCanvasRenderer(opacity, sourceDocument, false, true).BuildElement(visual));
		return holder;
	}

	/// <summary>
	/// Draws the visual into a viewport-sized 96 dpi bitmap and wraps the PNG in an image brush
	/// with the wrap mode, transform and opacity.
	/// </summary>
	private static ung RasterizeTile(IRenderNode visual, RectangleF viewbox, RectangleF viewport, WrapMode wrapMode, jrv transform, float opacity)
	{
		// Viewport sizes are rounded up: a width of 40.2 gives 41 pixels.
		using (Bitmap bitmap = new Bitmap((int)Math.Ceiling(viewport.Width), (int)Math.Ceiling(viewport.Height), PixelFormat.Format32bppArgb))
		{
			bitmap.SetResolution(96f, 96f);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				using (MemoryStream memoryStream = new MemoryStream())
				{
					// Viewbox (0, 0, 10, 10) and viewport width 40 give scale 40 / 10 × 0.75 = 3.
					float scaleX = viewport.Width / viewbox.Width * 0.75f;
					float scaleY = viewport.Height / viewbox.Height * 0.75f;
					graphics.Transform = new Matrix(scaleX, 0f, 0f, scaleY, (0f - viewbox.X) * scaleX, (0f - viewbox.Y) * scaleY);
					new djr(null).awul(visual, graphics);
					bitmap.Save(memoryStream, ImageFormat.Png);
					ung tile = new ung(memoryStream.ToArray(), wrapMode);
					// The tile is placed at the viewport corner moved by half a unit on each axis.
					jrv offset = new jrv(1f, 0f, 0f, 1f, viewport.X - 0.5f, viewport.Y - 0.5f);
					if (transform != null)
					{
						tile.bsnv(transform);
						tile.bsnu().cklk(offset);
					}
					else
					{
						tile.bsnv(offset);
					}
					tile.cbjh(opacity);
					return tile;
				}
			}
		}
	}

	/// <summary>
	/// Maps tile modes to WrapMode, with Clamp for None and for any value not listed.
	/// </summary>
	private static WrapMode ToWrapMode(XpsTileMode tileMode)
	{
		WrapMode result = WrapMode.Clamp;
		switch (tileMode)
		{
		case XpsTileMode.FlipX:
			result = WrapMode.TileFlipX;
			break;
		case XpsTileMode.FlipY:
			result = WrapMode.TileFlipY;
			break;
		case XpsTileMode.FlipXY:
			result = WrapMode.TileFlipXY;
			break;
		case XpsTileMode.None:
			result = WrapMode.Clamp;
			break;
		case XpsTileMode.Tile:
			result = WrapMode.Tile;
			break;
		}
		return result;
	}

	/// <summary>
	/// Adds every element of each dns kind on the current page to elementsByKind, skipping
	/// duplicates. For kind 3 it also records each element's name, resolved through cgds() or left
	/// raw when that gives null, with this item's pageIndex and itemIndex. The first recording of a
	/// name on a page wins in both maps.
	/// </summary>
	private void CollectLinkTargets(int pageIndex, int itemIndex)
	{
		KeyValuePair<int, oys> current = ResolveContext().cgdf();
		foreach (dns kind in current.Value.eael().epkv().Keys)
		{
			IList<upd> known = null;
			if (!elementsByKind.TryGetValue(kind, out known))
			{
				known = new List<upd>();
				elementsByKind.Add(kind, known);
			}
			// The element list is fetched again from the context on every kind rather than reused
			// from the variable above.
			foreach (upd element in ResolveContext().cgdf().Value.eael().epkv()[kind])
			{
				if (!known.Contains(element))
				{
					known.Add(element);
				}
				if (kind != (dns)3)
				{
					continue;
				}
				string name = ResolveContext().cgds(element.fdea);
				if (name == null)
				{
					name = element.fdea;
				}
				uzi page = ResolveContext().cgdd().Value;
				Dictionary<string, int> indices = null;
				if (!firstGlyphIndexByName.TryGetValue(page, out indices))
				{
					firstGlyphIndexByName.Add(page, indices = new Dictionary<string, int>());
				}
				// ContainsKey keeps the first pageIndex seen for a name on this page; later items
				// with the same name do not overwrite it.
				if (!indices.ContainsKey(name))
				{
					indices.Add(name, pageIndex);
				}
				if (!lastGlyphIndexByName.TryGetValue(page, out indices))
				{
					lastGlyphIndexByName.Add(page, indices = new Dictionary<string, int>());
				}
				if (!indices.ContainsKey(name))
				{
					indices.Add(name, itemIndex);
				}
			}
		}
	}

	/// <summary>
	/// An element target counts as known only if it was collected under kind 3; a name target
	/// counts as known when cgds() resolves it.
	/// </summary>
	private bool IsKnownTarget(rcp target)
	{
		if (target.ekxz() != null)
		{
			if (!elementsByKind.ContainsKey((dns)3))
			{
				return false;
			}
			return elementsByKind[(dns)3].Contains(target.ekxz());
		}
		return ResolveContext().cgds(target.ekyb()) != null;
	}

	/// <summary>
	/// Builds a link for an element, using the nearest enclosing group's link when the element has
	/// none. blw links use anfn(), uqs links use fdld() minus one, and rcp links use the index
	/// stored in firstGlyphIndexByName; anything else gives null.
	/// </summary>
	private vij CreateLink(wwx element, bfw link)
	{
		// Nested renderers have no sourceStack, so geometry built for clips, paths and tiles never
		// carries links.
		if (sourceStack == null)
		{
			return null;
		}
		bfw source = ((link == null && sourceStack.Count > 0) ? sourceStack.Peek() : link);
		if (source == null)
		{
			return null;
		}
		if (source is blw)
		{
			return new vij(coordinateMapper.bzrc(element), ((blw)source).anfn());
		}
		if (source is uqs)
		{
			return new vij(coordinateMapper.bzrc(element), ((uqs)source).fdld() - 1);
		}
		if (source is rcp)
		{
			rcp target = source as rcp;
			if (IsKnownTarget(target))
			{
				Dictionary<string, int> indices = null;
				// A known target on a page with no recorded names gets no link. A missing name in
				// an existing page map would make the indexer below throw.
				if (!firstGlyphIndexByName.TryGetValue(ResolveContext().cgdd().Value, out indices))
				{
					return null;
				}
				return new vij(coordinateMapper.bzrc(element), indices[(target.ekxz() != null) ? target.ekxz().fdea : ResolveContext().cgds(target.ekyb())]);
			}
		}
		return null;
	}

	/// <summary>
	/// Adds one annotation node at the page origin for each entry stored under the current visual
	/// number.
	/// </summary>
	private void AddPageAnnotations()
	{
		List<nxv> annotations = null;
		if (!annotationsById.TryGetValue(visualCounter, out annotations))
		{
			return;
		}
		foreach (nxv annotation in annotations)
		{
			AppendToContainer(new tdn(PointF.Empty, annotation.dqwe(), annotation.dqwf()));
		}
	}

	/// <summary>
	/// Adds an annotation node at the element's mapped location for each link on this page whose
	/// destination matches the element's name, resolving the name through cgds() first.
	/// </summary>
	private void AddNamedAnnotations(wwx element, string name)
	{
		if (sourceStack == null || string.IsNullOrEmpty(name))
		{
			return;
		}
		List<nxv> links = null;
		if (!linksByDestination.TryGetValue(ResolveContext().cgds(name) ?? name, out links))
		{
			return;
		}
		foreach (nxv link in links)
		{
			AppendToContainer(new tdn(coordinateMapper.bzrc(element).Location, link.dqwe(), link.dqwf()));
		}
	}

	/// <summary>
	/// Nothing is reported as skipped, so the runner visits every element.
	/// </summary>
	internal override bool IsSkippedElement(tvs element)
	{
		return false;
	}

	/// <summary>
	/// Unsupported elements are ignored without any output.
	/// </summary>
	internal override void OnUnsupportedElement(tvs element)
	{
	}

	/// <summary>
	/// Appends an elliptical arc to the figure as cubic curves. Coincident endpoints (count -1)
	/// give a zero-length line; a radius too small or zero (count 0) gives a straight line to the
	/// end.
	/// </summary>
	private static void AddArc(PointF start, PointF end, SizeF radius, float rotation, bool isLargeArc, bool isClockwise, foz figure)
	{
		int segmentCount;
		List<PointF> points = ArcToBeziers(start.X, start.Y, radius.Width, radius.Height, rotation, isLargeArc, isClockwise, end.X, end.Y, out segmentCount);
		if (segmentCount == -1)
		{
			figure.__nd479f12c67c4c463498c8fb8(new hhp(start, start));
			return;
		}
		if (segmentCount == 0)
		{
			figure.__nd479f12c67c4c463498c8fb8(new hhp(start, end));
			return;
		}
		// Each curve starts at the previous curve's end point, or at start for the first, taking
		// three points per curve.
		for (int i = 0; i < points.Count; i += 3)
		{
			vat curve = new vat((i == 0) ? start : points[i - 1], points[i], points[i + 1], points[i + 2]);
			figure.__nd479f12c67c4c463498c8fb8(curve);
		}
	}

	/// <summary>
	/// Converts an endpoint-form arc into cubic Bézier points, three per segment, with the last
	/// point set exactly to the end. The arc is solved on a unit circle and mapped back through a
	/// scale, rotate and translate matrix.
	/// </summary>
	private static List<PointF> ArcToBeziers(float startX, float startY, float radiusX, float radiusY, float rotation, bool isLargeArc, bool isClockwise, float endX, float endY, out int segmentCount)
	{
		bool radiiScaled = false;
		segmentCount = -1;
		// Half the chord, so that later on the endpoints sit at minus and plus this vector around
		// the chord midpoint.
		float dx = (endX - startX) / 2f;
		float dy = (endY - startY) / 2f;
		float distance = dx * dx + dy * dy;
		// Endpoints closer than about 1e-6 apart are treated as the same point.
		if (distance < 1E-12f)
		{
			return null;
		}
		// ClampRadius compares each squared radius with the squared half-chord times 1e-12. A
		// radius failing that test, or one clamped to 0, makes the caller draw a straight line.
		if (!ClampRadius(distance, 1E-12f, ref radiusX) || !ClampRadius(distance, 1E-12f, ref radiusY))
		{
			segmentCount = 0;
			return null;
		}
		if (radiusX == 0f || radiusY == 0f)
		{
			segmentCount = 0;
			return null;
		}
		// The angle is negated and converted from degrees to radians with the factor π/180.
		rotation = (0f - rotation) * 0.017453292f;
		float cos = (float)Math.Cos(rotation);
		float sin = (float)Math.Sin(rotation);
		// Rotates the half-chord into the ellipse's axes, then divides by the radii so the ellipse
		// becomes a unit circle.
		float temp = dx * cos - dy * sin;
		dy = dx * sin + dy * cos;
		dx = temp;
		dx /= radiusX;
		dy /= radiusY;
		distance = dx * dx + dy * dy;
		float centerY;
		float centerX;
		// A squared half-chord above 1 means the radii cannot reach both endpoints. They are
		// scaled up so the endpoints become opposite points of the ellipse with the centre at the
		// midpoint. Points (0, 0) and (10, 0) with radius 1 give half-chord 5, so the radius
		// becomes 5.
		if (distance > 1f)
		{
			temp = (float)Math.Sqrt(distance);
			radiusX *= temp;
			radiusY *= temp;
			centerX = (centerY = 0f);
			radiiScaled = true;
			dx /= temp;
			dy /= temp;
		}
		else
		{
			temp = (float)Math.Sqrt((1f - distance) / distance);
			// The large-arc and sweep flags pick which of the two possible centres is used, on one
			// side of the chord or the other.
			if (isLargeArc != isClockwise)
			{
				centerX = (0f - temp) * dy;
				centerY = temp * dx;
			}
			else
			{
				centerX = temp * dy;
				centerY = (0f - temp) * dx;
			}
		}
		// Start and end are expressed relative to the centre on the unit circle.
		PointF from = new PointF(0f - dx - centerX, 0f - dy - centerY);
		PointF to = new PointF(dx - centerX, dy - centerY);
		// Maps unit-circle points back to user space: scale by the radii, rotate by the arc angle
		// and move to the chord midpoint.
		jrv mapping = new jrv(cos * radiusX, (0f - sin) * radiusX, sin * radiusY, cos * radiusY, (endX + startX) / 2f, (endY + startY) / 2f);
		// When the radii were not scaled, the centre offset is also moved through the matrix's
		// linear part, shifting the mapping from the midpoint to the real centre.
		if (!radiiScaled)
		{
			mapping.cklj(mapping.cklz() * centerX + mapping.ckmb() * centerY, mapping.ckma() * centerX + mapping.ckmc() * centerY, MatrixOrder.Append);
		}
		// Splits the sweep into equal steps and returns the cosine and sine of one step.
		ComputeArcSegments(from, to, isLargeArc, isClockwise, out var stepCos, out var stepSin, out segmentCount);
		float factor = ComputeBezierFactor(stepCos, 1f);
		// The handle factor is negated for counter-clockwise sweeps, so the handles point along
		// the direction of travel.
		if (!isClockwise)
		{
			factor = 0f - factor;
		}
		// On a unit circle the tangent at (x, y) is (-y, x); the handle is that tangent scaled by
		// the factor.
		float handleX = (0f - factor) * from.Y;
		float handleY = factor * from.X;
		List<PointF> points = new List<PointF>();
		// The loop runs segmentCount - 1 times, rotating by one step each time; the final segment
		// is written after it so it ends on the exact end point.
		for (int i = 1; i < segmentCount; i++)
		{
			PointF next = new PointF(from.X * stepCos - from.Y * stepSin, from.X * stepSin + from.Y * stepCos);
			float nextHandleX = (0f - factor) * next.Y;
			float nextHandleY = factor * next.X;
			points.Add(mapping.cklg(new PointF(from.X + handleX, from.Y + handleY)));
			points.Add(mapping.cklg(new PointF(next.X - nextHandleX, next.Y - nextHandleY)));
			points.Add(mapping.cklg(next));
			from = next;
			handleX = nextHandleX;
			handleY = nextHandleY;
		}
		float endHandleX = (0f - factor) * to.Y;
		float endHandleY = factor * to.X;
		points.Add(mapping.cklg(new PointF(from.X + handleX, from.Y + handleY)));
		points.Add(mapping.cklg(new PointF(to.X - endHandleX, to.Y - endHandleY)));
		// The last point is the caller's end point itself rather than a mapped value, so rounding
		// cannot move the arc's end.
		points.Add(new PointF(endX, endY));
		return points;
	}

	/// <summary>
	/// Returns whether radius² exceeds distance × tolerance; a radius that passes the test but is
	/// negative is set to 0. With distance 25 and tolerance 1e-12, a radius of 1e-6 fails the test.
	/// </summary>
	private static bool ClampRadius(float distance, float tolerance, ref float radius)
	{
		bool isLargeEnough = radius * radius > distance * tolerance;
		if (isLargeEnough && radius < 0f)
		{
			radius = 0f;
		}
		return isLargeEnough;
	}

	/// <summary>
	/// Chooses how many curves an arc needs and the step rotation for each. The choice uses the
	/// sign of the dot product of the unit start and end vectors and the large-arc flag: 1 or 4
	/// curves when the dot product is zero or more, 2 or 3 when it is negative.
	/// </summary>
	private static void ComputeArcSegments(PointF from, PointF to, bool isLargeArc, bool isClockwise, out float stepCos, out float stepSin, out int segmentCount)
	{
		// On the unit circle the dot product is the cosine and the cross product the sine of the
		// angle from start to end.
		stepCos = from.X * to.X + from.Y * to.Y;
		stepSin = from.X * to.Y - from.Y * to.X;
		// A single small-arc segment returns at once: the dot product already is the cosine of the
		// whole sweep, which is what the Bézier factor needs.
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
		{
			segmentCount = ((!isLargeArc) ? 2 : 3);
		}
		float angle = (float)Math.Atan2(stepSin, stepCos);
		// Clockwise sweeps are made positive within (0, 2π] and counter-clockwise sweeps negative,
		// so large arcs go the long way round.
		if (isClockwise)
		{
			if (angle < 0f)
			{
				angle += 6.2831855f;
			}
		}
		else if (angle > 0f)
		{
			angle -= 6.2831855f;
		}
		// The sweep is divided evenly: a 270° large arc in 4 segments steps 67.5° each.
		angle /= (float)segmentCount;
		stepCos = (float)Math.Cos(angle);
		stepSin = (float)Math.Sin(angle);
	}

	/// <summary>
	/// Returns the Bézier handle length for an arc of the given cosine on a circle of the given
	/// radius, using (4/3)(r - cos(θ/2)) / sin(θ/2). A 90° arc on a unit circle gives about 0.5523.
	/// Near-zero sweeps and negative half-cosines return 0.
	/// </summary>
	private static float ComputeBezierFactor(float cosine, float radius)
	{
		float radiusSquared = radius * radius;
		float result = 0f;
		// With radius 1, (1 + cosθ) / 2 is cos²(θ/2); the next line's difference is then
		// sin²(θ/2).
		float halfCos = (radiusSquared + cosine) / 2f;
		if (halfCos < 0f)
		{
			return result;
		}
		float halfSin = radiusSquared - halfCos;
		if (halfSin <= 0f)
		{
			return result;
		}
		halfSin = (float)Math.Sqrt(halfSin);
		halfCos = (float)Math.Sqrt(halfCos);
		result = 4f * (radius - halfCos) / 3f;
		// A numerator below a millionth of the half-sine is treated as zero, which avoids dividing
		// by a tiny sine.
		result = ((result <= halfSin * 1E-06f) ? 0f : (4f * (radius - halfCos) / halfSin / 3f));
		return result;
	}

	/// <summary>
	/// Orders gradient stops by ascending offset for the first sort in ConvertGradientStops.
	/// </summary>
	private sealed class GradientStopAscendingComparer : IComparer<nyb>
	{
		public int Compare(nyb x, nyb y)
		{
			return x.dqwl().CompareTo(y.dqwl());
		}
	}

	/// <summary>
	/// Splits one glyph run into segments that share direction and offsets. It walks the glyph
	/// index table and the text together, emitting glyph entries and their characters, then
	/// positions each segment for horizontal, right-to-left or vertical output.
	/// </summary>
	private sealed class GlyphRunLayout
	{
		internal FontCache fontCacheRef;

		internal IList<GlyphRunSegment> runs;

		internal string text;

		/// <summary>
		/// Glyph index entries keyed by glyph position; may be null, in which case only the final
		/// per-character loop runs.
		/// </summary>
		internal SortedList<int, kzm> styleRuns;

		internal PointF origin;

		internal cgn fontStyle;

		internal bool isVertical;

		internal bool isRightToLeft;

		internal rap writingMode;

		/// <summary>
		/// Stores its inputs only; LayoutGlyphs must be called before GetRuns returns anything.
		/// </summary>
		internal GlyphRunLayout(FontCache cache, string runText, SortedList<int, kzm> glyphStyles, PointF runOrigin, cgn font, bool vertical, bool rightToLeft, rap mode)
		{
			fontCacheRef = cache;
			runs = new List<GlyphRunSegment>();
			text = runText;
			styleRuns = glyphStyles;
			origin = runOrigin;
			fontStyle = font;
			isVertical = vertical;
			isRightToLeft = rightToLeft;
			writingMode = mode;
		}

		internal IList<GlyphRunSegment> GetRuns()
		{
			return runs;
		}

		/// <summary>
		/// Walks glyph positions 0 to the largest key, pairing them with characters through cluster
		/// mappings. Characters left after the table are emitted one by one. The result is then
		/// positioned.
		/// </summary>
		internal void LayoutGlyphs()
		{
			// With an embedded font, missing index entries and missing glyph ids are filled from
			// the font rather than raising an error.
			bool hasEmbeddedFont = fontStyle.arac().elvk();
			int charIndex = 0;
			int glyphIndex = 0;
			int pendingGlyphs = 0;
			int pendingChars = 0;
			bool rightToLeft = isRightToLeft;
			// charIndex moves only when characters are emitted, so it lags the glyph index inside
			// multi-glyph clusters.
			for (glyphIndex = 0; styleRuns != null && styleRuns.Count > 0 && glyphIndex <= styleRuns.Keys[styleRuns.Keys.Count - 1]; glyphIndex++)
			{
				// A gap in the table without an embedded font emits the next character with its
				// plain font width. A gap in the middle of a multi-glyph cluster raises an error.
				if (!styleRuns.ContainsKey(glyphIndex) && !hasEmbeddedFont)
				{
					if (pendingGlyphs > 0)
					{
						// Raises an ArgumentException built from the text and the index table.
						ThrowInvalidIndices();
					}
					rightToLeft = !string.IsNullOrEmpty(text) && vsp.fiow(text[charIndex]);
					if (text.Length > 0)
					{
						char c = text[charIndex];
						AddSpacedText(c.ToString(), -1f, fontStyle.arav(text[charIndex]), rightToLeft);
					}
					charIndex++;
					continue;
				}
				pendingChars = 0;
				// A glyph starts a new cluster only when no glyphs of a previous cluster are still
				// pending; only cluster starts emit characters.
				bool startsCluster = text.Length > 0 && pendingGlyphs == 0;
				if (startsCluster)
				{
					rightToLeft = vsp.fiow(text[charIndex]);
				}
				// Within a multi-glyph cluster, every following glyph must carry its own mapping
				// unless an embedded font is present.
				if (pendingGlyphs > 0 && !hasEmbeddedFont && styleRuns[glyphIndex].cwev() == null)
				{
					ThrowInvalidIndices();
				}
				if (pendingGlyphs > 0)
				{
					pendingGlyphs--;
				}
				float advance = -1f;
				// Advances and offsets are given in hundredths of the font size: an advance of 50
				// at size 12 becomes 6. An advance of -1 means none was given.
				if (styleRuns.ContainsKey(glyphIndex) && !styleRuns[glyphIndex].cwew().Equals(-1f))
				{
					advance = styleRuns[glyphIndex].cwew() * fontStyle.araj() / 100f;
				}
				float uOffset = (styleRuns.ContainsKey(glyphIndex) ? (styleRuns[glyphIndex].cwex() * fontStyle.araj() / 100f) : 0f);
				float vOffset = (styleRuns.ContainsKey(glyphIndex) ? (styleRuns[glyphIndex].cwey() * fontStyle.araj() / 100f) : 0f);
				// Without a mapping, the cluster is one character to one glyph.
				int clusterChars = ((styleRuns.ContainsKey(glyphIndex) && styleRuns[glyphIndex].cwev() != null) ? styleRuns[glyphIndex].cwev().ambf() : 1);
				int clusterGlyphs = ((styleRuns.ContainsKey(glyphIndex) && styleRuns[glyphIndex].cwev() != null) ? styleRuns[glyphIndex].cwev().ambg() : 1);
				// A glyph id of -1 means none was given; with an embedded font it is looked up
				// from the current character.
				int glyphId = ((!styleRuns.ContainsKey(glyphIndex) || styleRuns[glyphIndex].cwev() == null) ? (-1) : styleRuns[glyphIndex].cwev().ambh());
				if (glyphId == -1 && hasEmbeddedFont && text.Length > 0)
				{
					glyphId = fontStyle.arac().eltn().evqg(text[charIndex]).bxwu();
				}
				float glyphAdvance = -1f;
				// An outline is loaded only when an embedded font exists or the entry has a
				// mapping; the font's own advance for that glyph is returned at the same time.
				FilledPath outline = ((!hasEmbeddedFont && styleRuns[glyphIndex].cwev() == null) ? null : GetGlyphOutline(glyphId, out glyphAdvance));
				if (outline == null && !hasEmbeddedFont && styleRuns[glyphIndex].cwev() != null)
				{
					ThrowInvalidIndices();
				}
				// With no outline, a cluster start uses the character's plain font width as its
				// fallback advance.
				if (outline == null && startsCluster)
				{
					glyphAdvance = fontStyle.arav(text[charIndex]);
				}
				// With an outline and no given advance, the font's glyph advance is used as the
				// advance and the fallback is -1. A given advance wins and also sets the fallback
				// to -1.
				AddGlyph(clusterChars, clusterGlyphs, glyphId, (outline != null && advance.Equals(-1f)) ? glyphAdvance : advance, (!advance.Equals(-1f)) ? (-1f) : glyphAdvance, uOffset, vOffset, outline, rightToLeft);
				// A 2:1 cluster leaves pendingChars at 1, so the loop below emits two characters
				// for one glyph. A 1:2 cluster leaves one pending glyph that emits no text.
				pendingChars += clusterChars - 1;
				pendingGlyphs += clusterGlyphs - 1;
				// Characters are emitted only at a cluster start: one more than pendingChars.
				while (startsCluster && pendingChars >= 0)
				{
					char c = text[charIndex];
					AddText(c.ToString(), rightToLeft);
					pendingChars--;
					charIndex++;
				}
			}
			// Characters beyond the index table are emitted one each: as spaced text with no font,
			// or as looked-up glyphs with an embedded font.
			while (charIndex < text.Length)
			{
				char c = text[charIndex];
				rightToLeft = vsp.fiow(c);
				float width = fontStyle.arav(c);
				if (!hasEmbeddedFont)
				{
					AddSpacedText(c.ToString(), -1f, width, rightToLeft);
				}
				else
				{
					int glyphId = fontStyle.arac().eltn().evqg(text[charIndex]).bxwu();
					float unusedAdvance;
					AddGlyph(1, 1, glyphId, width, -1f, 0f, 0f, GetGlyphOutline(glyphId, out unusedAdvance), rightToLeft);
					AddText(c.ToString(), rightToLeft);
				}
				charIndex++;
			}
			// Positioning must follow the whole walk, because GetWidth measures each segment only
			// once.
			PositionRuns();
			ApplyWritingMode();
		}

		/// <summary>
		/// Every inconsistency between the index table and the text ends here.
		/// </summary>
		private void ThrowInvalidIndices()
		{
			throw new ArgumentException(string.Concat(LiteralResolver.cvvz(-1746093627), text, LiteralResolver.cvvz(-1746093688), (styleRuns != null) ? styleRuns.ToString() : null, LiteralResolver.cvvz(-1746145839)));
		}

		/// <summary>
		/// Loads the embedded font once per arac() key and creates its empty glyph-outline cache at
		/// the same moment, so GetGlyphOutline can index the cache directly.
		/// </summary>
		private kge GetFont()
		{
			kge font = null;
			if (fontCacheRef.GetFontByKey().TryGetValue(fontStyle.arac(), out font))
			{
				return font;
			}
			using (Stream stream = fontStyle.arac().elvo().__n842b86c9870b3b107a612c78())
			{
				font = kge.crzk(new hzy(akm.TTF, (tre)new ser(new BinaryReader(stream).ReadBytes((int)stream.Length))));
				fontCacheRef.GetFontByKey().Add(fontStyle.arac(), font);
				// Both caches are filled together; a font present in one map is always present in
				// the other.
				fontCacheRef.GetGlyphCache().Add(font, new Dictionary<int, FilledPath>());
			}
			return font;
		}

		/// <summary>
		/// Returns the glyph's outline, built once per font and glyph id and then cached, plus its
		/// advance scaled to the font size (metric × araj() / eltr()). The advance is recomputed on
		/// every call.
		/// </summary>
		private FilledPath GetGlyphOutline(int glyphId, out float advance)
		{
			kge font = GetFont();
			FilledPath outline;
			if (!fontCacheRef.GetGlyphCache()[font].TryGetValue(glyphId, out outline))
			{
				// A new outline uses the Winding fill rule and is filled by PathGeometryBuilder
				// through the font's glyph drawing call, with a matrix that scales by eltr() × 10,
				// flips y and shifts by (eltt() - eltr()) × 10.
				outline = new FilledPath();
				outline.fcqa(FillMode.Winding);
				((vau)new gkx(new PathGeometryBuilder(outline))).__n120736e5472f67d7e4c08a54((dkz)font, (uint)glyphId, new sz(new double[6]
				{
					fontStyle.arac().eltr() * 10.0,
					0.0,
					0.0,
					(0.0 - fontStyle.arac().eltr()) * 10.0,
					0.0,
					(fontStyle.arac().eltt() - fontStyle.arac().eltr()) * 10.0
				}));
				fontCacheRef.GetGlyphCache()[font].Add(glyphId, outline);
			}
			// The advance comes from the font's metrics on each call, even when the outline was
			// cached.
			qru metrics = font.__n66a23fe29b1b8980b1b794f2(new whz((uint)glyphId));
			advance = (float)(metrics.ejcb() * fontStyle.araj() / fontStyle.arac().eltr());
			return outline;
		}

		/// <summary>
		/// Vertical layout puts every glyph in its own segment; otherwise a new segment starts when
		/// the last one does not match the offsets and outline.
		/// </summary>
		private bool NeedsNewSegment(float uOffset, float vOffset, FilledPath outline)
		{
			if (isVertical || runs.Count == 0)
			{
				return true;
			}
			return !runs[runs.Count - 1].MatchesMetrics(uOffset, vOffset, outline);
		}

		/// <summary>
		/// Reads the last segment, so at least one segment must already exist; callers reach it
		/// only after NeedsNewSegment is false or from AddText after a glyph.
		/// </summary>
		private bool DirectionChanged(bool rightToLeft)
		{
			return runs[runs.Count - 1].IsTrailingBoundary() != rightToLeft;
		}

		/// <summary>
		/// Adds a glyph to the last segment, first opening a new one when the metrics or direction
		/// differ.
		/// </summary>
		private void AddGlyph(int clusterChars, int clusterGlyphs, int glyphId, float advance, float fallbackAdvance, float uOffset, float vOffset, FilledPath outline, bool rightToLeft)
		{
			if (NeedsNewSegment(uOffset, vOffset, outline) || DirectionChanged(rightToLeft))
			{
				runs.Add(new GlyphRunSegment(fontStyle, isRightToLeft));
			}
			runs[runs.Count - 1].AddGlyphEntry(clusterChars, clusterGlyphs, glyphId, advance, fallbackAdvance, uOffset, vOffset, outline, rightToLeft);
		}

		/// <summary>
		/// Appends characters without glyph entries; it opens a new segment only on a change of
		/// direction.
		/// </summary>
		private void AddText(string value, bool rightToLeft)
		{
			if (DirectionChanged(rightToLeft))
			{
				runs.Add(new GlyphRunSegment(fontStyle, isRightToLeft));
			}
			runs[runs.Count - 1].AppendString(value, rightToLeft);
		}

		/// <summary>
		/// Adds a character that has its own glyph entry with no id and no offsets, opening a
		/// segment when needed.
		/// </summary>
		private void AddSpacedText(string value, float advance, float fallbackAdvance, bool rightToLeft)
		{
			if (NeedsNewSegment(0f, 0f, null) || DirectionChanged(rightToLeft))
			{
				runs.Add(new GlyphRunSegment(fontStyle, isRightToLeft));
			}
			runs[runs.Count - 1].AppendSpacedString(value, advance, fallbackAdvance, rightToLeft);
		}

		/// <summary>
		/// Places segments one after another from the origin, moving right, or left for
		/// right-to-left runs. Widths 10 and 6 from x = 100 give 100 and 110, or 100 and 90 for
		/// right-to-left.
		/// </summary>
		private void PositionRuns()
		{
			float x = origin.X;
			float direction = (isRightToLeft ? (-1) : 1);
			for (int i = 0; i < runs.Count; i++)
			{
				GlyphRunSegment segment = runs[i];
				segment.SetPosition(new PointF(x, origin.Y));
				x += direction * segment.GetWidth();
			}
		}

		/// <summary>
		/// Vertical segments are stacked using the font metric as a start and offsets folded into
		/// each position. Right-to-left segments are reversed in order. Horizontal segments fold
		/// their leading and trailing offsets into the position and clear them.
		/// </summary>
		private void ApplyWritingMode()
		{
			if (isVertical)
			{
				// The first vertical position comes from the font's metric object scaled to
				// araj().
				float y = (float)GetFont().__na4d0137cde0a1c53498bfff0().__nb08244241bb5c1715c68ff3f(fontStyle.araj());
				for (int i = 0; i < runs.Count; i++)
				{
					GlyphRunSegment segment = runs[i];
					segment.SetPosition(new PointF(y + segment.GetPreOffsets()[0] + segment.GetLeadingOffset(), fontStyle.araw(segment.GetText()) / 2f - segment.GetPostOffsets()[0] - segment.GetTrailingOffset()));
					// Each vertical step is the segment's first advance, or the font size when the
					// segment has no advance of zero or more; the advances and offsets are then
					// cleared so they are not applied twice.
					y += ((!segment.HasPositiveAdvance()) ? fontStyle.araj() : segment.GetAdvances()[0]);
					segment.GetAdvances()[0] = 0f;
					segment.SetLeadingOffset(0f);
					segment.SetTrailingOffset(0f);
					segment.GetPreOffsets()[0] = 0f;
					segment.GetPostOffsets()[0] = 0f;
				}
			}
			else if (isRightToLeft)
			{
				// Only the list order changes; positions set by PositionRuns stay as they are.
				IList<GlyphRunSegment> reversed = new List<GlyphRunSegment>();
				for (int i = runs.Count - 1; i >= 0; i--)
				{
					GlyphRunSegment item = runs[i];
					reversed.Add(item);
				}
				runs = reversed;
			}
			else
			{
				// Folds the offsets into the position once and zeroes them, so later consumers see
				// them only once.
				for (int j = 0; j < runs.Count; j++)
				{
					GlyphRunSegment segment = runs[j];
					segment.SetPosition(new PointF(segment.GetPosition().X + (float)(isRightToLeft ? (-1) : 1) * segment.GetLeadingOffset(), segment.GetPosition().Y - segment.GetTrailingOffset()));
					segment.SetLeadingOffset(0f);
					segment.SetTrailingOffset(0f);
				}
			}
		}
	}

	/// <summary>
	/// Orders stops by ascending offset for the re-sort in NormalizeStops.
	/// </summary>
	private sealed class GradientStopSortComparer : IComparer<nyb>
	{
		public int Compare(nyb x, nyb y)
		{
			return x.dqwl().CompareTo(y.dqwl());
		}
	}

	/// <summary>
	/// One segment of a glyph run. Its parallel lists hold one entry per glyph at the same index,
	/// and it keeps the text, a position and segment-wide leading and trailing offsets.
	/// </summary>
	private sealed class GlyphRunSegment
	{
		/// <summary>
		/// Advance per glyph, where -1 means none was given and extraAdvances holds the fallback.
		/// </summary>
		internal IList<float> advances;

		internal IList<float> extraAdvances;

		internal IList<float> preOffsets;

		internal IList<float> postOffsets;

		/// <summary>
		/// Signed distance from the position to the farthest reach of the glyphs; negative for
		/// reversed segments.
		/// </summary>
		private float extent;

		/// <summary>
		/// Start x of each glyph, filled once by ComputeExtent; its being non-empty marks the
		/// extent as computed.
		/// </summary>
		private IList<float> extentSteps;

		private bool reverseOrder;

		internal IList<int> glyphColumns;

		internal IList<int> glyphRows;

		internal IList<int> glyphIndices;

		internal IList<FilledPath> glyphOutlines;

		private PointF position;

		private cgn font;

		private string text;

		private float leadingOffset;

		private float trailingOffset;

		/// <summary>
		/// Direction flag of the last glyph or text added, which decides whether the next addition
		/// starts a new segment.
		/// </summary>
		private bool isBoundary;

		internal GlyphRunSegment(cgn runFont, bool reverse)
		{
			glyphColumns = new List<int>();
			glyphRows = new List<int>();
			glyphIndices = new List<int>();
			glyphOutlines = new List<FilledPath>();
			advances = new List<float>();
			extraAdvances = new List<float>();
			preOffsets = new List<float>();
			postOffsets = new List<float>();
			extentSteps = new List<float>();
			font = runFont;
			reverseOrder = reverse;
		}

		internal string GetText()
		{
			return text;
		}

		internal cgn GetFontInfo()
		{
			return font;
		}

		internal IList<int> GetGlyphIndices()
		{
			return glyphIndices;
		}

		internal IList<float> GetAdvances()
		{
			return advances;
		}

		internal float GetLeadingOffset()
		{
			return leadingOffset;
		}

		internal void SetLeadingOffset(float value)
		{
			leadingOffset = value;
		}

		internal IList<float> GetPreOffsets()
		{
			return preOffsets;
		}

		internal float GetTrailingOffset()
		{
			return trailingOffset;
		}

		internal void SetTrailingOffset(float value)
		{
			trailingOffset = value;
		}

		internal IList<float> GetPostOffsets()
		{
			return postOffsets;
		}

		internal bool IsTrailingBoundary()
		{
			return isBoundary;
		}

		internal PointF GetPosition()
		{
			return position;
		}

		internal void SetPosition(PointF value)
		{
			position = value;
		}

		/// <summary>
		/// Entries without a glyph id (-1) store their offsets on the segment instead of per glyph,
		/// and later calls overwrite them.
		/// </summary>
		internal void AddGlyphEntry(int column, int row, int glyphIndex, float advance, float extraAdvance, float uOffset, float vOffset, FilledPath outline, bool boundary)
		{
			glyphColumns.Add(column);
			glyphRows.Add(row);
			glyphIndices.Add(glyphIndex);
			advances.Add(advance);
			extraAdvances.Add(extraAdvance);
			preOffsets.Add((glyphIndex == -1) ? 0f : uOffset);
			if (glyphIndex == -1)
			{
				SetLeadingOffset(uOffset);
			}
			postOffsets.Add((glyphIndex == -1) ? 0f : vOffset);
			if (glyphIndex == -1)
			{
				SetTrailingOffset(vOffset);
			}
			glyphOutlines.Add(outline);
			isBoundary = boundary;
		}

		/// <summary>
		/// Extends the text only, adding no glyph entry.
		/// </summary>
		internal void AppendString(string value, bool boundary)
		{
			text += value;
			isBoundary = boundary;
		}

		/// <summary>
		/// Adds the text and a glyph entry with id -1 and zero offsets; that entry also resets the
		/// segment-level offsets to 0.
		/// </summary>
		internal void AppendSpacedString(string value, float advance, float extraAdvance, bool boundary)
		{
			text += value;
			AddGlyphEntry(1, 1, -1, advance, extraAdvance, 0f, 0f, null, boundary);
			isBoundary = boundary;
		}

		/// <summary>
		/// Matches when the new offsets equal the segment's stored offsets. When they differ, a
		/// segment ending in an outline glyph still matches any glyph that has an outline.
		/// </summary>
		internal bool MatchesMetrics(float uOffset, float vOffset, FilledPath outline)
		{
			if (!GetLeadingOffset().Equals(uOffset) || !GetTrailingOffset().Equals(vOffset))
			{
				if (glyphOutlines.Count > 0 && glyphOutlines[glyphOutlines.Count - 1] != null)
				{
					return outline != null;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when any advance is zero or more, so a segment of only -1 advances returns false.
		/// </summary>
		internal bool HasPositiveAdvance()
		{
			foreach (float item in advances)
			{
				if (item >= 0f)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Visible means any glyph has an id, a given advance or a non-zero offset.
		/// </summary>
		internal bool HasVisibleGlyph()
		{
			for (int i = 0; i < advances.Count; i++)
			{
				if (glyphIndices[i] >= 0 || !advances[i].Equals(-1f) || !preOffsets[i].Equals(0f) || !postOffsets[i].Equals(0f))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Walks the glyphs from the position, using the fallback where an advance is -1, and keeps
		/// the farthest point reached. Advances [5, -1] with fallbacks [ , 3] give extent 8.
		/// </summary>
		internal void ComputeExtent()
		{
			float x = GetPosition().X;
			float direction = (reverseOrder ? (-1) : 1);
			float limit = x;
			for (int i = 0; i < advances.Count; i++)
			{
				// Only the exact value -1 selects the fallback; other negative advances are used
				// as they are.
				float step = (advances[i].Equals(-1f) ? extraAdvances[i] : advances[i]);
				limit = (reverseOrder ? Math.Min(limit, x - step) : Math.Max(limit, x + step));
				extentSteps.Add(x);
				x += direction * step;
			}
			extent = limit - GetPosition().X;
		}

		/// <summary>
		/// The first call freezes the extent, so it must come after every glyph has been added.
		/// </summary>
		internal float GetWidth()
		{
			if (extentSteps.Count == 0)
			{
				ComputeExtent();
			}
			return Math.Abs(extent);
		}

		/// <summary>
		/// Returns null when nothing is visible. Otherwise it emits one entry per glyph, with a
		/// mapping only for glyphs that have an id.
		/// </summary>
		internal aqz BuildRunSpec()
		{
			if (!HasVisibleGlyph())
			{
				return null;
			}
			aqz.arb builder = new aqz.arb();
			for (int i = 0; i < advances.Count; i++)
			{
				aqz.ara mapping = null;
				if (glyphIndices[i] != -1)
				{
					mapping = new aqz.ara();
					mapping.ajet(glyphColumns[i]);
					mapping.ajev(glyphRows[i]);
					mapping.ajex(glyphIndices[i]);
				}
				prc outline = ((glyphOutlines[i] == null) ? null : new prc(glyphOutlines[i]));
				builder.ajfk(mapping, advances[i], preOffsets[i], postOffsets[i], outline);
			}
			return builder.ajfl();
		}
	}

	/// <summary>
	/// Font and glyph-outline caches shared by every layout of one renderer instance, so repeated
	/// glyphs reuse parsed fonts and outlines.
	/// </summary>
	private sealed class FontCache
	{
		internal Dictionary<rgj, kge> fontKeyCache = new Dictionary<rgj, kge>();

		internal Dictionary<kge, Dictionary<int, FilledPath>> glyphOutlineCache = new Dictionary<kge, Dictionary<int, FilledPath>>();

		internal Dictionary<rgj, kge> GetFontByKey()
		{
			return fontKeyCache;
		}

		internal Dictionary<kge, Dictionary<int, FilledPath>> GetGlyphCache()
		{
			return glyphOutlineCache;
		}
	}

	/// <summary>
	/// Holds the source run for a subclass that rebuilds it.
	/// </summary>
	private abstract class TextRunBase
	{
		protected acw textRun;

		protected TextRunBase(acw run)
		{
			textRun = run;
		}

		internal abstract acw BuildJustifiedRun();
	}

	/// <summary>
	/// Rebuilds a right-to-left run: measures each glyph, moves the start left by the total width,
	/// then reverses the widths, mappings, outlines and text so they draw from the new start.
	/// </summary>
	private sealed class JustifiedTextRun : TextRunBase
	{
		/// <summary>
		/// Null when the source run has no spacing data; every getter below then returns its
		/// default.
		/// </summary>
		private aqz.arc spacingTable;

		internal JustifiedTextRun(acw run) : base(run)
		{
			if (textRun.afjv() != null)
			{
				spacingTable = new aqz.arc(textRun.afjv(), textRun.__ne9a9b13b6be4c23399baf21c().Length, null);
			}
		}

		private aqz.ara GetClusterMapping(int index)
		{
			if (spacingTable != null)
			{
				return spacingTable.ajfy(index);
			}
			return null;
		}

		private prc GetGlyphOutline(int index)
		{
			if (spacingTable != null)
			{
				return spacingTable.ajfz(index);
			}
			return null;
		}

		private float GetAdvance(int index)
		{
			if (spacingTable != null)
			{
				return spacingTable.ajfv(index);
			}
			return -1f;
		}

		private float GetUOffset(int index)
		{
			if (spacingTable != null)
			{
				return spacingTable.ajfw(index);
			}
			return 0f;
		}

		private float GetVOffset(int index)
		{
			if (spacingTable != null)
			{
				return spacingTable.ajfx(index);
			}
			return 0f;
		}

		/// <summary>
		/// Handles the first glyph before the loops, so the text must not be empty when it has no
		/// outline. Later glyphs each add the spacing left over from the previous glyph to their
		/// width. Characters past the glyph table use plain font widths.
		/// </summary>
		internal override acw BuildJustifiedRun()
		{
			float totalWidth = 0f;
			IList<float> widths = new List<float>();
			int charIndex = 0;
			int glyphIndex = 0;
			PointF origin = textRun.afjk();
			float x = origin.X;
			float uOffset = GetUOffset(glyphIndex);
			float vOffset = GetVOffset(glyphIndex);
			prc outline = GetGlyphOutline(glyphIndex);
			// A glyph without outline data takes its character's font width; otherwise it takes
			// the table advance.
			float width = ((outline == null || outline.edpq() == null) ? textRun.afjc().arav(textRun.__ne9a9b13b6be4c23399baf21c()[charIndex]) : GetAdvance(glyphIndex));
			float explicitAdvance = GetAdvance(glyphIndex);
			float advance = (explicitAdvance.Equals(-1f) ? width : GetAdvance(glyphIndex));
			// A width stored as -1 means it equals the glyph's natural width.
			widths.Add(width.Equals(advance) ? (-1f) : advance);
			totalWidth += width;
			aqz.ara mapping = GetClusterMapping(glyphIndex);
			// A cluster of ajes() characters and ajeu() glyphs moves charIndex by their difference
			// plus one: a 2:1 cluster moves it by 2.
			if (mapping != null)
			{
				charIndex += mapping.ajes() - mapping.ajeu();
			}
			charIndex++;
			glyphIndex++;
			x -= width;
			// x moves left by each glyph's width plus the leftover spacing, so it ends at the left
			// edge of the reversed run.
			if (spacingTable != null)
			{
				while (glyphIndex < spacingTable.ajfu())
				{
					outline = GetGlyphOutline(glyphIndex);
					// The spacing is the previous glyph's advance minus its width: advance 7 with
					// width 5 leaves 2, which is added to the next entry.
					float spacing = advance - width;
					float glyphWidth = ((outline == null || outline.edpq() == null) ? textRun.afjc().arav(textRun.__ne9a9b13b6be4c23399baf21c()[charIndex]) : GetAdvance(glyphIndex));
					x -= spacing + glyphWidth;
					width = glyphWidth;
					explicitAdvance = GetAdvance(glyphIndex);
					advance = (explicitAdvance.Equals(-1f) ? glyphWidth : GetAdvance(glyphIndex));
					float combined = glyphWidth + spacing;
					widths.Add(((outline == null || outline.edpq() == null) && glyphWidth.Equals(combined)) ? (-1f) : combined);
					totalWidth += combined;
					mapping = GetClusterMapping(glyphIndex);
					if (mapping != null)
					{
						charIndex += mapping.ajes() - mapping.ajeu();
					}
					charIndex++;
					glyphIndex++;
				}
			}
			// Characters past the glyph table are measured with the font, and their advance lookup
			// uses the character index.
			while (charIndex < textRun.__ne9a9b13b6be4c23399baf21c().Length)
			{
				float spacing = advance - width;
				float charWidth = textRun.afjc().arav(textRun.__ne9a9b13b6be4c23399baf21c()[charIndex]);
				x -= spacing + charWidth;
				width = charWidth;
				explicitAdvance = GetAdvance(charIndex);
				advance = (explicitAdvance.Equals(-1f) ? charWidth : GetAdvance(charIndex));
				float combined = charWidth + spacing;
				widths.Add(charWidth.Equals(combined) ? (-1f) : combined);
				totalWidth += combined;
				charIndex++;
			}
			// The new start is the left edge minus the first glyph's u offset, with the y moved up
			// by its v offset.
			float startX = x - uOffset;
			origin = textRun.afjk();
			PointF start = new PointF(startX, origin.Y - vOffset);
			IList<aqz.ara> mappings = new List<aqz.ara>();
			IList<float> reversedWidths = new List<float>();
			IList<prc> outlines = new List<prc>();
			// Widths, mappings and outlines are read backwards so the first entry belongs to the
			// leftmost glyph.
			for (int i = widths.Count - 1; i >= 0; i--)
			{
				mappings.Add(GetClusterMapping(i));
				reversedWidths.Add(widths[i]);
				outlines.Add(GetGlyphOutline(i));
			}
			widths = reversedWidths;
			string reversedText = string.Empty;
			// The text is reversed character by character to match the reversed glyph order.
			for (int i = textRun.__ne9a9b13b6be4c23399baf21c().Length - 1; i >= 0; i--)
			{
				string prefix = reversedText;
				char c = textRun.__ne9a9b13b6be4c23399baf21c()[i];
				reversedText = prefix + c;
			}
			aqz.arb builder = new aqz.arb();
			for (int i = 0; i < widths.Count; i++)
			{
				builder.ajfk(mappings[i], widths[i], 0f, 0f, outlines[i]);
			}
			// The rebuilt run keeps the font and the two values read through afje() and afjh(),
			// and its size is the summed width with the reversed text's measured height.
			acw result = new acw(textRun.afjc(), textRun.afje(), textRun.afjh(), start, reversedText, new SizeF(totalWidth, textRun.afjc().arax(reversedText).Height), 0f);
			result.afjw(builder.ajfl());
			return result;
		}
	}

	/// <summary>
	/// Receives move, line, curve and close commands from a glyph outline and turns them into
	/// figures inside the target geometry. Every figure it creates has bnls(true) set.
	/// </summary>
	internal sealed class PathGeometryBuilder : uil, akj
	{
		private FilledPath targetGeometry;

		private PointF lastPoint;

		private foz currentFigure;

		public PathGeometryBuilder(FilledPath target)
		{
			lastPoint = PointF.Empty;
			targetGeometry = target;
		}

		/// <summary>
		/// Every move starts a new figure, even if the previous one is still empty.
		/// </summary>
		public void OnMoveTo(xrc command)
		{
			currentFigure = StartFigure();
			lastPoint = new PointF((float)command.fsjj(), (float)command.fsjl());
		}

		/// <summary>
		/// A line or curve without a preceding move opens a figure lazily, starting from the last
		/// point (initially the origin).
		/// </summary>
		public void OnLineTo(mdk command)
		{
			currentFigure = currentFigure ?? StartFigure();
			PointF point = new PointF((float)command.dctl(), (float)command.dctn());
			currentFigure.bnly(lastPoint, point);
			lastPoint = point;
		}

		public void OnCurveTo(dzy command)
		{
			currentFigure = currentFigure ?? StartFigure();
			PointF control1 = new PointF((float)command.bfcy(), (float)command.bfda());
			PointF control2 = new PointF((float)command.bfdc(), (float)command.bfde());
			PointF end = new PointF((float)command.bfdg(), (float)command.bfdi());
			currentFigure.__nd479f12c67c4c463498c8fb8(new vat(lastPoint, control1, control2, end));
			lastPoint = end;
		}

		/// <summary>
		/// Closing opens a fresh figure for what follows, but only when one was already open.
		/// </summary>
		public void OnClose()
		{
			if (currentFigure != null)
			{
				currentFigure = StartFigure();
			}
		}

		/// <summary>
		/// The figure is added to the target immediately, so segments added later appear in it.
		/// </summary>
		private foz StartFigure()
		{
			foz figure = new foz();
			figure.bnls(true);
			targetGeometry.__nd479f12c67c4c463498c8fb8(figure);
			return figure;
		}
	}
}
