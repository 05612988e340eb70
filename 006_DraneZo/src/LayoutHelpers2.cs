/*
 * Positions labels and page cells along one axis at a time: a LayoutNode (BoxLayout or
 * UnboundedLayout) copies an item's start margin, end margin, size and fixed offset, ArrangeSlot,
 * LayoutPair and FitToSize solve the parts left as Inherit against an available length, and
 * ApplyLayout writes the results back to the item. TickBuilder uses these to build rows of three
 * labels along each edge of a page's content box plus four corner labels, each later arranged by
 * ComposeGroup. BuildStyledItem resolves a page's target options, size and margins. CellEnumerator
 * yields page cells lazily, reusing cached Pages unless a context's flags force BuildCell to
 * rebuild them. BuildCell stores the next context in Host.Results, so cells must be produced in
 * index order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

internal sealed partial class LayoutHelpers2
{
	/// <summary>
	/// Solves one axis of item b inside length c, treating Inherit parts as unknowns. d picks
	/// UnboundedLayout (Host/Mass/Depth) over BoxLayout (Front/Acceleration/Friction). Example:
	/// c=100, offset 10, size 40, both margins Inherit gives one Inherit-free size and two Inherit
	/// margins, so the last step sets each margin to (100-10-40)/2 = 25.
	/// </summary>
	public static void ArrangeSlot(TextLayoutEngine3 a, IPropertySet b, CssValue c, bool d, bool e)
	{
		LayoutNode node;
		if (!d)
		{
			node = new BoxLayout(a, b);
		}
		else
		{
			node = new UnboundedLayout(a, b);
		}

		CssValue offset = node.GetOffset();
		CssValue[] parts = new CssValue[] { node.GetStart(), node.GetEnd(), node.GetSize() };
		Func<CssValue, bool> notAuto = Predicates.NonZeroFilter ?? (Predicates.NonZeroFilter = Predicates.Instance.IsNotZero);
		Func<CssValue, float> toFloat = Predicates.ToFloatSelector ?? (Predicates.ToFloatSelector = q => (float)q);
		// If the offset plus all set parts already exceed c, every Inherit part becomes 0, making
		// all three explicit so the next step reopens one margin. Example: offset 10, start 20,
		// end 30, size 50 against c=100 sums to 110; with e false the end is reopened and solved
		// as 100-10-20-50 = 20.
		if (offset + (CssValue)parts.Where(notAuto).Sum(toFloat) > c)
		{
			if (node.GetStart().IsInherit())
			{
				node.SetStart((CssValue)0);
			}
			if (node.GetEnd().IsInherit())
			{
				node.SetEnd((CssValue)0);
			}
			if (node.GetSize().IsInherit())
			{
				node.SetSize((CssValue)0);
			}
		}

		// When every part is set explicitly, one margin is forced back to auto so there is
		// always a part left to absorb the remaining space; e selects the start margin, otherwise
		// the end margin.
		if (!node.GetStart().IsInherit() && !node.GetEnd().IsInherit() && !node.GetSize().IsInherit())
		{
			if (e)
			{
				node.SetStart(CssValue.Inherit);
			}
			else
			{
				node.SetEnd(CssValue.Inherit);
			}
		}

		// IsZeroFilter is true for Inherit values despite its name, so this counts parts still
		// unknown; with exactly one, it is solved as c minus the offset and the other two parts.
		Func<CssValue, bool> isAuto = Predicates.IsZeroFilter ?? (Predicates.IsZeroFilter = Predicates.Instance.IsZero);
		if (SequenceHelpers.Count(new CssValue[] { node.GetStart(), node.GetEnd(), node.GetSize() }.Where(isAuto)) == 1)
		{
			if (node.GetSize().IsInherit())
			{
				node.SetSize(c - node.GetOffset() - node.GetStart() - node.GetEnd());
			}
			else if (node.GetStart().IsInherit())
			{
				node.SetStart(c - node.GetOffset() - node.GetEnd() - node.GetSize());
			}
			else if (node.GetEnd().IsInherit())
			{
				node.SetEnd(c - node.GetOffset() - node.GetStart() - node.GetSize());
			}
		}

		// Reached with size still Inherit only when two or three parts were unknown; margins are
		// then zeroed and the size fills the rest.
		if (node.GetSize().IsInherit())
		{
			if (node.GetStart().IsInherit())
			{
				node.SetStart((CssValue)0);
			}

			if (node.GetEnd().IsInherit())
			{
				node.SetEnd((CssValue)0);
			}

			node.SetSize(c - node.GetOffset() - node.GetStart() - node.GetEnd());
		}

		// Only the margins remain unknown here, so the leftover space is split evenly, centring
		// the item.
		if (node.GetStart().IsInherit() && node.GetEnd().IsInherit())
		{
			CssValue half = (c - node.GetOffset() - node.GetSize()) / (CssValue)2f;
			node.SetEnd(half);
			node.SetStart(half);
		}

		node.ApplyLayout();
	}

	/// <summary>
	/// Sizes a row of three labels (first, middle, last) sharing length d; nodes past index 2 only
	/// get their margins zeroed and applied. c chooses UnboundedLayout nodes instead of BoxLayout.
	/// All Inherit margins become 0 first, so only sizes are solved.
	/// </summary>
	public static void LayoutPair(TextLayoutEngine3 a, IEnumerable<IInputSource2> b, bool c, CssValue d)
	{
		LayoutFactory factory = new LayoutFactory();
		factory.isReversed = c;
		factory.host = a;
		List<LayoutNode> nodes = b.Select(factory.CreateLayoutNode).ToList();
		LayoutNode first = nodes[0];
		LayoutNode middle = nodes[1];
		LayoutNode last = nodes[2];
		foreach (LayoutNode node in nodes)
		{
			if (node.GetStart().IsInherit())
			{
				node.SetStart((CssValue)0);
			}

			if (node.GetEnd().IsInherit())
			{
				node.SetEnd((CssValue)0);
			}
		}

		// A locked middle label stays centred, so each side is budgeted as the larger of the two
		// side labels, counted twice.
		if (((IInputSource2)middle.GetItem()).IsLocked2())
		{
			if (middle.GetSize().IsInherit())
			{
				// sides is twice the larger side maximum outer size; if d holds that plus the
				// middle's maximum, the middle takes its maximum size.
				float sides = 2f * Math.Max(first.GetMaximumOuterSize(), last.GetMaximumOuterSize());
				if (d >= (CssValue)(middle.GetMaximumOuterSize() + sides))
				{
					middle.SetSize((CssValue)middle.GetMaxSize());
				}
				else
				{
					float minSides = 2f * Math.Max(first.GetMinimumOuterSize(), last.GetMinimumOuterSize());
					middle.SetSize((CssValue)middle.GetMinSize());
					// Otherwise the middle starts at its minimum and gets its share of the spare
					// space in proportion to its own range. Example: d=100, middle range 20..60,
					// sides=60, minSides=20: extra = 100-20-20 = 60, ranges 40 and 40, so the
					// middle grows by 30 to 50.
					CssValue extra = d - middle.GetOuterEnd() - (CssValue)minSides;
					if (extra > (CssValue)0)
					{
						float sideRange = sides - minSides;
						float middleRange = middle.GetMaxSize() - middle.GetMinSize();
						float total = sideRange + middleRange;
						middle.SetSize(middle.GetSize() + extra * (CssValue)middleRange / (CssValue)total);
					}
				}
			}

			if (first.GetSize().IsInherit())
			{
				// Each side gets half of what the middle leaves, minus its own margins and offset,
				// clamped to its min and max; with the example above (100-50)/2 = 25.
				first.ClampSize((float)(d - middle.GetOuterEnd()) / 2f - (float)first.GetOuterSize());
			}

			if (last.GetSize().IsInherit())
			{
				last.ClampSize((float)(d - middle.GetOuterEnd()) / 2f - (float)last.GetOuterSize());
			}
		}
		else
		{
			// Without a locked middle, both sides share d directly. Example with zero offsets:
			// d=100, first 10..70, last 20..60: maxima need 130, so both start at minimum, extra =
			// 70 is split 60:40, giving 52 and 48.
			if (first.GetSize().IsInherit() && last.GetSize().IsInherit())
			{
				if (d >= (CssValue)(first.GetMaximumOuterSize() + last.GetMaximumOuterSize()))
				{
					first.SetSize((CssValue)first.GetMaxSize());
					last.SetSize((CssValue)last.GetMaxSize());
				}
				else
				{
					first.SetSize((CssValue)first.GetMinSize());
					last.SetSize((CssValue)last.GetMinSize());
					CssValue extra = d - first.GetOuterEnd() - last.GetOuterEnd();
					if (extra > (CssValue)0)
					{
						float firstRange = first.GetMaxSize() - first.GetMinSize();
						float lastRange = last.GetMaxSize() - last.GetMinSize();
						float total = firstRange + lastRange;
						first.SetSize(first.GetSize() + extra * (CssValue)firstRange / (CssValue)total);
						last.SetSize(last.GetSize() + extra * (CssValue)lastRange / (CssValue)total);
					}
				}
			}
			else if (first.GetSize().IsInherit())
			{
				// With only one side unsized, it takes whatever the other side's outer end leaves,
				// clamped to its own min and max.
				first.ClampSize((float)(d - last.GetOuterEnd() - first.GetOuterSize()));
			}
			else if (last.GetSize().IsInherit())
			{
				last.ClampSize((float)(d - first.GetOuterEnd() - last.GetOuterSize()));
			}
		}

		foreach (LayoutNode node in nodes)
		{
			node.ApplyLayout();
		}
	}

	/// <summary>
	/// Rewrites the two resource-key lists of a: entries named by the string for key 1580669776 are
	/// removed, and finding the name for key 1580719449 in either list is noted. If b is null and
	/// that name was never found, an entry with that name and value 1 is appended to the dyji list.
	/// </summary>
	public static void FilterStyleRules(NodeOptions a, object b)
	{
		bool hardBreak = false;
		if (a.dyji().Any())
		{
			List<ResourceKey4> pre = a.dyji().ToList();
			// The loop walks backwards so RemoveAt does not shift entries that are still to be
			// checked.
			for (int i = pre.Count - 1; i >= 0; i--)
			{
				string j = pre[i].GetResourceName();
				if (j == StringDecoder2.GetString(1580719449))
				{
					hardBreak = true;
				}
				else
				{
					if (j == StringDecoder2.GetString(1580669776))
					{
						pre.RemoveAt(i);
					}
				}
			}

			// The edited copy is written back as a new read-only collection; the source list
			// itself is not edited.
			a.dyjj(new ReadOnlyCollection<ResourceKey4>(pre.ToArray()));
		}

		if (a.dyjk().Any())
		{
			List<ResourceKey4> post = a.dyjk().ToList();
			for (int i = post.Count - 1; i >= 0; i--)
			{
				string k = post[i].GetResourceName();
				if (k == StringDecoder2.GetString(1580719449))
				{
					hardBreak = true;
				}
				else
				{
					if (k == StringDecoder2.GetString(1580669776))
					{
						post.RemoveAt(i);
					}
				}
			}

			a.dyjl(new ReadOnlyCollection<ResourceKey4>(post.ToArray()));
		}

		// CreateLabelItem passes the label name here, which its earlier Substring call shows is
		// non-null, so the append never happens on that path.
		if (b == null && !hardBreak)
		{
			List<ResourceKey4> fin = a.dyji().ToList();
			fin.Add(new ResourceKey4(StringDecoder2.GetString(1580719449), 1));
			a.dyjj(new ReadOnlyCollection<ResourceKey4>(fin.ToArray()));
		}
	}

	/// <summary>
	/// Builds edge and corner labels around the content box of page c. The four margins and the
	/// width and height come from the parent, and contentRight and contentBottom mark where the
	/// right and bottom bands begin. The returned sequence is a deferred Select, so each
	/// enumeration calls ComposeGroup again on every created label.
	/// </summary>
	public static IEnumerable<IPropertySet> BuildTickLabels(TextLayoutEngine3 a, DomDocument b, IPageList c, RevisionHistory d)
	{
		TickBuilder builder = new TickBuilder();
		builder.Session = b;
		builder.Options = d;
		builder.Host = a;
		builder.Parent = c;
		builder.CreateLabel = builder.CreateLabelItem;
		CssValue top = builder.Parent.Mass();
		CssValue bottom = builder.Parent.Depth();
		CssValue left = builder.Parent.Acceleration();
		CssValue right = builder.Parent.Friction();
		CssValue width = builder.Parent.Stretch();
		CssValue height = builder.Parent.Offset();
		CssValue contentRight = left + width;
		CssValue contentBottom = top + height;
		builder.Created = new List<IInputSource2>();
		// Each row gets its name, an orientation flag, a (length, thickness) or (thickness,
		// length) pair, and the x and y of its band: top and bottom bands span the content width,
		// left and right bands span the content height.
		builder.AddTickRow(StringDecoder2.GetString(1580697898), false, Tuple.Create(width, top), left, (CssValue)0);
		builder.AddTickRow(StringDecoder2.GetString(1580719880), false, Tuple.Create(width, bottom), left, contentBottom);
		builder.AddTickRow(StringDecoder2.GetString(1580725851), true, Tuple.Create(left, height), (CssValue)0, top);
		builder.AddTickRow(StringDecoder2.GetString(1580719903), true, Tuple.Create(right, height), contentRight, top);
		// Corner labels are sized by the two margins that meet there and placed at the matching
		// corner origin.
		builder.AddLabel(StringDecoder2.GetString(1580288046), left, top, (CssValue)0, (CssValue)0);
		builder.AddLabel(StringDecoder2.GetString(1580288055), right, top, contentRight, (CssValue)0);
		builder.AddLabel(StringDecoder2.GetString(1580288223), left, bottom, (CssValue)0, contentBottom);
		builder.AddLabel(StringDecoder2.GetString(1580288225), right, bottom, contentRight, contentBottom);
		return builder.Created.Select(builder.CreateShape);
	}

	/// <summary>
	/// Arranges the children of c with unbounded width, then for alignment values 1 and 7 moves the
	/// children vertically as a block. Value 7 moves them by the whole free space and value 1 by
	/// half of it. Example: Host 100, first child at 10, last at 50 with Velocity2 20: used = 60,
	/// shift = 40, or 20 for value 1.
	/// </summary>
	public static IPropertySet ComposeGroup(TextLayoutEngine3 a, IPageList b, IPropertySet c)
	{
		a.SetSpacing(b.Style().DefaultViewport());
		RenderContext3 arranged = LayoutArranger2.ArrangeChildren(a, (IContentWriter)c, CssValue.PositiveInfinity, null, true, new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<SpriteDecorator>());
		// ArrangeChildren may return a different host, and all later reads use that host rather
		// than the argument.
		c = arranged.Host();
		arranged.Context();
		CssValue align = c.Style().dxyy();
		if (align.IsInteger(1) || align.IsInteger(7))
		{
			// With no children there is nothing to measure, so the group is returned unmoved.
			if (c.Extent().Count != 0)
			{
				IPropertySet firstChild = c.Extent()[0];
				IPropertySet lastChild = c.Extent()[c.Extent().Count - 1];
				CssValue start = firstChild.__nd5cdef89743329e16fdd38af();
				CssValue used = lastChild.__nd5cdef89743329e16fdd38af() + lastChild.Velocity2() - start;
				CssValue shift = c.Host() - used;
				if (align.IsInteger(1))
				{
					shift /= (CssValue)2f;
				}

				foreach (IPropertySet child in c.Extent())
				{
					child.Translate(0f, (float)shift);
				}
			}
		}

		return c;
	}

	/// <summary>
	/// Resolves one axis of a against length b, like the later steps of ArrangeSlot but without the
	/// overflow and over-constrained handling. A sized item with both margins Inherit is centred;
	/// with one margin Inherit that margin takes the rest. Example: b=200, offset 20, size 100,
	/// start 30, end Inherit: end = 180-100-30 = 50.
	/// </summary>
	private static void FitToSize(LayoutNode a, float b)
	{
		CssValue available = (CssValue)b - a.GetOffset();
		if (a.GetSize().IsInherit())
		{
			if (a.GetStart().IsInherit())
			{
				a.SetStart((CssValue)0);
			}

			if (a.GetEnd().IsInherit())
			{
				a.SetEnd((CssValue)0);
			}

			a.SetSize(available - a.GetStart() - a.GetEnd());
		}
		else if (a.GetStart().IsInherit() && a.GetEnd().IsInherit())
		{
			CssValue half = (available - a.GetSize()) / (CssValue)2f;
			a.SetEnd(half);
			a.SetStart(half);
		}
		else if (a.GetStart().IsInherit())
		{
			a.SetStart(available - a.GetSize() - a.GetEnd());
		}
		else if (a.GetEnd().IsInherit())
		{
			a.SetEnd(available - a.GetSize() - a.GetStart());
		}

		a.ApplyLayout();
	}

	/// <summary>
	/// Fits the BoxLayout axis (Front, Acceleration, Friction) of a into length c.
	/// </summary>
	public static IPropertySet AlignLeading(IPropertySet a, TextLayoutEngine3 b, float c)
	{
		return AlignLeadingWithFlag(a, b, c, false);
	}

	public static IPropertySet AlignLeadingWithFlag(IPropertySet a, TextLayoutEngine3 b, float c, bool d)
	{
		FitToSize(new BoxLayout(b, a), c);
		return a;
	}

	/// <summary>
	/// Fits the UnboundedLayout axis (Host, Mass, Depth) of a into length c.
	/// </summary>
	public static IPropertySet AlignTrailing(IPropertySet a, TextLayoutEngine3 b, float c)
	{
		return AlignTrailingWithFlag(a, b, c, false);
	}

	public static IPropertySet AlignTrailingWithFlag(IPropertySet a, TextLayoutEngine3 b, float c, bool d)
	{
		FitToSize(new UnboundedLayout(b, a), c);
		return a;
	}

	/// <summary>
	/// Creates the page element for cell c and sets its width, height and margins. When the
	/// footer's ffyg mode is 1, a style declaration is looked up by the request suffix (kind 1 for
	/// c == 1, else 4 or 2 by f) or by index c. If one is found, its size and auto-marked margins
	/// override those of the chosen PageLayout2. If none is found, the scope's default declaration
	/// for the same kind is used with the layout's size and margins.
	/// </summary>
	public static IPageList BuildStyledItem(DomDocument a, IPropertySet b, int c, PlotSurface d, TextLayoutEngine3 e, bool f, RequestOptions g, NodeOptions h)
	{
		bool resolved = false;
		StyleBinding binding = new StyleBinding();
		binding.Target = h;
		binding.TargetWidth = 0f;
		binding.TargetHeight = 0f;
		IResourceScope scope = (IResourceScope)DomDocument.DocumentAccessors.GetEnvironment(a);
		if (d.GetFooter().ffyg() == (CssRuleMode)1)
		{
			IFontCatalog2 catalog = (IFontCatalog2)((DocumentSession2)a.Context).GetRenderState();
			CssStyleDeclaration declaration = null;
			if (!string.IsNullOrEmpty(g.Suffix()))
			{
				Kind kind;
				if (c == 1)
				{
					kind = (Kind)1;
				}
				else
				{
					kind = (Kind)(f ? 4 : 2);
				}

				CssStyleDeclaration named = catalog.__nebdde6970283c06706c2a1b4(a, g.Suffix(), kind);
				declaration = named;
				binding.Target = new NodeOptions(a, named);
				resolved = true;
			}
			else
			{
				CssStyleDeclaration indexed = catalog.GetGlyphAt(a, c);
				if (indexed != null)
				{
					declaration = indexed;
					binding.Target = new NodeOptions(a, declaration);
					resolved = true;
				}
			}

			if (resolved)
			{
				PageLayout2 layout;
				// Layout choice favours ffyt for cell 1, then ffyq or ffyp by f, and falls back to
				// ffyr, which may still be null.
				if (c == 1 && d.GetFooter().ffyt() != null)
				{
					layout = d.GetFooter().ffyt();
				}
				else if (f && d.GetFooter().ffyq() != null)
				{
					layout = d.GetFooter().ffyq();
				}
				else if (!f && d.GetFooter().ffyp() != null)
				{
					layout = d.GetFooter().ffyp();
				}
				else
				{
					layout = d.GetFooter().ffyr();
				}

				int sizeId = catalog.__n8241f69b3a6616b2b5c16089((ValueKind2)262);
				CssValue3 sizeValue = declaration.GetValueById(sizeId);
				// An explicit size property in the declaration wins over the layout's page size;
				// when ParsePageSize returns null, width and height stay 0.
				if (sizeValue != null && declaration.IsSet(sizeId))
				{
					Tuple<Amount, Amount> size = ParsePageSize(sizeValue);
					if (size != null)
					{
						binding.TargetWidth = (float)size.Item1.ConvertTo(TagKind.Option14);
						binding.TargetHeight = (float)size.Item2.ConvertTo(TagKind.Option14);
					}
				}
				else if (layout != null)
				{
					binding.CaptureSize(layout);
				}

				// The four property ids are read in the order that ApplyMargins expects for its
				// array indices 0 to 3.
				int[] marginIds = new int[] { catalog.__n8241f69b3a6616b2b5c16089((ValueKind2)185), catalog.__n8241f69b3a6616b2b5c16089((ValueKind2)187), catalog.__n8241f69b3a6616b2b5c16089((ValueKind2)186), catalog.__n8241f69b3a6616b2b5c16089((ValueKind2)184) };
				CssValue3[] margins = new CssValue3[] { declaration.GetValueById(marginIds[0]), declaration.GetValueById(marginIds[1]), declaration.GetValueById(marginIds[2]), declaration.GetValueById(marginIds[3]) };
				if (layout != null)
				{
					binding.ApplyMargins(layout, margins);
				}
			}
		}

		if (!resolved)
		{
			if (c == 1 && d.GetFooter().ffyt() != null)
			{
				binding.Target = new NodeOptions(a, scope.__n4dd7aadc9ca8e796bd337df2((Kind)1));
				binding.CaptureSize(d.GetFooter().ffyt());
				binding.ApplyAnchors(d.GetFooter().ffyt());
			}
			else
			{
				binding.Target = new NodeOptions(a, scope.__n4dd7aadc9ca8e796bd337df2((Kind)(f ? 4 : 2)));
				// Without ffyr, the size and margins come from ffyq or ffyp by f.
				if (d.GetFooter().ffyr() == null)
				{
					binding.CaptureSize(f ? d.GetFooter().ffyq() : d.GetFooter().ffyp());
					binding.ApplyAnchors(f ? d.GetFooter().ffyq() : d.GetFooter().ffyp());
				}
				else
				{
					binding.CaptureSize(d.GetFooter().ffyr());
					binding.ApplyAnchors(d.GetFooter().ffyr());
				}
			}
		}

		// The element is bound at the origin with the resolved size, and dyok and dyom then
		// receive the width and height.
		IPageList gs = ElementFactory10.CreateReader(g, binding.Target);
		FilterLengthExtensions.ApplyBoundsPair((IPropertySet)gs, Tuple.Create((CssValue)binding.TargetWidth, (CssValue)binding.TargetHeight));
		gs.Horizontal((CssValue)0);
		gs.Vertical((CssValue)0);
		dyok(gs, e, binding.TargetWidth);
		dyom(gs, e, binding.TargetHeight);
		return gs;
	}

	/// <summary>
	/// Returns a lazy sequence; no cell is built until the caller enumerates it.
	/// </summary>
	public static IEnumerable<IPageList> CreateSequence(DomDocument a, TextLayoutEngine3 b, IPropertySet c, List<IPageList> d, PlotSurface e)
	{
		CellEnumerator sequence = new CellEnumerator();
		sequence.Host = b;
		sequence.Session = a;
		sequence.Surface = e;
		sequence.Pages = d;
		sequence.Shape = c;
		return sequence;
	}

	/// <summary>
	/// Builds the page for cell b from Host.Results[b] and stores the context for cell b+1. The
	/// name is dropped from the request when the source value matches the orientation (afnm when
	/// vertical, afnt otherwise), then restored on the next source. The next context has the
	/// opposite orientation and a cloned history.
	/// </summary>
	public static Tuple<IPageList, TreeNode7> BuildCell(DomDocument a, int b, TextLayoutEngine3 c, IPropertySet d, PlotSurface e)
	{
		List<TextLayoutContext> contexts = c.Results;
		TextLayoutContext current = contexts[b];
		TreeNode7 style = current.GetStyle();
		SourceReference source = current.GetLayout();
		bool vertical = current.GetIsVertical();
		RevisionHistory metrics = current.GetMetrics();
		FeatureFlags2 options = current.GetOptions();
		RevisionHistory history = metrics.Clone();
		string name = source.GetName();
		bool isFirst = b == 0;
		bool dropName = (source.GetSource() == (CssValue3)ValueCatalog.Palette.afnm & vertical) || (source.GetSource() == (CssValue3)ValueCatalog.Palette.afnt && !vertical);
		if (dropName)
		{
			name = null;
		}

		RequestOptions request = new RequestOptions(vertical ? StringDecoder2.GetString(1580719903) : StringDecoder2.GetString(1580725851), dropName, isFirst, name);
		Tuple<IPageList, TreeNode7, SourceReference> built = dyop(a, c, d, request, vertical, style, b + 1, history, e);
		IPageList page = built.Item1;
		TreeNode7 nextStyle = built.Item2;
		SourceReference nextSource = built.Item3;
		if (dropName)
		{
			nextSource.SetName(source.GetName());
		}

		vertical = !vertical;
		bool changed;
		if (b + 1 >= contexts.Count)
		{
			changed = true;
		}
		else
		{
			TextLayoutContext next = contexts[b + 1];
			// The stored next context counts as changed when it is missing or any of its style,
			// layout, orientation or metrics differs by reference from what was just produced; a
			// change replaces its flags with fresh ones.
			changed = !ReferenceEquals(next.GetStyle(), nextStyle) || !ReferenceEquals(next.GetLayout(), nextSource) || next.GetIsVertical() != vertical || !ReferenceEquals(next.GetMetrics(), history);
		}

		if (changed)
		{
			options = new FeatureFlags2(false, false);
		}

		TextLayoutContext following = new TextLayoutContext(nextStyle, nextSource, vertical, history, options);
		if (b + 1 >= contexts.Count)
		{
			contexts.Add(following);
		}
		else
		{
			// Replacing an existing context turns its trace flag on, which makes
			// CellEnumerator.MoveNext rebuild that cell rather than reuse the cached page.
			options.SetTraceEnabled(true);
			contexts[b + 1] = following;
		}

		// A null second item tells CellEnumerator there are no more cells.
		return Tuple.Create(page, nextStyle);
	}

	/// <summary>
	/// Turns a page-size value into a width and height pair, or null for afnf. A list whose first
	/// item has primitive type 23 is read as keywords: afzm swaps width and height, afzn keeps
	/// them, any other item picks a named size, and afzp is the default. Otherwise the first one or
	/// two items are lengths, and a single length gives a square.
	/// </summary>
	private static Tuple<Amount, Amount> ParsePageSize(CssValue3 a)
	{
		if (a == (CssValue3)ValueCatalog.Palette.afnf)
		{
			return null;
		}

		CssValueList list = (CssValueList)a;
		if (((CssPrimitiveValue)list[0]).PrimitiveType == 23)
		{
			bool portrait = true;
			Tuple<Amount, Amount> size = null;
			foreach (CssValue3 item in list)
			{
				if (item == (CssValue3)ValueCatalog.Palette.afzm)
				{
					portrait = false;
				}
				else if (item == (CssValue3)ValueCatalog.Palette.afzn)
				{
					portrait = true;
				}
				else
				{
					size = GetNamedPageSizes()[item];
				}
			}

			if (size == null)
			{
				size = GetNamedPageSizes()[(CssValue3)ValueCatalog.Palette.afzp];
			}

			if (portrait)
			{
				return size;
			}

			return Tuple.Create(size.Item2, size.Item1);
		}

		Amount width = ToAmount((CssPrimitiveValue)list[0]);
		if (width == null)
		{
			return null;
		}

		Amount height = list.Length > 1 ? ToAmount((CssPrimitiveValue)list[1]) : width;
		if (height == null)
		{
			return null;
		}

		return Tuple.Create(width, height);
	}

	/// <summary>
	/// Builds a new dictionary on each call; each value is a width then height pair, and an
	/// orientation keyword swaps them.
	/// </summary>
	private static Dictionary<CssValue3, Tuple<Amount, Amount>> GetNamedPageSizes()
	{
		return new Dictionary<CssValue3, Tuple<Amount, Amount>>
		{
			{ (CssValue3)ValueCatalog.Palette.afzo, Tuple.Create(Measurement.CreateHzmSecond(148d), Measurement.CreateHzmSecond(210d)) },
			{ (CssValue3)ValueCatalog.Palette.afzp, Tuple.Create(Measurement.CreateHzmSecond(210d), Measurement.CreateHzmSecond(297d)) },
			{ (CssValue3)ValueCatalog.Palette.afzq, Tuple.Create(Measurement.CreateHzmSecond(297d), Measurement.CreateHzmSecond(420d)) },
			{ (CssValue3)ValueCatalog.Palette.afzr, Tuple.Create(Measurement.CreateHzmSecond(176d), Measurement.CreateHzmSecond(250d)) },
			{ (CssValue3)ValueCatalog.Palette.afzs, Tuple.Create(Measurement.CreateHzmSecond(250d), Measurement.CreateHzmSecond(353d)) },
			{ (CssValue3)ValueCatalog.Palette.afzt, Tuple.Create(Measurement.CreateHzmFourth(8.5), Measurement.CreateHzmFourth(11d)) },
			{ (CssValue3)ValueCatalog.Palette.afzu, Tuple.Create(Measurement.CreateHzmFourth(8.5), Measurement.CreateHzmFourth(14d)) },
			{ (CssValue3)ValueCatalog.Palette.afzv, Tuple.Create(Measurement.CreateHzmFourth(11d), Measurement.CreateHzmFourth(17d)) }
		};
	}

	/// <summary>
	/// Maps the value's primitive type to a Measurement factory with the same number; types other
	/// than 6, 7, 8 and 9 use the same factory as type 5.
	/// </summary>
	private static Amount ToAmount(CssPrimitiveValue a)
	{
		float value = a.GetFloatValue(a.PrimitiveType);
		switch (a.PrimitiveType)
		{
			case 5:
				return Measurement.CreateHzmSeventh(value);
			case 9:
				return Measurement.CreateHzmSixth(value);
			case 6:
				return Measurement.CreateHzmFirst(value);
			case 7:
				return Measurement.CreateHzmSecond(value);
			case 8:
				return Measurement.CreateHzmFourth(value);
			default:
				return Measurement.CreateHzmSeventh(value);
		}
	}

	/// <summary>
	/// Holds the NodeOptions, width and height that BuildStyledItem builds up; ApplyAnchors and
	/// ApplyMargins write into Target, so Target must be set before either is called.
	/// </summary>
	private sealed class StyleBinding
	{
		public float TargetWidth;
		public float TargetHeight;
		public NodeOptions Target;

		internal void CaptureSize(PageLayout2 a)
		{
			// ccuy supplies the width and ccuw the height, both converted to TagKind.Option14.
			TargetWidth = (float)a.GetPageSize().ccuy().ConvertTo(TagKind.Option14);
			TargetHeight = (float)a.GetPageSize().ccuw().ConvertTo(TagKind.Option14);
		}

		/// <summary>
		/// Copies each layout margin not flagged by cagx into Target: eoej to dybv, eoef to dybx,
		/// eoed to dybr, eoeh to dybt.
		/// </summary>
		internal void ApplyAnchors(PageLayout2 a)
		{
			if (a.GetMargins() == null)
			{
				return;
			}

			if (!a.GetMargins().eoej().cagx())
			{
				Target.dybv((CssValue)(float)a.GetMargins().eoej().cagu().ConvertTo(TagKind.Option14));
			}

			if (!a.GetMargins().eoef().cagx())
			{
				Target.dybx((CssValue)(float)a.GetMargins().eoef().cagu().ConvertTo(TagKind.Option14));
			}

			if (!a.GetMargins().eoed().cagx())
			{
				Target.dybr((CssValue)(float)a.GetMargins().eoed().cagu().ConvertTo(TagKind.Option14));
			}

			if (!a.GetMargins().eoeh().cagx())
			{
				Target.dybt((CssValue)(float)a.GetMargins().eoeh().cagu().ConvertTo(TagKind.Option14));
			}
		}

		/// <summary>
		/// Like ApplyAnchors, but a margin is copied only when the matching declaration value b[i]
		/// has the CSS text for key 1580706923; the other margins keep the declaration's value.
		/// </summary>
		internal void ApplyMargins(PageLayout2 a, CssValue3[] b)
		{
			if (a.GetMargins() == null)
			{
				return;
			}

			if (!a.GetMargins().eoej().cagx() && b[0].CSSText == StringDecoder2.GetString(1580706923))
			{
				Target.dybv((CssValue)(float)a.GetMargins().eoej().cagu().ConvertTo(TagKind.Option14));
			}

			if (!a.GetMargins().eoed().cagx() && b[1].CSSText == StringDecoder2.GetString(1580706923))
			{
				Target.dybr((CssValue)(float)a.GetMargins().eoed().cagu().ConvertTo(TagKind.Option14));
			}

			if (!a.GetMargins().eoef().cagx() && b[2].CSSText == StringDecoder2.GetString(1580706923))
			{
				Target.dybx((CssValue)(float)a.GetMargins().eoef().cagu().ConvertTo(TagKind.Option14));
			}

			if (!a.GetMargins().eoeh().cagx() && b[3].CSSText == StringDecoder2.GetString(1580706923))
			{
				Target.dybt((CssValue)(float)a.GetMargins().eoeh().cagu().ConvertTo(TagKind.Option14));
			}
		}
	}

	/// <summary>
	/// Layout axis read from Front (size) and Acceleration and Friction (margins), with four more
	/// item values summed into the fixed offset.
	/// </summary>
	private sealed class BoxLayout : LayoutNode
	{
		private float? minSize;
		private float? maxSize;

		public BoxLayout(TextLayoutEngine3 a, IPropertySet b)
		{
			SetContext(a);
			SetItem(b);
			SetSize(b.Front());
			SetStart(b.Acceleration());
			SetEnd(b.Friction());
			SetOffset(b.Span() + b.Cursor() + b.Size() + b.__ncca1738c094a2355be93320d());
			minSize = default(float?);
			maxSize = default(float?);
		}

		public override void ApplyLayout()
		{
			GetItem().Front(GetSize());
			GetItem().Acceleration(GetStart());
			GetItem().Friction(GetEnd());
		}

		/// <summary>
		/// Minimum and maximum widths are measured on first use and cached for the node's lifetime,
		/// so later changes to the item are not seen.
		/// </summary>
		public override float GetMinSize()
		{
			if (!minSize.HasValue)
			{
				minSize = LayoutCalculator.MeasureMinWidth(GetContext(), GetItem(), false);
			}

			return minSize.Value;
		}

		public override float GetMaxSize()
		{
			if (!maxSize.HasValue)
			{
				maxSize = LayoutCalculator.MeasureMaxWidth(GetContext(), GetItem(), false);
			}

			return maxSize.Value;
		}
	}

	/// <summary>
	/// One item's axis as editable values; the Set calls change only this node until ApplyLayout
	/// copies them back. An Inherit value marks a part still to be solved.
	/// </summary>
	private abstract class LayoutNode
	{
		private TextLayoutEngine3 context;
		private IPropertySet item;
		private CssValue start;
		private CssValue end;
		private CssValue size;
		private CssValue offset;

		public abstract void ApplyLayout();

		public abstract float GetMinSize();

		public abstract float GetMaxSize();

		public TextLayoutEngine3 GetContext()
		{
			return context;
		}

		protected void SetContext(TextLayoutEngine3 a)
		{
			context = a;
		}

		public IPropertySet GetItem()
		{
			return item;
		}

		protected void SetItem(IPropertySet a)
		{
			item = a;
		}

		public CssValue GetStart()
		{
			return start;
		}

		public void SetStart(CssValue a)
		{
			start = a;
		}

		public CssValue GetEnd()
		{
			return end;
		}

		public void SetEnd(CssValue a)
		{
			end = a;
		}

		public CssValue GetSize()
		{
			return size;
		}

		public void SetSize(CssValue a)
		{
			size = a;
		}

		public CssValue GetOffset()
		{
			return offset;
		}

		public void SetOffset(CssValue a)
		{
			offset = a;
		}

		/// <summary>
		/// Outer size counts the offset and both margins but not the size; GetOuterEnd adds the
		/// size.
		/// </summary>
		public CssValue GetOuterSize()
		{
			return GetOffset() + GetStart() + GetEnd();
		}

		public CssValue GetOuterEnd()
		{
			return GetOuterSize() + GetSize();
		}

		/// <summary>
		/// When the size is still Inherit, the measured minimum stands in, so unsized items can be
		/// budgeted; GetMaximumOuterSize does the same with the maximum.
		/// </summary>
		public float GetMinimumOuterSize()
		{
			CssValue outer = GetOuterSize();
			CssValue current = GetSize();
			CssValue used = current.IsInherit() ? (CssValue)GetMinSize() : GetSize();
			return (float)(outer + used);
		}

		public float GetMaximumOuterSize()
		{
			CssValue outer = GetOuterSize();
			CssValue current = GetSize();
			CssValue used = current.IsInherit() ? (CssValue)GetMaxSize() : GetSize();
			return (float)(outer + used);
		}

		/// <summary>
		/// Clamps a to [GetMinSize, GetMaxSize]; if the minimum exceeds the maximum, the maximum
		/// wins because Math.Min is applied last.
		/// </summary>
		public void ClampSize(float a)
		{
			SetSize((CssValue)Math.Min(Math.Max(GetMinSize(), a), GetMaxSize()));
		}
	}

	private sealed class CellMeasurer
	{
		public SpriteDecorator Span;
		public LayoutArgs Context;

		/// <summary>
		/// Builds a style from Context.Style for the span's primary target when a style is present,
		/// otherwise passes null, and returns LayoutEngine.cbbx's measurement of page a.
		/// </summary>
		internal float MeasureWith(IPageList a)
		{
			IPropertySet container = Context.Container;
			IPropertySet target = Span.GetPrimaryTarget();
			TextLayoutEngine3 host = Context.Host;
			IPageList parent = Context.Parent;
			TreeNode7 style = Context.Style != null ? Context.Style.Build(Context.Container, Span.GetPrimaryTarget(), new int[0]) : null;
			return LayoutEngine.cbbx(container, target, host, parent, a, style);
		}
	}

	/// <summary>
	/// Layout axis read from Host (size) and Mass and Depth (margins), which BuildTickLabels reads
	/// as the top and bottom extents. Its bounds are fixed at 0 and 1e6, so ClampSize hardly limits
	/// it.
	/// </summary>
	private sealed class UnboundedLayout : LayoutNode
	{
		public UnboundedLayout(TextLayoutEngine3 a, IPropertySet b)
		{
			SetContext(a);
			SetItem(b);
			SetSize(b.Host());
			SetStart(b.Mass());
			SetEnd(b.Depth());
			SetOffset(b.Ratio() + b.Step() + b.Skew() + b.Origin());
		}

		public override void ApplyLayout()
		{
			// Tint is replaced by a copy with only Value03 and dcoi changed, keeping its other
			// fields.
			GetItem().Host(GetSize());
			GetItem().Tint(new ValueRecord3(GetItem().Tint())
			{
				Value03 = GetStart(),
				dcoi = GetEnd()
			});
		}

		public override float GetMinSize()
		{
			return 0f;
		}

		public override float GetMaxSize()
		{
			return 1e6f;
		}
	}

	[Serializable]
	private sealed class Predicates
	{
		public static Func<CssValue, bool> NonZeroFilter;
		public static Func<CssValue, float> ToFloatSelector;
		public static Func<CssValue, bool> IsZeroFilter;
		public static Func<IInputSource2, bool> LabelFilter;
		public static Func<IInputSource2, float, Tuple<IInputSource2, float>> LabelOffsetSelector;
		public static Func<IPropertySet, bool> KindFilter;
		public static Func<TextLayoutContext, IEnumerable<string>> LabelNamesSelector;
		public static Func<TextLayoutContext, IEnumerable<int>> LabelIndexSelector;
		public static readonly Predicates Instance = new Predicates();

		/// <summary>
		/// True for any value that is not Inherit; ArrangeSlot uses it to pick the parts that are
		/// already set.
		/// </summary>
		internal bool IsNotZero(CssValue a)
		{
			return !a.IsInherit();
		}

		internal bool IsZero(CssValue a)
		{
			return a.IsInherit();
		}

		/// <summary>
		/// True when the context value for the item's dxxk style has axcw equal to ActionKey008.
		/// </summary>
		internal bool IsMatchingKind(IPropertySet a)
		{
			return Accessors.GetContextValue(a.Style().dxxk()).axcw.Equals(Config2.ActionKeys.ActionKey008);
		}

		internal IEnumerable<string> GetLabels(TextLayoutContext a)
		{
			return a.GetOptions().Tags;
		}

		internal IEnumerable<int> GetIndices(TextLayoutContext a)
		{
			return a.GetOptions().Codes;
		}
	}

	/// <summary>
	/// Captures the orientation and host so CreateLayoutNode can be passed to Select as a method
	/// group.
	/// </summary>
	private sealed class LayoutFactory
	{
		public bool isReversed;
		public TextLayoutEngine3 host;

		internal LayoutNode CreateLayoutNode(IInputSource2 a)
		{
			if (isReversed)
			{
				return new UnboundedLayout(host, a);
			}

			return new BoxLayout(host, a);
		}
	}

	/// <summary>
	/// Shared state for building one page's labels; Created collects every label to be arranged, in
	/// the order rows and corners are added.
	/// </summary>
	private sealed class TickBuilder
	{
		public DomDocument Session;
		public RevisionHistory Options;
		public TextLayoutEngine3 Host;
		public IPageList Parent;
		public Func<string, Tuple<CssValue, CssValue>, IInputSource2> CreateLabel;
		public List<IInputSource2> Created;

		internal IInputSource2 CreateLabelItem(string a, Tuple<CssValue, CssValue> b)
		{
			// The name's first character is skipped when looking up the style declaration.
			CssStyleDeclaration declaration = ((IFontCatalog2)((DocumentSession2)Session.Context).GetRenderState()).GetGlyphByName(Session, a.Substring(1));
			Element6 element = Session.CreateElementNS(Config2.MarkerKeys.MarkerKey1.gfct(), StringDecoder2.GetString(1580288113));
			IResourceScope scope = (IResourceScope)Accessors.GetState(element);
			scope.SetNode(declaration);
			NodeOptions options = new NodeOptions(element, (NodeOptions)null);
			FilterStyleRules(options, a);
			IInputSource2 label = ElementFactory10.CreateDeclaration(a, options);
			ReadOnlyCollection<DimensionBase> dimensions = options.dyjg();
			// The label is flagged according to whether the options carry any dimensions;
			// IsLocked2 below decides between full content and an empty box.
			label.__n2bdb7917c38be778864ececb(dimensions.Count != 0);
			if (label.IsLocked2())
			{
				// Content conversion works on a cloned history with a new path level, so counters
				// updated for this label stay out of Options.
				RevisionHistory copied = Options.Clone();
				List<int> revisionIds = copied.revisionIds;
				Dictionary<string, List<int>> namedRevisions = copied.namedRevisions;
				copied.pathHistory.Add(new List<string>());
				HtmlConverter.UpdateListCounters(copied, label.Style());
				label.Extent(HtmlConverter.ConvertChildNodes(label.Style(), label, revisionIds, namedRevisions, Host.Input, Host.GetActiveContext(), Host, Parent, Host.GetOptions()));
				label = (IInputSource2)HtmlConverter.NormalizeInlineContent(label, Host.GetOptions());
				TextRunBuilder runBuilder = new TextRunBuilder();
				runBuilder.Visit(label);
				HtmlConverter.TrimCollapsibleWhitespace(label);
			}

			FilterLengthExtensions.ApplyBoundsPair(label, b);
			// Labels that are not locked are shrunk to zero size with Write called for all four
			// sides, and are skipped later by AddTickRow and AddLabel.
			if (!label.IsLocked2())
			{
				CssValue zero;
				label.Host(zero = (CssValue)0);
				label.Front(zero);
				foreach (Direction3 side in new Direction3[] { (Direction3)0, (Direction3)1, (Direction3)2, (Direction3)3 })
				{
					label.Write(side);
				}
			}

			scope.__n4b5bdd632becd37f255e08a2();
			return label;
		}

		/// <summary>
		/// Builds one edge row of three labels sized by LayoutPair along the row's length and
		/// arranged by ArrangeSlot across its thickness. b true means a vertical row, where Range
		/// is (thickness, length); otherwise Range is (length, thickness). d and e are the row's
		/// origin.
		/// </summary>
		internal void AddTickRow(string a, bool b, Tuple<CssValue, CssValue> c, CssValue d, CssValue e)
		{
			LabelContext context = new LabelContext();
			context.Owner = this;
			context.RowName = a;
			context.Range = c;
			CssValue thickness = default(CssValue);
			CssValue available = default(CssValue);
			string[] names;
			if (b)
			{
				names = new string[] { StringDecoder2.GetString(1580697898), StringDecoder2.GetString(1580691475), StringDecoder2.GetString(1580719880) };
				thickness = context.Range.Item1;
				available = context.Range.Item2;
			}
			else
			{
				names = new string[] { StringDecoder2.GetString(1580725851), StringDecoder2.GetString(1580718322), StringDecoder2.GetString(1580719903) };
				available = context.Range.Item1;
				thickness = context.Range.Item2;
			}

			List<IInputSource2> labels = names.Select(context.FormatLabel).ToList();
			// A row with no locked label adds nothing to Created.
			if (!labels.Any(x => x.IsLocked2()))
			{
				return;
			}

			LayoutPair(Host, labels, b, available);
			// Weights 0, 0.5 and 1 put the three labels at the start, centre and end of the free
			// length. Example: length 300, label length 60, weight 0.5: offset = 0.5 * 240 = 120.
			foreach (Tuple<IInputSource2, float> data in labels.Zip(new float[] { 0f, 0.5f, 1f }, (s, v) => Tuple.Create(s, v)))
			{
				IInputSource2 u = data.Item1;
				float weight = data.Item2;
				if (u.IsLocked2())
				{
					u.Horizontal(d);
					u.Vertical(e);
					if (b)
					{
						u.Vertical(u.__nd5cdef89743329e16fdd38af() + (CssValue)weight * (available - u.Velocity2()));
					}
					else
					{
						u.Horizontal(u.Horizontal() + (CssValue)weight * (available - u.Weight()));
					}

					// The cross axis uses the opposite node type from the row, and two of the row
					// names ask ArrangeSlot to reopen the start margin instead of the end margin.
					ArrangeSlot(Host, u, thickness, !b, context.RowName == StringDecoder2.GetString(1580697898) || context.RowName == StringDecoder2.GetString(1580725851));
					Created.Add(u);
				}
			}
		}

		/// <summary>
		/// Corner label sized b by c at (d, e); it is solved vertically within c and horizontally
		/// within b.
		/// </summary>
		internal void AddLabel(string a, CssValue b, CssValue c, CssValue d, CssValue e)
		{
			IInputSource2 f = CreateLabel(a, Tuple.Create(b, c));
			if (!f.IsLocked2())
			{
				return;
			}

			f.Horizontal(d);
			f.Vertical(e);
			ArrangeSlot(Host, f, c, true, a.Contains(StringDecoder2.GetString(1580697898)));
			ArrangeSlot(Host, f, b, false, a.Contains(StringDecoder2.GetString(1580725851)));
			Created.Add(f);
		}

		internal IPropertySet CreateShape(IInputSource2 a)
		{
			return ComposeGroup(Host, Parent, a);
		}
	}

	/// <summary>
	/// Bundles the arguments that CreateContent passes on to LayoutArranger2.cubj.
	/// </summary>
	private sealed class LayoutArgs
	{
		public TextLayoutEngine3 Host;
		public IPropertySet Shape;
		public float Scale;
		public TreeNode7 Style;
		public IPageList Parent;
		public bool PreserveAspect;
		public List<SpriteDecorator> LeftSpans;
		public List<SpriteDecorator> RightSpans;
		public List<CssValue> Offsets;
		public IPropertySet Container;

		internal RenderContext3 CreateContent()
		{
			return LayoutArranger2.cubj(Host, Shape, (CssValue)Scale, Style, Parent, PreserveAspect, LeftSpans, LeftSpans, RightSpans, Offsets);
		}
	}

	private sealed partial class CellEnumerator : IEnumerable<IPageList>, IEnumerable, IEnumerator<IPageList>, IEnumerator, IDisposable
	{
		private enum CellEnumeratorState
		{
			Ready = 0,
			Created = 1,
			Finished = 2,
			Running = 3,
			Yielded = 4
		}

		private CellEnumeratorState state;
		private readonly int threadId;
		private IPageList current;
		private int index;
		private TreeNode7 nextStyle;
		public DomDocument Session;
		public TextLayoutEngine3 Host;
		public IPropertySet Shape;
		public List<IPageList> Pages;
		public PlotSurface Surface;

		/// <summary>
		/// threadId is recorded so GetEnumerator only reuses this instance on the thread that
		/// created it.
		/// </summary>
		private CellEnumerator(CellEnumeratorState a)
		{
			state = a;
			threadId = Thread.CurrentThread.ManagedThreadId;
		}

		/// <summary>
		/// An instance in state Created on its own thread becomes the enumerator itself; any other
		/// case gets a fresh instance with the same inputs, so each enumeration keeps its own
		/// index.
		/// </summary>
		public IEnumerator<IPageList> GetEnumerator()
		{
			CellEnumerator enumerator;
			if (state == CellEnumeratorState.Created && threadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = CellEnumeratorState.Ready;
				enumerator = this;
			}
			else
			{
				enumerator = new CellEnumerator(CellEnumeratorState.Ready);
			}

			enumerator.Session = Session;
			enumerator.Host = Host;
			enumerator.Shape = Shape;
			enumerator.Pages = Pages;
			enumerator.Surface = Surface;
			return enumerator;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Each call yields one cell; the loop moves from Yielded back to Running, so one call
		/// advances index and produces the next cell. The cancellation token is checked on every
		/// pass.
		/// </summary>
		public bool MoveNext()
		{
			if (state == CellEnumeratorState.Ready)
			{
				state = CellEnumeratorState.Running;
			}

			if (state == CellEnumeratorState.Finished)
			{
				return false;
			}

			while (true)
			{
				Host.GetOptions().gocf().ThrowIfCancellationRequested();
				if (state == CellEnumeratorState.Running)
				{
					FeatureFlags2 flags = Host.Results[index].GetOptions();
					// A cached page is reused only when one exists at index and the context's
					// trace and metrics flags are off; otherwise the flags and tag lists are
					// cleared and the cell is rebuilt.
					if (Pages.Count == 0 || index >= Pages.Count || flags.IsTraceEnabled() || flags.IsMetricsEnabled())
					{
						flags.SetTraceEnabled(false);
						flags.SetMetricsEnabled(false);
						flags.Tags = new List<string>();
						flags.Codes = new List<int>();
						Tuple<IPageList, TreeNode7> cell = BuildCell(Session, index, Host, Shape, Surface);
						IPageList page = cell.Item1;
						nextStyle = cell.Item2;
						current = page;
						state = CellEnumeratorState.Yielded;
						return true;
					}

					// For a cached page, the next style comes from the stored context at index+1,
					// which BuildCell stored when that page was built.
					nextStyle = Host.Results[index + 1].GetStyle();
					current = Pages[index];
					state = CellEnumeratorState.Yielded;
					return true;
				}

				if (state == CellEnumeratorState.Yielded)
				{
					index++;
					// A null next style ends the sequence and trims Host.Results to index+1
					// entries. Example: after yielding cell 2, index becomes 3 and entries 0 to 3
					// are kept, including the context BuildCell added for cell 3.
					if (nextStyle == null)
					{
						Host.Results = Host.Results.Take(index + 1).ToList();
						state = CellEnumeratorState.Finished;
						break;
					}

					state = CellEnumeratorState.Running;
				}
			}

			state = CellEnumeratorState.Finished;
			return false;
		}

		/// <summary>
		/// Reset is not supported; call GetEnumerator again to start over.
		/// </summary>
		public void Reset()
		{
			throw new NotSupportedException();
		}

		public IPageList Current
		{
			get
			{
				return current;
			}
		}

		object IEnumerator.Current
		{
			get
			{
				return Current;
			}
		}
	}

	/// <summary>
	/// Gives each label in a row its full name, built from the row name and the slot name, and the
	/// row's size pair.
	/// </summary>
	private sealed class LabelContext
	{
		public string RowName;
		public Tuple<CssValue, CssValue> Range;
		public TickBuilder Owner;

		internal IInputSource2 FormatLabel(string a)
		{
			return Owner.CreateLabel(string.Format(StringDecoder2.GetString(1580288025), RowName, a), Range);
		}
	}
}
