/*
 * Lays out two columns of layers and merges them into one aligned sequence of change entries. The
 * constructor builds one AnnotationRenderer over the owner's azop element and one over its azoq
 * element. CollectNodes has each renderer collect its layers with a derived child style and folds
 * their blend, stroke and fill results into the parent style. MergeLayers then walks both lists in
 * step, emitting one sized entry per aligned range, with an EditGroup between ranges. FilterNodes
 * tags the entries, and the emit pass uses their DiffSpan index ranges to send the covered layers
 * back to each renderer inside one lineBox built by Resolve. The visitor callbacks record missing
 * edges, clips and fills, which Resolve and the emit pass read; ResetState clears them.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Lays out a left and a right column side by side and merges their layers
/// into a single aligned sequence of change entries.
/// </summary>
internal sealed class DiffMerger2 : ContainerBase2, IDrawingVisitor
{
	// Renderer of the left column
	private AnnotationRenderer leftRenderer;

	// Renderer of the right column
	private AnnotationRenderer rightRenderer;

	/// <summary>
	/// Built lazily by Resolve and filled through AddChildBlock. The emit pass sizes and finishes
	/// it, then sets it back to null so the next Resolve builds a fresh one.
	/// </summary>
	private LineBox lineBox;

	/// <summary>
	/// Kept from CollectNodes (left is replaced by FilterNodes); the emit pass indexes into these
	/// lists with DiffSpan ranges computed against them.
	/// </summary>
	private List<IShapeLayer> leftLayers;

	private List<IShapeLayer> rightLayers;

	/// <summary>
	/// The four missing flags are set only by the visitor callbacks when a null value arrives, read
	/// by Resolve, and cleared by ResetState.
	/// </summary>
	private bool primaryEdgeMissing;

	private bool secondaryEdgeMissing;

	private bool primaryClipMissing;

	private bool secondaryClipMissing;

	private IntVector3 primaryFill;

	private IntVector3 secondaryFill;

	/// <summary>
	/// Fill colors of the two child styles; MergeLayers folds each one in once its column is used
	/// up, so they must be set before MergeLayers runs.
	/// </summary>
	private ColorFlags2 leftFillColor;

	private ColorFlags2 rightFillColor;

	private int cachedIndex = -1;

	public DiffMerger2(ObjectElement element) : base(element)
	{
		InitLeftBuilder(element.azop());
		InitRightBuilder(element.azoq());
	}

	internal int GetCachedIndex()
	{
		return cachedIndex;
	}

	protected ObjectElement GetOwner()
	{
		return (ObjectElement)galu;
	}

	public void InitLeftBuilder(FrameSetElement element)
	{
		leftRenderer = new AnnotationRenderer(element);
		leftRenderer.__n1af2b36bf9e9d8b3adcc8f55(this);
	}

	public void InitRightBuilder(IFrameElement element)
	{
		rightRenderer = new AnnotationRenderer(element);
		rightRenderer.__n1af2b36bf9e9d8b3adcc8f55(this);
	}

	public override void Normalize()
	{
		// Both offsets come from the owner's azok values measured against this merger.
		fxjr = ((INumericValue2)GetOwner().azok().cgmd).Offset(this);
		fxjs = ((INumericValue2)GetOwner().azok().cgme).Offset(this);
	}

	private void ResetState()
	{
		primaryEdgeMissing = false;
		secondaryEdgeMissing = false;
		primaryClipMissing = false;
		secondaryClipMissing = false;
		primaryFill = null;
		secondaryFill = null;
	}

	/// <summary>
	/// Collects the layers of both columns and merges them into aligned entries.
	/// </summary>
	public override List<IShapeLayer> CollectNodes(ShapeStyle4 style, int limit)
	{
		// Opacity is kept in fxjq; Resolve later derives the line box indent from it.
		fxjq = style.GetOpacity();
		ShapeStyle4 childStyle;
		List<IShapeLayer> result = new List<IShapeLayer>();

		// When fxkj refuses, layout of both columns is skipped and the result is returned as fxkj
		// left it.
		if (!fxkj(style, result))
		{
			return result;
		}

		__nc44860bf76a5a7b0095bde61(result, style, limit);

		// Left column
		childStyle = __ne4f69e1644a46de4590f83e8(style);
		leftRenderer.Normalize();
		LayoutSession session = ContainerBase2.fxld(this).fxle();
		session.gznp();
		// gzmo is true only while the left column collects, and the left layer count is pushed on
		// the session stack; it is popped near the end of this method only if the stack is
		// non-empty.
		session.gzmo = true;
		leftLayers = leftRenderer.CollectNodes(childStyle, limit);
		int leftCount = kge.cnhz(leftLayers);
		session.gzmp().Push(leftCount);
		session.gzmo = false;
		session.gznq(leftCount);
		// A null blend mode counts as zero, so a column with no blend mode adds nothing.
		IntVector3 blendMode = childStyle.GetBlendMode() ?? IntVector3.Zero;
		EditResolver.MergeEdits(leftLayers);
		ListenerHub.Broadcast(leftLayers, StringTable5.Lookup(-844727666), leftRenderer.aoue().__n778e4ef03615385c4998a8ce());
		style.AddStrokeColor(childStyle.GetStrokeColor());
		leftFillColor = childStyle.GetFillColor();

		// Right column
		childStyle = __ne4f69e1644a46de4590f83e8(style);
		rightRenderer.Normalize();
		rightLayers = rightRenderer.CollectNodes(childStyle, limit);
		IntVector3 rightBlendMode = childStyle.GetBlendMode() ?? IntVector3.Zero;
		// The right column's X and Z components are combined into the left result before it is
		// written back to the parent style.
		blendMode = blendMode.RaiseToAtLeast(rightBlendMode.GetX()).RaiseZToAtLeast(rightBlendMode.GetZ());
		style.SetBlendMode(blendMode);
		EditResolver.MergeEdits(rightLayers);
		ListenerHub.Broadcast(rightLayers, StringTable5.Lookup(-844724975), rightRenderer.aoue().__n778e4ef03615385c4998a8ce());
		style.AddStrokeColor(childStyle.GetStrokeColor());
		rightFillColor = childStyle.GetFillColor();

		// The fill colors are added to the style only after merging, since MergeLayers reads both
		// stored fill colors.
		List<IShapeLayer> merged = MergeLayers(leftLayers, rightLayers, style);
		fxlb(merged, result, true);
		fxki(result, style, limit);
		fxky(result, style);

		style.AddFillColor(leftFillColor);
		style.AddFillColor(rightFillColor);
		style.AddFillColor(__n6216ed5be889429682da777c());
		style.AddStrokeColor(__n512bc9f839173b2b35192165());
		SetLocked(true);
		ResetState();

		// Example: right height 10, blend Y 14, opacity 12 gives max(10, min(14, 12)) = 12; a szu
		// parent keeps the larger of its own value and this.
		int height = Math.Max(rightRenderer.fxlf(), Math.Min(style.GetBlendMode().GetY(), style.GetOpacity()));
		szu parent = Clone().Clone() as szu;
		if (parent != null)
		{
			parent.fxlg(Math.Max(parent.fxlf(), height));
		}

		if (session.gzmp().Count > 0)
		{
			session.gzmp().Pop();
		}

		// When nothing was produced, the right column's layers are returned as they are.
		if (result.Count == 0)
		{
			return rightLayers;
		}
		return result;
	}

	protected override void __nc44860bf76a5a7b0095bde61(List<IShapeLayer> layers, ShapeStyle4 style, int limit)
	{
		fxkz(layers, limit);
		// fxkv receives true only on the first call, because fxjp is set right after.
		fxkv(layers, !fxjp);
		fxjp = true;
		fxkq(style);
	}

	/// <summary>
	/// Walks both columns in step and builds change entries for the aligned ranges.
	/// </summary>
	private List<IShapeLayer> MergeLayers(List<IShapeLayer> left, List<IShapeLayer> right, ShapeStyle4 style)
	{
		List<IShapeLayer>[] columns = new List<IShapeLayer>[2];
		// Both lists are copied, so merging never changes the renderers' lists.
		columns[0] = new List<IShapeLayer>(left);
		columns[1] = new List<IShapeLayer>(right);

		int[] totals = new int[2];
		totals[0] = kge.cnhz(columns[0]);
		totals[1] = kge.cnhz(columns[1]);

		int[] heights = new int[2];

		int[] starts = new int[2];
		// Start and end indexes of -1 mean nothing has been consumed yet; each range is inclusive
		// at both ends.
		starts[0] = -1;
		starts[1] = -1;

		int[] ends = new int[2];
		ends[0] = -1;
		ends[1] = -1;

		int maxTotal = Math.Max(totals[0], totals[1]);
		int consumed = 0;
		ColorFlags2 colors = ColorFlags2.fnrh;
		List<IShapeLayer> result = new List<IShapeLayer>();
		int position;

		// Runs while AdvanceColumns reaches a positive position, or while the right column still
		// has layers past its last range.
		while ((position = AdvanceColumns(columns, starts, ends, heights)) > 0 || columns[1].Count - 1 > ends[1])
		{
			// A column whose range ends on its final layer has its fill color folded into the
			// running colors.
			if (ends[0] + 1 == columns[0].Count)
			{
				colors = colors.fnrs(leftFillColor);
			}
			if (ends[1] + 1 == columns[1].Count)
			{
				colors = colors.fnrs(rightFillColor);
			}

			// Extra space left by the shorter column. Example: totals 10 and 8, heights 4 and 1 at
			// position 4 give 4 + max(6, 7) - 10 = 1.
			int gap = position + GetMaxRemaining(totals, heights) - maxTotal;
			int retainHeight = 0;
			int keepLimit = 0;

			// Only the last layer of each range is checked; a RetainChange there adds its height
			// to the gap and raises the keep limit, using the larger value from the two columns.
			ElementBase2 element = (ElementBase2)columns[0][ends[0]];
			if (element is RetainChange)
			{
				retainHeight = element.aoun();
				keepLimit = Math.Max(keepLimit, element.__n2980a2a948d40e838b5e2224());
			}
			element = (ElementBase2)columns[1][ends[1]];
			if (element is RetainChange)
			{
				retainHeight = Math.Max(retainHeight, element.aoun());
				keepLimit = Math.Max(keepLimit, element.__n2980a2a948d40e838b5e2224());
			}

			// Example: position 4, consumed 0, gap 1 gives size 3; the retain height is added to
			// the gap only afterwards, so it never shrinks the entry.
			int size = position - consumed - gap;
			gap += retainHeight;

			List<lhu> markers = null;
			for (int column = 0; column < columns.Length; column++)
			{
				// Every layer in both ranges is cast to Edit; markers are gathered from each usj
				// whose fjol is true.
				for (int index = starts[column]; index <= ends[column]; index++)
				{
					Edit edit = (Edit)columns[column][index];
					usj markedEdit = edit as usj;
					if (markedEdit != null && markedEdit.fjol())
					{
						if (markers == null)
						{
							markers = new List<lhu>();
						}
						markers.AddRange(markedEdit.fjoj());
					}
				}
			}

			consumed += size;
			DiffSpan span = new DiffSpan(this, starts[0], ends[0], starts[1], ends[1]);
			// Ranges without markers become a DeleteChange; ranges with markers become a usj
			// carrying them.
			if (markers == null)
			{
				result.Add((IShapeLayer)new DeleteChange(size, span, false));
			}
			else
			{
				result.Add((IShapeLayer)new usj(size, markers, new List<qyg>(), span, false));
			}

			// No EditGroup follows the entry that uses up the taller column.
			if (consumed < maxTotal)
			{
				ColorFlags2 groupColors = colors.fnrs(__n8852aacdc19063e3aecb0367());
				int groupLimit = keepLimit;
				// The group limit is raised by the colors' own limit only when the keep limit is
				// above -DefaultLimit.
				if (groupLimit > -ElementBase2.DefaultLimit)
				{
					groupLimit = Math.Max(groupLimit, groupColors.fnrq());
				}
				result.Add((IShapeLayer)new EditGroup(span, gap, groupLimit, groupColors.fnrp(), style));
			}
		}
		return result;
	}

	/// <summary>
	/// Advances each column to its next break and returns the common position reached, or 0.
	/// </summary>
	private int AdvanceColumns(List<IShapeLayer>[] columns, int[] starts, int[] ends, int[] heights)
	{
		// Heights are saved so a column that overshoots can be rolled back to where it was.
		int[] saved = new int[2];
		saved[0] = heights[0];
		saved[1] = heights[1];

		starts[0] = ends[0] + 1;
		starts[1] = ends[1] + 1;

		int advanced = 0;
		for (int column = 0; column < starts.Length; column++)
		{
			// Extends the column's range one layer at a time until a break or the end of the list.
			while (ends[column] + 1 < columns[column].Count)
			{
				ends[column]++;
				ElementBase2 element = (ElementBase2)columns[column][ends[column]];
				// A break layer ends the range and its height is not counted, unless its limit is
				// at least DefaultLimit, in which case it is skipped, also without adding its
				// height.
				if (element.__n7807de632c21b88287563b91())
				{
					if (element.__n2980a2a948d40e838b5e2224() >= ElementBase2.DefaultLimit)
					{
						continue;
					}
					break;
				}
				// A layer also ends the range when the layer before it satisfies
				// __nbefffb05a285735453486c86; this layer stays in the range but its height is not
				// added.
				if (element.__ne059a047fa130e87b41661f6() && ends[column] > 0)
				{
					ElementBase2 previous = (ElementBase2)columns[column][ends[column] - 1];
					if (previous.__nbefffb05a285735453486c86())
					{
						break;
					}
				}
				heights[column] += element.aoun();
			}

			// A column that gained no layers keeps its old height and does not count as advanced.
			if (ends[column] < starts[column])
			{
				heights[column] = saved[column];
			}
			else
			{
				advanced++;
			}
		}

		if (advanced == 0)
		{
			return 0;
		}

		int position;
		// On the first step the taller column sets the position; after that the shorter one does.
		// Example: saved heights 5 and 3, new heights 9 and 7 give position 7.
		if (saved[0] == 0 && saved[1] == 0)
		{
			position = Math.Max(ends[0] >= starts[0] ? heights[0] : int.MinValue, ends[1] >= starts[1] ? heights[1] : int.MinValue);
		}
		else
		{
			position = Math.Min(ends[0] >= starts[0] ? heights[0] : int.MaxValue, ends[1] >= starts[1] ? heights[1] : int.MaxValue);
		}

		for (int column = 0; column < heights.Length; column++)
		{
			// A column past the position is rolled back, with its old height and an empty range,
			// so it is taken up again on the next call.
			if (heights[column] > position)
			{
				heights[column] = saved[column];
				ends[column] = starts[column] - 1;
			}
		}
		return position;
	}

	private int GetMaxRemaining(int[] totals, int[] heights)
	{
		// Largest height still left in either column.
		return Math.Max(totals[0] - heights[0], totals[1] - heights[1]);
	}

	public override List<IShapeLayer> FilterNodes(List<IShapeLayer> layers, int limit)
	{
		// The left column is filtered by its own renderer; the incoming layers go to the right
		// renderer.
		leftLayers = leftRenderer.FilterNodes(leftLayers, limit);
		List<IShapeLayer> filtered;

		IValueSlot<IShapeLayer> iterator = new ListIterator<IShapeLayer>(layers);
		while (iterator.HasValue())
		{
			ElementBase2 element = (ElementBase2)iterator.GetValue();
			AnnotationEntry entry = element.bqkr().__nbe29bbae09e053d2b418aa01();
			if (entry != null)
			{
				// Each layer gets the entry nested inside its current one, or a new entry owned by
				// this merger when there is none.
				element.bqks(entry);
			}
			else
			{
				element.bqks(new AnnotationEntry(this));
			}
		}

		filtered = rightRenderer.FilterNodes(layers, limit);
		List<IShapeLayer> source = filtered;
		filtered = new List<IShapeLayer>();
		IValueSlot<IShapeLayer> sourceIterator = new ListIterator<IShapeLayer>(source);
		while (sourceIterator.HasValue())
		{
			ElementBase2 element = (ElementBase2)sourceIterator.GetValue();
			// Each filtered layer is wrapped in an ItemCallbackImpl around its current entry; the
			// emit pass collects spans only from such entries.
			element.bqks(new ItemCallbackImpl(this, element.bqkr()));
			filtered.Add((IShapeLayer)element);
		}
		return filtered;
	}

	public override void __nc31e9cbbf4630d75d3eced61(IValueCell<AnnotationEntry> entries, ShapeStyle4 style)
	{
		// Ensures lineBox exists before the children add their blocks to it.
		Resolve(null);
		__n6ee7d9bd17269db2a2645f08();
		ShapeStyle4 childStyle = new ShapeStyle4(0, style);
		List<AnnotationEntry> spans = new List<AnnotationEntry>();
		AnnotationEntry first = null;
		AnnotationEntry last = null;

		while (entries.HasValue())
		{
			AnnotationEntry entry = entries.GetValue();
			// First and last track entries with a non-negative fnqw; they bound the fovq calls and
			// are passed to fovs at the end.
			if (entry.fnqw() >= 0)
			{
				if (first == null)
				{
					first = entry;
				}
				last = entry;
			}
			if (entry is ItemCallbackImpl && entry.__nbe29bbae09e053d2b418aa01() != null)
			{
				spans.Add(entry.__nbe29bbae09e053d2b418aa01());
			}
		}

		fovq(true, fovl(first), fovm(last));

		// The covered range in each column runs from the first span's start to the last span's
		// end.
		int leftStart = ((DiffSpan)spans[0]).StartLeft();
		int leftEnd = ((DiffSpan)spans[spans.Count - 1]).EndLeft();
		int rightStart = ((DiffSpan)spans[0]).StartRight();
		int rightEnd = ((DiffSpan)spans[spans.Count - 1]).EndRight();

		int markerIndex = kge.cnif(leftLayers, leftStart);
		EditResolver.ApplyMarkers(leftLayers, leftStart, leftEnd, markerIndex);
		markerIndex = kge.cnif(rightLayers, rightStart);
		EditResolver.ApplyMarkers(rightLayers, rightStart, rightEnd, markerIndex);

		if (leftStart <= leftEnd)
		{
			// The end index is inclusive, so the range's exclusive bound is one past it.
			RangeEnumerator<IShapeLayer> leftRange = new RangeEnumerator<IShapeLayer>(leftLayers, leftStart, leftEnd + 1);
			// Flag 32 carries the filled state and flag 128 the smooth state into the child style.
			childStyle.SetFlag(32, style.IsFilled());
			childStyle.SetFlag(128, style.IsSmooth());
			childStyle.SetMiterLimit(style.GetMiterLimit());
			childStyle.SetLineKind(style.GetLineKind());
			leftRenderer.__nc31e9cbbf4630d75d3eced61(leftRange, childStyle);
		}

		if (rightStart <= rightEnd)
		{
			RangeEnumerator<IShapeLayer> rightRange = new RangeEnumerator<IShapeLayer>(rightLayers, rightStart, rightEnd + 1);
			childStyle.SetFlag(32, style.IsFilled());
			childStyle.SetFlag(128, style.IsSmooth());
			childStyle.SetMiterLimit(style.GetMiterLimit());
			childStyle.SetLineKind(style.GetLineKind());
			rightRenderer.__nc31e9cbbf4630d75d3eced61(rightRange, childStyle);
		}

		// The box height is the height of its first child, raised to the second child's height
		// when there are exactly two.
		int lineCount = lineBox.awnn().Count;
		int height = ((LineBox)lineBox.awnn()[0]).anus();
		if (lineCount == 2)
		{
			height = Math.Max(height, ((LineBox)lineBox.awnn()[1]).anus());
		}
		lineBox.anuq(height);

		fovq(false, fovl(first), fovm(last));
		LayoutHelper.aged(lineBox, GetOwner().azol(), this);
		LayoutHelper.ageg(lineBox, style.GetMiterLimit(), primaryFill, secondaryFill);
		__nebbf844cf0050bb1bd4fe5b9();
		// Clearing lineBox and the visitor state makes the next pass start fresh.
		lineBox = null;
		ResetState();
		fovs(last);
	}

	public override ArgumentSet Resolve(ArgumentSet target)
	{
		// The line box is built only once per pass, using the edge and clip flags recorded so far.
		if (lineBox == null)
		{
			lineBox = new LineBox();
			foum.Resolve(lineBox);
			ObjectElement owner = GetOwner();
			LayoutHelper.agem(lineBox, owner.__n778e4ef03615385c4998a8ce());
			LayoutHelper.agdw(lineBox, owner.azol(), primaryEdgeMissing, secondaryEdgeMissing, false, false, this);
			LayoutHelper.agea(lineBox, owner.azol(), primaryClipMissing, secondaryClipMissing, false, false, this);
			LayoutHelper.agee(lineBox, owner.azol(), owner.azok(), this);
			LayoutHelper.agei(lineBox, owner.__n00a939a232bb77249df6a129(), owner.__n241cb17b5fd14cff1138a314());
			// The indent is the opacity stored by CollectNodes minus __n0d59f8a757cbe155fd887e62.
			int indent = fxjq - __n0d59f8a757cbe155fd887e62();
			lineBox.anuo(indent);
			fxkd(lineBox);
		}

		// Decoration is painted only when fouz is non-null and no target was given.
		if (fouz() != null && target == null)
		{
			DecorationPainter.fovb(lineBox, fouz(), GetStyle());
		}
		return lineBox;
	}

	public override void AddChildBlock(ArgumentSet block)
	{
		// Blocks that arrive while no line box exists are dropped.
		if (lineBox != null)
		{
			lineBox.__nd0af6a68682d9a1bba438e09((LineBox)block);
		}
	}

	public override CompositeNode __n5fc76a8b6ef95bb78c8b08ff()
	{
		return GetOwner().azoo();
	}

	public override CompositeNode __nf6d52dfe61fb6dbcf9f0d239()
	{
		return GetOwner().azon();
	}

	public override CompositeNode __n9c5d12eb2a9b8407aaef6392()
	{
		return GetOwner().azom();
	}

	public void VisitFill(Marker marker, IntVector3 value)
	{
		// Only the primary tag, compared by reference, sets the primary fill; any other marker
		// sets the secondary fill.
		if (ReferenceEquals(Marker.PrimaryTag, marker))
		{
			primaryFill = value;
			return;
		}
		secondaryFill = value;
	}

	public void __n7bc1adeb70953e0863a1e23a(Marker marker, IntVector3 value)
	{
		// Only null values are recorded, as a missing edge; non-null values are ignored.
		if (value == null)
		{
			if (ReferenceEquals(Marker.PrimaryTag, marker))
			{
				primaryEdgeMissing = true;
				return;
			}
			secondaryEdgeMissing = true;
		}
	}

	public void VisitClip(Marker marker, IntVector3 value)
	{
		// Only null values are recorded, as a missing clip; non-null values are ignored.
		if (value == null)
		{
			if (ReferenceEquals(Marker.PrimaryTag, marker))
			{
				primaryClipMissing = true;
				return;
			}
			secondaryClipMissing = true;
		}
	}

	public override void Invalidate()
	{
		base.Invalidate();
		leftRenderer.Invalidate();
		rightRenderer.Invalidate();
	}

	/// <summary>
	/// Range of left and right layer indexes covered by one merged entry.
	/// </summary>
	private sealed class DiffSpan : AnnotationEntry
	{
		private int leftStart;

		private int leftEnd;

		private int rightStart;

		private int rightEnd;

		/// <summary>
		/// Inclusive index ranges into the left and right layer lists; an empty range has its end
		/// below its start.
		/// </summary>
		public DiffSpan(ITreeNode owner, int leftStart, int leftEnd, int rightStart, int rightEnd) : base(owner)
		{
			this.leftStart = leftStart;
			this.leftEnd = leftEnd;
			this.rightStart = rightStart;
			this.rightEnd = rightEnd;
		}

		public int StartLeft()
		{
			return leftStart;
		}

		public int EndLeft()
		{
			return leftEnd;
		}

		public int StartRight()
		{
			return rightStart;
		}

		public int EndRight()
		{
			return rightEnd;
		}

		public override bool IsChanged()
		{
			// Every span reports itself as changed.
			return true;
		}

		public override string ToString()
		{
			StringBuilder builder = new StringBuilder(StringTable5.Lookup(-843825518));
			builder.Append(fnqw()).Append('(');
			builder.Append(StringTable5.Lookup(-843825494)).Append(leftStart).Append('-').Append(leftEnd);
			builder.Append(StringTable5.Lookup(-843825475)).Append(rightStart).Append('-').Append(rightEnd);
			builder.Append(')');
			return builder.ToString();
		}
	}
}
