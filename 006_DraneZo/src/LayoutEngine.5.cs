/// <summary>
/// Computes one owner node's size and offsets along the axis chosen by the BoundsSpecified
/// argument: Width reads the owner's gomu/gomy/gona values and the session's Background(), Height
/// reads gomw/gonc/gone and Clip(). AddItemPair fills two deduplicated TrackItem lists, and the
/// measuring code picks one of them per axis. ArrangeItems settles the owner's stored size, calling
/// MeasureContent only when overflow settings and bounds allow, and writes it back. MeasureExtent
/// runs layout passes for non-leaf owners on an opened copy. ComputeStartOffset and MeasureContent
/// build on ComputeBaseOffset, and ComputeEndOffset builds on ComputeExtent.
/// </summary>
internal sealed class LayoutEngine
{
	/// <summary>
	/// GetItemsFor returns primaryItems for side 0 and secondaryItems otherwise; ArrangeItems tests
	/// primaryItems for Width and secondaryItems for Height, while MeasureContent reads
	/// secondaryItems for Width and primaryItems for Height.
	/// </summary>
	private System.Collections.Generic.List<TrackItem> secondaryItems;
	private System.Collections.Generic.List<TrackItem> primaryItems;
	/// <summary>
	/// Feeds ComputeStartOffset, and is ComputeBaseOffset's fallback when the owner's gomy()/gonc()
	/// value satisfies bpre().
	/// </summary>
	private LayoutLength leadingSpace;
	/// <summary>
	/// Combined into ComputeEndOffset, and it is ComputeExtent's height result when neither size
	/// nor limit is usable.
	/// </summary>
	private LayoutLength trailingSpace;
	/// <summary>
	/// Raised by AddItemPair on every call, even when both items were already present; nothing in
	/// this type lowers it.
	/// </summary>
	private bool needsRefresh;
	/// <summary>
	/// Set once by the constructor from the owner; ArrangeItems compares their ayte() against 1.
	/// </summary>
	private cvv widthBounds;
	private cvv heightBounds;
	private IElementNode3 owner;
	private mqd renderContext;
	public LayoutEngine(IElementNode3 node)
	{
		// The owner must be set first because the bounds below are read through GetOwner(); a null
		// node throws there.
		SetOwner(node);
		primaryItems = new System.Collections.Generic.List<TrackItem>();
		secondaryItems = new System.Collections.Generic.List<TrackItem>();
		SetWidthBounds(new cvv(GetOwner().__n93f775d9311eccc266068390().gowe(), GetOwner().__n93f775d9311eccc266068390().gowg()));
		SetHeightBounds(new cvv(GetOwner().__n93f775d9311eccc266068390().gowi(), GetOwner().__n93f775d9311eccc266068390().gowk()));
	}
	internal LayoutLength GetLeadingSpace()
	{
		return leadingSpace;
	}
	internal void SetLeadingSpace(LayoutLength value)
	{
		leadingSpace = value;
	}
	internal LayoutLength GetTrailingSpace()
	{
		return trailingSpace;
	}
	internal void SetTrailingSpace(LayoutLength value)
	{
		trailingSpace = value;
	}
	internal bool GetNeedsRefresh()
	{
		return needsRefresh;
	}
	internal void SetNeedsRefresh(bool value)
	{
		needsRefresh = value;
	}
	internal cvv GetWidthBounds()
	{
		return widthBounds;
	}
	internal void SetWidthBounds(cvv value)
	{
		widthBounds = value;
	}
	internal cvv GetHeightBounds()
	{
		return heightBounds;
	}
	internal void SetHeightBounds(cvv value)
	{
		heightBounds = value;
	}
	internal IElementNode3 GetOwner()
	{
		return owner;
	}
	private void SetOwner(IElementNode3 value)
	{
		owner = value;
	}
	internal mqd GetRenderContext()
	{
		return renderContext;
	}
	internal void SetRenderContext(mqd value)
	{
		renderContext = value;
	}
	public TrackItem[] GetItemsFor(ushort side)
	{
		// Any nonzero side selects secondaryItems; ToArray returns a new array, so callers cannot
		// change the lists through it.
		return ((side != 0) ? secondaryItems : primaryItems).ToArray();
	}
	public void AddItemPair(TrackItem first, TrackItem second)
	{
		SetNeedsRefresh(true);
		// Each list rejects duplicates on its own, checked with List.Contains, so one call may add
		// both items, one or neither.
		if (!primaryItems.Contains(first))
		{
			primaryItems.Add(first);
		}
		if (!secondaryItems.Contains(second))
		{
			secondaryItems.Add(second);
		}
	}

	public void ArrangeItems(LayoutContext context, BoundsSpecified dimension, IContentSession session, LayoutLength extent)
	{
		LayoutLength size = ((dimension == BoundsSpecified.Width) ? GetOwner().__n93f775d9311eccc266068390()
			.gomy() : GetOwner().__n93f775d9311eccc266068390()
			.gonc());
		LayoutLength available = ((dimension == BoundsSpecified.Width) ? session.Background() : session.Clip());
		// A size satisfying bprh() is resolved against the session's available length by
		// SizeMath.gndf and is never measured.
		if (size.bprh())
		{
			size = SizeMath.gndf(size, available);
		}
		else if (size.bpre())
		{
			if (dimension == BoundsSpecified.Width)
			{
				// Width is measured when gonr() is none of Scroll, Auto and Hidden, when the width
				// bounds' ayte() is at least 1 and some primary item's gzax() satisfies bpre(), or
				// when ayte() exceeds 1 and no primary item's gzbh() holds.
				if ((GetOwner().__n93f775d9311eccc266068390().gonr() != OverflowMode.Scroll && GetOwner().__n93f775d9311eccc266068390()
					.gonr() != OverflowMode.Auto && GetOwner().__n93f775d9311eccc266068390()
					.gonr() != OverflowMode.Hidden) || (GetWidthBounds().ayte() >= 1 && System.Linq.Enumerable.Any(primaryItems, (TrackItem item) => item.fvvf().gzax().bpre())) || (GetWidthBounds().ayte() > 1 && !System.Linq.Enumerable.Any(primaryItems, (TrackItem item) => item.fvvf().gzbh())))
				{
					size = MeasureContent(context, dimension, session, extent);
				}
			}
			else if ((GetOwner().__n93f775d9311eccc266068390().gont() != OverflowMode.Scroll && GetOwner().__n93f775d9311eccc266068390()
				.gont() != OverflowMode.Auto && GetOwner().__n93f775d9311eccc266068390()
				.gont() != OverflowMode.Hidden) || (GetHeightBounds().ayte() > 1 && System.Linq.Enumerable.Any(secondaryItems, (TrackItem item) => item.fvvf().gzax().bpre())) || (GetHeightBounds().ayte() > 1 && !System.Linq.Enumerable.Any(secondaryItems, (TrackItem item) => item.fvvf().gzbh())))
			{
				// Height follows the same rule with gont(), the height bounds and the secondary
				// items, except that both ayte() tests require more than 1.
				size = MeasureContent(context, dimension, session, extent);
			}
		}
		// A size that still satisfies bpre(), because measuring was skipped or returned such a
		// value, is replaced by LayoutLength.bpqr before being stored.
		if (size.bpre())
		{
			size = LayoutLength.bpqr;
		}
		if (dimension == BoundsSpecified.Width)
		{
			GetOwner().__n248e56fb79347e11bfded738(size);
		}
		else
		{
			GetOwner().Markers(size);
		}
	}

	public AlignMode ResolveAlignment(LayoutContainer container, BoundsSpecified dimension)
	{
		// The owner's own setting wins, and the container's value is used only when the owner's is
		// Auto, so the result can still be Auto; width pairs goxc with goxa, height pairs goww
		// with gowu.
		AlignMode alignment = AlignMode.Auto;
		if (dimension == BoundsSpecified.Width)
		{
			alignment = GetOwner().__n93f775d9311eccc266068390().goxc();
			if (alignment == AlignMode.Auto)
			{
				alignment = container.__n93f775d9311eccc266068390().goxa();
			}
		}
		else
		{
			alignment = GetOwner().__n93f775d9311eccc266068390().goww();
			if (alignment == AlignMode.Auto)
			{
				alignment = container.__n93f775d9311eccc266068390().gowu();
			}
		}
		return alignment;
	}

	public float MeasureExtent(BoundsSpecified dimension, IContentSession session, LayoutContainer container, LayoutContext context, LayoutLength extent, bool commit)
	{
		IElementNode3 node = GetOwner();
		// When the owner's gomu()/gomw() already satisfies bprr(), all measuring is skipped and
		// only the final combination with the owner's lengths is applied.
		LayoutLength size = ((dimension == BoundsSpecified.Width) ? node.__n93f775d9311eccc266068390().gomu() : node.__n93f775d9311eccc266068390()
			.gomw());
		LayoutLength available = ((dimension == BoundsSpecified.Width) ? session.Background() : session.Clip());
		AlignMode alignment = ResolveAlignment(container, dimension);
		// Non-leaf owners are opened as an IContentSession with their own Alignment(), and leaf
		// owners are cloned; only the non-leaf branch lays out this copy.
		IElementNode3 copy = ((!(node is ILeafNode)) ? ((IContentSession)node).Open(node.Alignment()) : node.Clone());
		if (!size.bprr())
		{
			LayoutLength content = LayoutLength.bpqs;
			LayoutLength value;
			if (node is ILeafNode)
			{
				ILeafNode leaf = (ILeafNode)node;
				value = node.__n93f775d9311eccc266068390().gone();
				// Both gone() and gonc() are resolved against session.Clip() whatever the
				// dimension, and are written onto the owner itself before it is measured.
				if (value.bprh())
				{
					node.__ncab82518e15d5d5e6ba41e89(SizeMath.gndf(node.__n93f775d9311eccc266068390().gone(), session.Clip()));
				}
				value = node.__n93f775d9311eccc266068390().gonc();
				if (value.bprh())
				{
					node.Markers(SizeMath.gndf(node.__n93f775d9311eccc266068390().gonc(), session.Clip()));
				}
				// Item1 is the measured node; each call gets three new empty PendingEntry lists.
				IElementNode3 measured = GroupLayout.gbru(context, leaf, session, null, (float)extent, true, new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>()).Item1;
				size = ((dimension == BoundsSpecified.Width) ? measured.Background() : measured.Clip());
				// Normal becomes Stretch when the leaf target's bxxx() has no value, and Stretch
				// replaces the measured size with the whole available length.
				if (!leaf.GetTarget().bxxx().HasValue && alignment == AlignMode.Normal)
				{
					alignment = AlignMode.Stretch;
				}
				if (alignment == AlignMode.Stretch)
				{
					size = available;
				}
			}
			else
			{
				if (dimension == BoundsSpecified.Height)
				{
					// The owner's Opacity takes blrl's percent value, or 0 when that is null;
					// content is the result's Clip() unless that satisfies bpre(), in which case
					// it is built from the result's Markers, Clip and Series.
					LayoutResult result = GroupLayout.gbrr(context, copy, extent, null, session, commit, new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<LayoutLength>());
					IElementNode3 resultNode = result.cwrf();
					if (resultNode != null)
					{
						node.Opacity(new float?(ValueResolver.blrl(resultNode, new LengthUnit[] { LengthUnit.Percent }).GetValueOrDefault()));
						value = resultNode.Clip();
						content = ((!value.bpre()) ? resultNode.Clip() : LayoutLength.bprb(resultNode.Markers(), LayoutLength.bprc(resultNode.Clip(), resultNode.Series())));
					}
					else
					{
						content = copy.Clip();
					}
					// The cwrl() entries, folded by gbsf, are added to the owner's existing
					// Image(), so each call that returns entries raises it again.
					if (result.cwrl().Count > 0)
					{
						node.Image(node.Image() + GroupLayout.gbsf(result.cwrl()));
					}
				}
				else
				{
					// The owner's Points() is filled from gmwj only when it satisfies bprn(), and
					// Lines() from gmwi only when it satisfies bprm(); content is then built from
					// these and the copy's Background().
					GroupLayout.gbsj(context, copy, session);
					value = node.Points();
					if (value.bprn())
					{
						node.__n417202e02e2559ddec9e58c1((LayoutLength)LayoutMath.gmwj(context, copy, false));
					}
					value = node.Lines();
					if (value.bprm())
					{
						node.__n248e56fb79347e11bfded738((LayoutLength)LayoutMath.gmwi(context, copy, false));
					}
					content = LayoutLength.bprb(node.Lines(), LayoutLength.bprc(copy.Background(), node.Points()));
				}
				// For Stretch, Auto or Normal, the size becomes the available length minus six
				// owner lengths: Ticks, Image, Tail, Bars, Footer and Stroke for height, and Axis,
				// Grid, Labels2, Callout, Border and Header for width.
				if (alignment == AlignMode.Stretch || alignment == AlignMode.Auto || alignment == AlignMode.Normal)
				{
					if (!content.bpre())
					{
						ItemMargins margins = node.Tooltip();
						if (dimension == BoundsSpecified.Width)
						{
							// Runs only when content does not satisfy bpre(); goqv()/goqx() decide
							// whether cogb/cogc receive free space for width, goqr()/goqt() decide
							// for cogd/coge in height, and the edited margins are handed back to
							// the owner.
							content = DistributeSpace(available, content, node.__n93f775d9311eccc266068390().goqv().bpre(), node.__n93f775d9311eccc266068390().goqx().bpre(), ref margins.cogb, ref margins.cogc);
						}
						else
						{
							content = DistributeSpace(available, content, node.__n93f775d9311eccc266068390().goqr().bpre(), node.__n93f775d9311eccc266068390().goqt().bpre(), ref margins.cogd, ref margins.coge);
						}
						node.__n481f2fb5bbd8dbaad4b4818e(margins);
					}
					size = available - ((dimension == BoundsSpecified.Height) ? (node.Ticks() + node.Image() + node.Tail() + node.Bars() + node.Footer() + node.Stroke()) : (node.Axis() + node.Grid() + node.Labels2() + node.Callout() + node.Border() + node.Header()));
				}
				else if (dimension == BoundsSpecified.Width)
				{
					// For other width alignments, the copy's gomu() is resolved against available
					// when it satisfies bprh(); otherwise the width is measured by gmwt within
					// available.
					value = copy.__n93f775d9311eccc266068390().gomu();
					if (value.bprh())
					{
						size = SizeMath.gndf(copy.__n93f775d9311eccc266068390().gomu(), (LayoutLength)(float)available);
					}
					else
					{
						size = (LayoutLength)LayoutMath.gmwt(context, copy, (float)available);
					}
				}
				else
				{
					size = content;
				}
			}
		}
		// Width is finally combined with the owner's Lines() and Points(), and height with
		// Markers() and Series(), before conversion to float.
		size = ((dimension == BoundsSpecified.Width) ? LayoutLength.bprb(node.Lines(), LayoutLength.bprc(size, node.Points())) : LayoutLength.bprb(node.Markers(), LayoutLength.bprc(size, node.Series())));
		return (float)size;
	}

	public static LayoutLength ComputeStartOffset(LayoutContext context, LayoutEngine engine, BoundsSpecified dimension, IContentSession session, LayoutLength extent, ushort side)
	{
		// The leading space is combined by bprc with the largest usable item gzaz(), then joined
		// to ComputeBaseOffset by bprb; e.g. usable values 10 and 30 give 30, and with no usable
		// item largest stays bpqt.
		LayoutLength offset = engine.GetLeadingSpace();
		LayoutLength baseOffset = ComputeBaseOffset(context, engine, dimension, session, extent);
		TrackItem[] items = engine.GetItemsFor(side);
		LayoutLength available = ((dimension == BoundsSpecified.Width) ? session.Background() : session.Clip());
		if (SequenceHelpers.HasElements(items))
		{
			System.Collections.Generic.List<float> sizes = new System.Collections.Generic.List<float>();
			foreach (TrackItem item in items)
			{
				// An item counts when its gzaz() satisfies bprr(), or when it satisfies bprh()
				// while available satisfies bprr(), in which case it is resolved against available
				// first.
				if (item.fvvf().gzaz().bprr())
				{
					sizes.Add((float)item.fvvf().gzaz());
				}
				else if (item.fvvf().gzaz().bprh() && available.bprr())
				{
					LayoutLength resolved = SizeMath.gndf(item.fvvf().gzaz(), available);
					sizes.Add((float)resolved);
				}
			}
			LayoutLength largest = LayoutLength.bpqt;
			if (SequenceHelpers.HasItems(sizes))
			{
				largest = (LayoutLength)System.Linq.Enumerable.Max(sizes);
			}
			if (largest.bprr())
			{
				offset = LayoutLength.bprc(largest, offset);
			}
		}
		return LayoutLength.bprb(baseOffset, offset);
	}

	public static LayoutLength ComputeEndOffset(LayoutContext context, LayoutEngine engine, BoundsSpecified dimension, IContentSession session, LayoutLength extent)
	{
		// ComputeExtent's result is combined with the trailing space through bprc.
		return LayoutLength.bprc(ComputeExtent(context, engine, dimension, session, extent), engine.GetTrailingSpace());
	}

	public static LayoutLength ComputeBaseOffset(LayoutContext context, LayoutEngine engine, BoundsSpecified dimension, IContentSession session, LayoutLength extent)
	{
		LayoutLength size = ((dimension == BoundsSpecified.Width) ? engine.GetOwner().__n93f775d9311eccc266068390()
			.gomu() : engine.GetOwner().__n93f775d9311eccc266068390()
			.gomw());
		LayoutLength minimum = ((dimension == BoundsSpecified.Width) ? engine.GetOwner().__n93f775d9311eccc266068390()
			.gomy() : engine.GetOwner().__n93f775d9311eccc266068390()
			.gonc());
		LayoutLength offset = LayoutLength.bpqr;
		if (size.bprr())
		{
			offset = size;
		}
		// The offset that reaches gmxj is the owner's gomy()/gonc() value when that does not
		// satisfy bpre(), and the leading space otherwise; when that value satisfies bprr(), it is
		// also joined in through bprb.
		if (!minimum.bpre())
		{
			offset = minimum;
		}
		else
		{
			offset = engine.GetLeadingSpace();
		}
		if (minimum.bprr())
		{
			offset = LayoutLength.bprb(offset, minimum);
		}
		return LayoutMath.gmxj(offset, engine.GetOwner(), dimension);
	}

	public static LayoutLength ComputeExtent(LayoutContext context, LayoutEngine engine, BoundsSpecified dimension, IContentSession session, LayoutLength extent)
	{
		IElementNode3 node = engine.GetOwner();
		LayoutLength size = ((dimension == BoundsSpecified.Width) ? node.__n93f775d9311eccc266068390().gomu() : node.__n93f775d9311eccc266068390()
			.gomw());
		LayoutLength limit = ((dimension == BoundsSpecified.Width) ? node.__n93f775d9311eccc266068390().gona() : node.__n93f775d9311eccc266068390()
			.gone());
		// A size satisfying bpre() is replaced by the gona()/gone() limit, unless that limit
		// satisfies bpre() or bprk(); then width comes from gmxe over the session, which must also
		// be an IElementNode3, and height comes from the trailing space.
		if (size.bpre())
		{
			if (limit.bpre() || limit.bprk())
			{
				size = ((dimension == BoundsSpecified.Width) ? ((LayoutLength)LayoutMath.gmxe(context, (IElementNode3)session)) : engine.GetTrailingSpace());
			}
			else
			{
				size = limit;
			}
		}
		return LayoutMath.gmxj(size, node, dimension);
	}

	public static LayoutLength ComputeAutoSize(LayoutContext context, BoundsSpecified dimension, IElementNode3 node, IFrameHost host, LayoutLength extent)
	{
		LayoutLength size = LayoutLength.bpqr;
		// Width is gmwj's result capped by context.duui().gjmt(); e.g. 500 against a cap of 300
		// gives 300.
		if (dimension == BoundsSpecified.Width)
		{
			size = (LayoutLength)LayoutMath.gmwj(context, node);
			size = (LayoutLength)System.Math.Min((float)size, context.duui().gjmt());
		}
		else
		{
			// Height lays out a copy: its gomx takes its own Clip(), any cogb/cogc margin
			// satisfying bpre() becomes 0, and gbrr runs with extent bpqt; a missing result node
			// gives bpqr.
			IElementNode3 copy = ((!(node is ILeafNode)) ? ((IContentSession)node).Open(node.Alignment()) : node.Clone());
			copy.__n93f775d9311eccc266068390().gomx(copy.Clip());
			ItemMargins margins = copy.Tooltip();
			if (margins.cogb.bpre())
			{
				margins.cogb = (LayoutLength)0;
			}
			if (margins.cogc.bpre())
			{
				margins.cogc = (LayoutLength)0;
			}
			copy.__n481f2fb5bbd8dbaad4b4818e(margins);
			GroupLayout.gbsj(context, copy, host);
			LayoutResult result = GroupLayout.gbrr(context, copy, LayoutLength.bpqt, null, host, true, new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<LayoutLength>());
			LayoutLength measured = ((result.cwrf() != null) ? ((LayoutLength)(float)result.cwrf().Clip()) : LayoutLength.bpqr);
			// Layout entries raise the copy's Image(), and the owner's Image() is then overwritten
			// with the copy's total.
			if (result.cwrl().Count > 0)
			{
				copy.Image(copy.Image() + GroupLayout.gbsf(result.cwrl()));
				node.Image(copy.Image());
			}
			size = (LayoutLength)LayoutMath.gmwy(node, true, measured, true, true, true);
		}
		return size;
	}

	public static LayoutLength ComputeMinSize(LayoutContext context, BoundsSpecified dimension, IElementNode3 node, IFrameHost host, LayoutLength extent)
	{
		LayoutLength size = LayoutLength.bpqr;
		if (dimension == BoundsSpecified.Width)
		{
			size = (LayoutLength)LayoutMath.gmwi(context, node);
			size = (LayoutLength)System.Math.Min((float)size, context.duui().gjmt());
		}
		else
		{
			IElementNode3 copy = ((!(node is ILeafNode)) ? ((IContentSession)node).Open(node.Alignment()) : node.Clone());
			// The copy takes the owner's gozl() as its anchor and, after gbsj, has gond set to
			// bpqr and gonf to bpqt before gbrr runs with the caller's extent; without a result
			// node the size stays bpqr.
			copy.Anchor(node.__n93f775d9311eccc266068390().gozl());
			GroupLayout.gbsj(context, copy, host);
			copy.__n93f775d9311eccc266068390().gond(LayoutLength.bpqr);
			copy.__n93f775d9311eccc266068390().gonf(LayoutLength.bpqt);
			LayoutResult result = GroupLayout.gbrr(context, copy, extent, null, host, true, new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<PendingEntry>(), new System.Collections.Generic.List<LayoutLength>());
			copy = result.cwrf();
			if (copy != null)
			{
				size = (LayoutLength)(float)copy.Clip();
			}
			size = (LayoutLength)LayoutMath.gmwy(node, true, size, true, true, true);
		}
		return size;
	}

	private static LayoutLength DistributeSpace(LayoutLength available, LayoutLength content, bool autoStart, bool autoEnd, ref LayoutLength start, ref LayoutLength end)
	{
		// Free space is available minus content, floored at 0, and is split evenly when both sides
		// are auto or given wholly to the one auto side; with neither side auto, start and end are
		// left unchanged. E.g. available 100 and content 60 give 20 to each side, or 40 to start
		// alone, while content 120 leaves free space at 0.
		LayoutLength free = available - content;
		if (free < (LayoutLength)0)
		{
			free = (LayoutLength)0;
		}
		if (autoStart && autoEnd)
		{
			LayoutLength half = free / (LayoutLength)2f;
			end = half;
			start = half;
		}
		else if (autoStart)
		{
			start = free;
		}
		else if (autoEnd)
		{
			end = free;
		}
		if ((autoStart && autoEnd) && content == (LayoutLength)0)
		{
			return (LayoutLength)0;
		}
		return content;
	}

	private LayoutLength MeasureContent(LayoutContext context, BoundsSpecified dimension, IContentSession session, LayoutLength extent)
	{
		// The starting size is the owner's gomy()/gonc() value when that does not satisfy bpre();
		// end is crossed over, using Series() for width and Points() for height.
		LayoutLength size = LayoutLength.bpqs;
		LayoutLength minimum = ((dimension == BoundsSpecified.Width) ? GetOwner().__n93f775d9311eccc266068390()
			.gomy() : GetOwner().__n93f775d9311eccc266068390()
			.gonc());
		LayoutLength end = LayoutLength.bpqs;
		LayoutLength value;
		if (dimension == BoundsSpecified.Width)
		{
			end = GetOwner().Series();
		}
		else
		{
			end = GetOwner().Points();
		}
		if (!minimum.bpre())
		{
			size = minimum;
		}
		// Otherwise the base offset is used, combined by bprc with end divided by gotl().fcys()
		// when that satisfies bpri() and end does not satisfy bpre().
		if (size.bpre())
		{
			size = ComputeBaseOffset(context, this, dimension, session, extent);
			value = GetOwner().__n93f775d9311eccc266068390().gotl()
				.fcys();
			if (value.bpri() && !end.bpre())
			{
				size = LayoutLength.bprc(size, end / GetOwner().__n93f775d9311eccc266068390()
					.gotl()
					.fcys());
			}
		}
		// Items whose gzaz() satisfies bpre() are skipped, and the largest remaining gzaz() is
		// combined into size by bprc.
		System.Collections.Generic.IEnumerable<TrackItem> setItems = System.Linq.Enumerable.Where((dimension == BoundsSpecified.Width) ? secondaryItems : primaryItems, (TrackItem item) => !item.fvvf().gzaz().bpre());
		LayoutLength largest = (System.Linq.Enumerable.Any(setItems) ? System.Linq.Enumerable.Max(setItems, (TrackItem item) => item.fvvf().gzaz()) : LayoutLength.bpqs);
		if (!largest.bpre())
		{
			size = LayoutLength.bprc(size, largest);
		}
		if (dimension == BoundsSpecified.Width)
		{
			// When both Background() and Points() satisfy bpre(), size is returned as is;
			// otherwise each one that does not is combined with size by bprc, and height does the
			// same with Clip() and Series().
			value = GetOwner().Background();
			if (value.bpre())
			{
				value = GetOwner().Points();
				if (value.bpre())
				{
					return size;
				}
			}
			value = GetOwner().Background();
			if (!value.bpre())
			{
				size = LayoutLength.bprc(GetOwner().Background(), size);
			}
			value = GetOwner().Points();
			if (!value.bpre())
			{
				size = LayoutLength.bprc(GetOwner().Points(), size);
			}
		}
		else if (dimension == BoundsSpecified.Height)
		{
			value = GetOwner().Clip();
			if (value.bpre())
			{
				value = GetOwner().Series();
				if (value.bpre())
				{
					return size;
				}
			}
			value = GetOwner().Clip();
			if (!value.bpre())
			{
				size = LayoutLength.bprc(GetOwner().Clip(), size);
			}
			value = GetOwner().Series();
			if (!value.bpre())
			{
				size = LayoutLength.bprc(GetOwner().Series(), size);
			}
		}
		return size;
	}
}
