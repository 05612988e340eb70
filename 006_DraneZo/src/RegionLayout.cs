/*
 * Turns a drawing tree into input for text layout. LayoutRecorder walks the tree with stacks of
 * styles, transforms and clip regions. Each painted path becomes a clipped region in clipEntries,
 * each path whose region is a single rectangle also becomes a LayoutGroup with bounds and colour,
 * and images and paths are numbered from one shared counter as they reach the output queue. The
 * RegionLayout constructor then takes such group and region lists together with text blocks and
 * indexes the text by bounds in a SpatialPartitioner. Thin groups set font flags on text they
 * cross, taller groups hand their colour to text as a fill style, and overlap tests drop or enable
 * overlapping text. Text is then inserted singly or gathered into lines, with layout settings read
 * from TextMeasureContext.GetCurrent() throughout.
 */
using System.Collections.Generic;

internal sealed class RegionLayout : ElementGroup
{
	/// <summary>
	/// Visitor that fills a fresh RegionLayout; the style, matrix and clip stacks describe the
	/// current nesting level, and the methods below read their tops with Peek.
	/// </summary>
	internal sealed class LayoutRecorder : NodeVisitor8
	{
		private RegionLayout layout;

		private RenderQueue outputQueue;

		private System.Collections.Generic.Stack<StyledElement3> styleStack;

		private System.Collections.Generic.Stack<System.Drawing.Drawing2D.Matrix> matrixStack;

		private System.Collections.Generic.Stack<System.Drawing.Region> clipStack;

		private BoundsCalculator2 boundsCalculator;

		/// <summary>
		/// One counter shared by ShouldVisitUrh and RecordPath, so images and paths are numbered in
		/// a single sequence in visiting order.
		/// </summary>
		private int order;

		/// <summary>
		/// Pops one entry from each of the three stacks, handing the popped style to outputQueue,
		/// so every level entered must have pushed to all three stacks.
		/// </summary>
		public override void LeaveEos(SizedItem item)
		{
			outputQueue.efdb(styleStack.Pop());
			clipStack.Pop();
			matrixStack.Pop();
		}

		internal LayoutRecorder()
		{
			layout = new RegionLayout();
			outputQueue = new RenderQueue();
			styleStack = new System.Collections.Generic.Stack<StyledElement3>();
			matrixStack = new System.Collections.Generic.Stack<System.Drawing.Drawing2D.Matrix>();
			clipStack = new System.Collections.Generic.Stack<System.Drawing.Region>();
			boundsCalculator = new BoundsCalculator2();
		}

		/// <summary>
		/// Builds a region from the path's recorded geometry, transformed by the current stack
		/// matrix only; the path's own matrix is not applied here.
		/// </summary>
		private System.Drawing.Region CreateClipRegion(GraphicsPath2 clipPath)
		{
			PathRecorder3 recorder = new PathRecorder3();
			clipPath.__n8434553e4cedd6c23429b2a2(recorder);
			System.Drawing.Region region = new System.Drawing.Region(recorder.GetPath());
			region.Transform(matrixStack.Peek());
			return region;
		}

		/// <summary>
		/// Editable layouts skip images entirely; otherwise the image's measured bounds become a
		/// clipped region entry owned by its grandparent style.
		/// </summary>
		public override void VisitHk(EditableImage image)
		{
			if (TextMeasureContext.GetCurrent().GetLayoutEngine().IsEditable())
			{
				return;
			}
			ClosedPath outline = new ClosedPath();
			// Both the parent and the grandparent must be StyledElement3, or the casts throw.
			StyledElement3 owner = (StyledElement3)((StyledElement3)image.GetParent()).GetParent();
			StyledElement3 wrapper = new StyledElement3();
			wrapper.AddChild(image);
			// On the Headless platform no rectangle is added, so the outline and the resulting
			// region stay empty.
			if (Environment2.DetectPlatform() != RenderMode2.Headless)
			{
				outline.AddRectangle(boundsCalculator.MeasureBounds(wrapper));
			}
			GraphicsPath2 path = new GraphicsPath2();
			path.AddChild(outline);
			PathRecorder3 recorder = new PathRecorder3();
			path.__n8434553e4cedd6c23429b2a2(recorder);
			System.Drawing.Region region = new System.Drawing.Region(recorder.GetPath());
			System.Drawing.Drawing2D.Matrix matrix = matrixStack.Peek().Clone();
			region.Transform(matrix);
			region.Intersect(clipStack.Peek());
			// The image name must parse as an integer; it becomes the entry's order and throws
			// FormatException otherwise.
			layout.clipEntries.Add(new HandleRenderer.OrderedRegion(int.Parse(image.GetName()), region, path, owner));
		}

		/// <summary>
		/// Each EditableImage child takes the next order number before the children are visited;
		/// returning true lets the visit continue into the node.
		/// </summary>
		public override bool ShouldVisitUrh(ElementNode6 node)
		{
			for (int i = 0; i < node.GetChildCount(); i++)
			{
				EditableImage image = node[i] as EditableImage;
				if (image == null)
				{
					continue;
				}
				order = order + 1;
				GetLayout().AddElement(new ShapeSequence(image, order));
			}
			return true;
		}

		/// <summary>
		/// A path with zero or one child yields an empty list; otherwise only its ClosedPath
		/// children are kept, so two children with one ClosedPath give a list of one.
		/// </summary>
		private System.Collections.Generic.List<ClosedPath> GetClosedPaths(GraphicsPath2 path)
		{
			if (path.GetChildCount() <= 1)
			{
				return new System.Collections.Generic.List<ClosedPath>();
			}
			System.Collections.Generic.List<ClosedPath> result = new System.Collections.Generic.List<ClosedPath>();
			for (int i = 0; i < path.GetChildCount(); i = checked(i + 1))
			{
				if (!(path[i] is ClosedPath closedPath))
				{
					continue;
				}
				result.Add(closedPath);
			}
			return result;
		}

		/// <summary>
		/// A path with two or more closed subpaths is recorded as separate paths, one per subpath,
		/// each carrying the stroke paint, name and matrix, so each piece gets its own region,
		/// group test and order number.
		/// </summary>
		public override void __ndfabf5684f0b686e72731600(GraphicsPath2 path)
		{
			System.Collections.Generic.List<ClosedPath> list = GetClosedPaths(path);
			if (list.Count <= 1)
			{
				RecordPath(path);
				return;
			}
			foreach (ClosedPath item in list)
			{
				GraphicsPath2 part = new GraphicsPath2();
				part.SetStrokePaint(path.GetStrokePaint());
				part.SetName(path.GetName());
				part.SetMatrix(path.GetTree());
				part.AddChild(item);
				RecordPath(part);
			}
		}

		private void RecordPath(GraphicsPath2 path)
		{
			PathRecorder3 recorder = new PathRecorder3();
			path.__n8434553e4cedd6c23429b2a2(recorder);
			System.Drawing.Region region = new System.Drawing.Region(recorder.GetPath());
			// The cloned top matrix is multiplied by the path's own matrix; Matrix.Multiply
			// prepends by default, so the path transform is applied first and the stack transform
			// after it.
			System.Drawing.Drawing2D.Matrix matrix = matrixStack.Peek().Clone();
			if (path.GetTree() != null)
			{
				matrix.Multiply(MatrixConverter.bvlf(path.GetTree()));
			}
			region.Transform(matrix);
			// The region is cut to the enclosing clip and then to the path's own clip, if it has
			// one.
			System.Drawing.Region clip = clipStack.Peek();
			region.Intersect(clip);
			if (path.__n9706d7f453362f6b42adca51() != null)
			{
				region.Intersect(CreateClipRegion(path.__n9706d7f453362f6b42adca51()));
			}
			// Bounds come from the unclipped geometry under the combined matrix, so they can be
			// larger than the clipped region.
			System.Drawing.RectangleF bounds = recorder.GetPath().GetBounds(matrix);
			// Only paths painted with a solid or linear-gradient brush that HandleRenderer does
			// not report as having no paint become clip entries; their name must parse as an
			// integer.
			if (!TextMeasureContext.GetCurrent().GetLayoutEngine().IsEditable() && path.GetStrokePaint() != null && (path.GetStrokePaint() is SolidFillBrush || path.GetStrokePaint() is LinearGradientSource) && !HandleRenderer.HasNoPaint(path.GetStrokePaint()))
			{
				layout.clipEntries.Add(new HandleRenderer.OrderedRegion(int.Parse(path.GetName()), region, path, null));
			}
			// The colour defaults to black and prefers the solid brush returned by the other paint
			// accessor over the stroke paint.
			ColorValue9 color = ColorValue9.Black;
			if (path.__n667b7d698a93aeaba841b06a() != null && path.__n667b7d698a93aeaba841b06a().eypx() is SolidFillBrush)
			{
				color = ((SolidFillBrush)path.__n667b7d698a93aeaba841b06a().eypx()).GetSource3();
			}
			else if (path.GetStrokePaint() != null && path.GetStrokePaint() is SolidFillBrush)
			{
				color = ((SolidFillBrush)path.GetStrokePaint()).GetSource3();
			}
			System.Drawing.RectangleF[] scans = null;
			// An ExternalException from GetRegionScans is swallowed and leaves scans null, which
			// the next test treats like a single rectangle.
			try
			{
				scans = region.GetRegionScans(new System.Drawing.Drawing2D.Matrix());
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
			}
			// Only regions that are empty, a single rectangle, or unscannable become LayoutGroups;
			// height is raised to at least 1, so a horizontal rule of height 0 is stored with
			// height 1.
			if (scans == null || scans.Length == 1 || scans.Length == 0)
			{
				bounds.Height = System.Math.Max(bounds.Height, 1f);
				layout.GetGroups().Add(new LayoutGroup(path, bounds, color));
			}
			// With exactly one style on the stack the path is at top level and is also attached to
			// that style.
			if (styleStack.Count == 1)
			{
				styleStack.Peek().AddChild(path);
			}
			// Every recorded path, grouped or not, goes to the layout's queue with the next order
			// number.
			RenderQueue queue = GetOutputQueue();
			order = order + 1;
			queue.efcz(path, order);
		}

		public RegionLayout GetLayout()
		{
			return layout;
		}

		/// <summary>
		/// Returns the queue held by the layout, not the recorder's own outputQueue field used in
		/// LeaveEos.
		/// </summary>
		public RenderQueue GetOutputQueue()
		{
			return layout.outputQueue;
		}
	}

	/// <summary>
	/// A painted path with a rectangular region, its transformed bounds and the colour picked in
	/// RecordPath; kind holds that colour.
	/// </summary>
	internal sealed class LayoutGroup
	{
		private GraphicsPath2 content;

		private System.Drawing.RectangleF bounds;

		private ColorValue9 kind;

		internal LayoutGroup(GraphicsPath2 content, System.Drawing.RectangleF bounds, ColorValue9 kind)
		{
			this.content = content;
			this.bounds = bounds;
			this.kind = kind;
		}

		internal ColorValue9 Kind()
		{
			return kind;
		}

		internal GraphicsPath2 Content()
		{
			return content;
		}

		internal System.Drawing.RectangleF Bounds()
		{
			return bounds;
		}
	}

	internal sealed class BoundedItem
	{
		private int index;

		private System.Drawing.RectangleF area;

		/// <summary>
		/// Negative sizes are flipped so the rectangle keeps its area: Left 10 with Width -4
		/// becomes Left 6 with Width 4, and height is handled the same way.
		/// </summary>
		public BoundedItem(int index, System.Drawing.RectangleF area)
		{
			this.index = index;
			if (area.Width < 0f)
			{
				area = new System.Drawing.RectangleF(area.Left + area.Width, area.Top, 0f - area.Width, area.Height);
			}
			if (area.Height < 0f)
			{
				area = new System.Drawing.RectangleF(area.Left, area.Top + area.Height, area.Width, 0f - area.Height);
			}
			this.area = area;
		}

		internal int Index()
		{
			return index;
		}

		internal System.Drawing.RectangleF Area()
		{
			return area;
		}
	}

	/// <summary>
	/// Rectangular painted paths from RecordPath, read by the decoration and fill passes.
	/// </summary>
	private System.Collections.Generic.List<LayoutGroup> groups;

	/// <summary>
	/// Clipped painted regions with their order numbers, used for clipping fills and for the
	/// white-background test.
	/// </summary>
	private System.Collections.Generic.List<HandleRenderer.OrderedRegion> clipEntries;

	internal RegionLayout()
	{
		groups = new System.Collections.Generic.List<LayoutGroup>();
		clipEntries = new System.Collections.Generic.List<HandleRenderer.OrderedRegion>();
	}

	/// <summary>
	/// Shares the given lists rather than copying them, so ClearChildren calls on groups are seen
	/// by every holder of those lists.
	/// </summary>
	internal RegionLayout(CompositeNode4 source, AlignMode2 mode, System.Collections.Generic.List<LayoutGroup> groupList, System.Collections.Generic.List<HandleRenderer.OrderedRegion> clipList, bool detectDecorations, bool mergeFills)
	{
		ScriptedAtom line = null;
		TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
		groups = groupList;
		clipEntries = clipList;
		System.Collections.Generic.List<PathNode2> shapes = new System.Collections.Generic.List<PathNode2>();
		SpatialPartitioner partitioner = new SpatialPartitioner();
		System.Collections.Generic.List<SpatialPartitioner.Item> items = new System.Collections.Generic.List<SpatialPartitioner.Item>();
		// Only TextBlock2 children with visible text take part; in Baseline alignment their
		// indexed bounds are shifted up by the ascent.
		for (int i = 0; i < source.GetChildCount(); i = checked(i + 1))
		{
			TextBlock2 block = source[i] as TextBlock2;
			if (block != null && HasVisibleText(block))
			{
				ShapeElement3 shape = new ShapeElement3(block);
				System.Drawing.RectangleF bounds = (settings.GetAlignment() == DisplayMode4.Baseline) ? GetBaselineBounds(shape) : shape.GetBounds2();
				items.Add(new SpatialPartitioner.Item(bounds, shape));
				shapes.Add(shape);
			}
		}
		partitioner.BuildTree(items);
		if (!settings.IsEditable())
		{
			HandleRenderer.ClipFills(partitioner, clipEntries);
		}
		// Both passes run only without auto-wrap and when their flag is set; the decoration pass
		// runs before the fill pass.
		if (!settings.GetAutoWrap() & detectDecorations)
		{
			ApplyTextDecorations(partitioner);
		}
		if (!settings.GetAutoWrap() & mergeFills)
		{
			MergeBackgroundFills(partitioner);
		}
		SpatialPartitioner fillPartitioner = null;
		foreach (ShapeElement3 element in shapes)
		{
			// Labels that are only spaces skip the overlap tests but still go through insertion
			// below.
			if (element.GetLabel().Length != 0)
			{
				if (element.GetLabel().Trim(' ').Length > 0)
				{
					System.Collections.Generic.List<object> overlapping = new System.Collections.Generic.List<object>();
					partitioner.CollectIntersecting(System.Drawing.RectangleF.FromLTRB(element.GetBounds2().Left, element.GetBounds2().Top, element.GetBounds2().Right, element.GetBounds2().Bottom), overlapping);
					// The query also returns the shape itself, so more than one hit means a real
					// neighbour.
					if (overlapping.Count > 1)
					{
						foreach (ShapeElement3 other in overlapping)
						{
							string text = element.GetLabel().Trim(' ');
							string otherText = other.GetLabel().Trim(' ');
							if (text.Length == 0 || otherText.Length == 0 || (object)element == (object)other)
							{
								continue;
							}
							// When formats match, bounds are close and the label contains the
							// other's text, the shape with the smaller numeric name loses its
							// bounds: names 12 and 7 clear the one named 7.
							if (ShouldMerge(element, other) && text.IndexOf(otherText) != -1)
							{
								if (int.Parse(element.GetModel().GetName()) > int.Parse(other.GetModel().GetName()))
								{
									other.ClearBounds();
								}
								else
								{
									element.ClearBounds();
								}
							}
							else
							{
								System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(other.GetBounds(), element.GetBounds());
								// Both shapes are enabled when the overlap exceeds 20% of the
								// element's width and height: a 100 by 10 element with a 30 by 5
								// overlap gives 0.3 and 0.5.
								if (overlap.Width > 0f && overlap.Height > 0f && overlap.Width / element.GetBounds().Width > 0.2f && overlap.Height / element.GetBounds().Height > 0.2f)
								{
									other.SetEnabled(true);
									element.SetEnabled(true);
								}
							}
						}
					}
				}
				// Unlocked Single mode inserts each shape alone unless it sits on a white
				// background; locked Single mode gathers lines and commits them at the last shape.
				if (mode == AlignMode2.Single)
				{
					if (!settings.GetLocked())
					{
						if (!IsOnWhiteBackground(ref fillPartitioner, element))
						{
							elements.InsertItem(element, true);
						}
					}
					else
					{
						line = AppendToLine(line, element, ref fillPartitioner, 0.55f);
						if (shapes.IndexOf((PathNode2)element) + 1 == shapes.Count && line != null)
						{
							CommitLine(line);
							line = null;
						}
					}
				}
				if (mode == AlignMode2.Lines)
				{
					line = AppendToLine(line, element, ref fillPartitioner, 0.48f);
				}
				// A shape whose label has become null or empty by this point is removed from
				// elements.
				if (string.IsNullOrEmpty(element.GetLabel()))
				{
					elements.RemoveItem(element);
				}
			}
		}
		// Commits the last open line; in locked Single mode this also covers a final shape whose
		// empty label skipped the in-loop commit.
		if ((mode == AlignMode2.Lines || mode == AlignMode2.Single && settings.GetLocked()) && line != null)
		{
			CommitLine(line);
		}
	}

	/// <summary>
	/// Text merges only when both formats match and the bounds fall within the inflated area
	/// computed from the first shape's style.
	/// </summary>
	internal bool ShouldMerge(ShapeElement3 first, ShapeElement3 second)
	{
		if (LabelArranger.AreFormatsEqual(first.GetStyle(), second.GetStyle()))
		{
			return LabelArranger.IsWithinInflatedBounds(first.GetBounds2(), second.GetBounds2(), first.GetStyle());
		}
		return false;
	}

	/// <summary>
	/// Moves the box up by the ascent and keeps its size: Y 100 with ascent 8 gives Y 92.
	/// </summary>
	private System.Drawing.RectangleF GetBaselineBounds(ShapeElement3 shape)
	{
		float ascent = shape.GetStyle().GetAscent();
		return new System.Drawing.RectangleF(shape.GetBounds2().X, shape.GetBounds2().Y - ascent, shape.GetBounds2().Width, shape.GetBounds2().Height);
	}

	/// <summary>
	/// Returns the line to keep building; a shape joins only when vertical overlap exceeds the
	/// threshold and it lies right of the line start or on the same Y, for example 0.5 joins with
	/// threshold 0.48 but not with 0.55.
	/// </summary>
	private ScriptedAtom AppendToLine(ScriptedAtom line, ShapeElement3 shape, ref SpatialPartitioner fillPartitioner, float threshold)
	{
		if (line == null)
		{
			return new ScriptedAtom(shape);
		}
		// A shape on a white background always closes the current line and starts its own.
		if (IsOnWhiteBackground(ref fillPartitioner, shape))
		{
			CommitLine(line);
			return new ScriptedAtom(shape);
		}
		if (LayoutMath.VerticalOverlapRatio(line.GetBounds2(), shape.GetBounds2()) > threshold)
		{
			if (line.GetBounds2().Left < shape.GetBounds2().Left || line.GetLocation().Y == shape.GetLocation().Y)
			{
				line.AddElement(shape);
				return line;
			}
		}
		CommitLine(line);
		return new ScriptedAtom(shape);
	}

	/// <summary>
	/// A line always starts with one shape, so it is never empty; a single-shape line inserts just
	/// that shape.
	/// </summary>
	private void CommitLine(ScriptedAtom line)
	{
		if (line.CountElements() > 1)
		{
			elements.InsertItem(line, true);
			return;
		}
		elements.InsertItem(line[0], true);
	}

	/// <summary>
	/// True only for white-filled text in Standard alignment that lies over nothing or only over
	/// white solid fills and no later-ordered region.
	/// </summary>
	private bool IsOnWhiteBackground(ref SpatialPartitioner fillPartitioner, ShapeElement3 shape)
	{
		if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignment() == DisplayMode4.Standard && shape.GetModelFill() == ColorValue9.White)
		{
			// Built lazily from the scan rectangles of every clip entry; passed by ref so one
			// constructor call builds it once.
			if (fillPartitioner == null)
			{
				fillPartitioner = new SpatialPartitioner();
				System.Collections.Generic.List<SpatialPartitioner.Item> items = new System.Collections.Generic.List<SpatialPartitioner.Item>();
				foreach (HandleRenderer.OrderedRegion region in clipEntries)
				{
					System.Drawing.RectangleF[] scans = region.GetRegion().GetRegionScans(new System.Drawing.Drawing2D.Matrix());
					for (int i = 0; i < scans.Length; i = checked(i + 1))
					{
						items.Add(new SpatialPartitioner.Item(scans[i], region));
					}
				}
				fillPartitioner.BuildTree(items);
			}
			System.Collections.Generic.List<object> found = new System.Collections.Generic.List<object>();
			fillPartitioner.CollectIntersecting(shape.GetModelBounds(), found);
			if (found.Count == 0)
			{
				return true;
			}
			bool allWhite = true;
			foreach (object candidate in found)
			{
				HandleRenderer.OrderedRegion entry = candidate as HandleRenderer.OrderedRegion;
				if (entry != null)
				{
					// Any region whose order exceeds the shape's line weight makes the answer
					// false at once.
					if (shape.GetLineWeight() < entry.GetOrder())
					{
						return false;
					}
					if (entry.GetRegion() != null && (entry.GetShape().GetStrokePaint() == null || !(entry.GetShape().GetStrokePaint() is SolidFillBrush) || ((SolidFillBrush)entry.GetShape().GetStrokePaint()).GetSource3() != ColorValue9.White))
					{
						allWhite = false;
					}
				}
				else if (candidate is BoundedItem)
				{
					return false;
				}
			}
			return allWhite;
		}
		return false;
	}

	/// <summary>
	/// Skipped in Baseline alignment; the first pass moves a tall group's colour onto text spanning
	/// it edge to edge, the second empties groups whose colour already matches the text over them.
	/// </summary>
	private void MergeBackgroundFills(SpatialPartitioner partitioner)
	{
		if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignment() == DisplayMode4.Baseline)
		{
			return;
		}
		foreach (LayoutGroup group in GetGroups())
		{
			// Groups 5 high or less belong to ApplyTextDecorations.
			if (group.Bounds().Height <= 5f)
			{
				continue;
			}
			System.Collections.Generic.List<object> covered = new System.Collections.Generic.List<object>();
			partitioner.CollectIntersecting(group.Bounds(), covered);
			covered.Sort(new XPositionComparer());
			if (covered.Count == 0)
			{
				continue;
			}
			bool aligned = false;
			foreach (ShapeElement3 shape in covered)
			{
				System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(shape.GetBounds2(), group.Bounds());
				// A left-aligned match needs a different fill, at least 95% of the shape's width
				// inside, 75% vertical cover both ways, a non-white group and left edges within 1:
				// group 0 to 200 by 20 high and shape 1 to 60 by 16 high inside give 1, 0.8, 1 and
				// a gap of 1.
				if (group.Kind() != shape.GetModelFill() && overlap.Width / shape.GetBounds2().Width >= 0.95f && overlap.Height / group.Bounds().Height >= 0.75f && overlap.Height / shape.GetBounds2().Height >= 0.75f && group.Kind() != ColorValue9.White && System.Math.Abs(shape.GetBounds2().Left - group.Bounds().Left) <= 1f)
				{
					aligned = true;
					break;
				}
			}
			if (aligned)
			{
				aligned = false;
				// Searched from the right end of the X-sorted list for a shape aligned on the
				// right edge.
				for (int i = covered.Count - 1; i >= 0; i--)
				{
					ShapeElement3 shape = (ShapeElement3)covered[i];
					System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(shape.GetBounds2(), group.Bounds());
					if (group.Kind() != shape.GetModelFill() && overlap.Width / shape.GetBounds2().Width >= 0.95f && overlap.Height / group.Bounds().Height >= 0.75f && overlap.Height / shape.GetBounds2().Height >= 0.75f && group.Kind() != ColorValue9.White && System.Math.Abs(shape.GetBounds2().Right - group.Bounds().Right) <= 1f)
					{
						aligned = true;
						break;
					}
				}
			}
			if (!aligned)
			{
				continue;
			}
			foreach (ShapeElement3 shape in covered)
			{
				System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(shape.GetBounds2(), group.Bounds());
				if (group.Kind() != shape.GetModelFill() && overlap.Width / shape.GetBounds2().Width >= 0.95f && overlap.Height / group.Bounds().Height >= 0.75f && overlap.Height / shape.GetBounds2().Height >= 0.75f)
				{
					// White or fully transparent group colours are not copied to the text, but the
					// group is still emptied.
					if (group.Kind() != ColorValue9.White && group.Kind().GetAlpha() != 0)
					{
						shape.SetFillStyle(group.Kind());
					}
					group.Content().ClearChildren();
				}
			}
		}
		foreach (LayoutGroup group in GetGroups())
		{
			if (group.Content().GetChildCount() == 0)
			{
				continue;
			}
			if (!(group.Bounds().Height <= 5f))
			{
				System.Collections.Generic.List<object> covered = new System.Collections.Generic.List<object>();
				// Widens the group by 2 on each side so text touching its edges is found.
				System.Drawing.RectangleF expanded = new System.Drawing.RectangleF(group.Bounds().X - 2f, group.Bounds().Y, group.Bounds().Width + 4f, group.Bounds().Height);
				partitioner.CollectIntersecting(expanded, covered);
				bool matches = false;
				foreach (ShapeElement3 shape in covered)
				{
					System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(shape.GetBounds2(), expanded);
					if (overlap.Height / group.Bounds().Height >= 0.75f && overlap.Height / shape.GetBounds2().Height >= 0.75f && (group.Kind() == ColorValue9.White || (shape.GetFillStyle() != null && shape.GetFillStyle() == group.Kind())))
					{
						matches = true;
						break;
					}
				}
				if (matches)
				{
					group.Content().ClearChildren();
				}
			}
		}
	}

	/// <summary>
	/// Uses groups at most 5 high that run along matching-colour text to set font flags and attach
	/// the group to the text.
	/// </summary>
	private void ApplyTextDecorations(SpatialPartitioner partitioner)
	{
		bool baseline = TextMeasureContext.GetCurrent().GetLayoutEngine().GetAlignment() == DisplayMode4.Baseline;
		foreach (LayoutGroup group in GetGroups())
		{
			if (group.Bounds().Height > 5f)
			{
				continue;
			}
			System.Collections.Generic.List<object> touching = new System.Collections.Generic.List<object>();
			partitioner.CollectIntersecting(group.Bounds(), touching);
			if (touching.Count == 0)
			{
				continue;
			}
			float right = 0f;
			float left = 0f;
			float averageWidth = 0f;
			System.Collections.Generic.List<PathNode2> matched = new System.Collections.Generic.List<PathNode2>();
			int count = 0;
			foreach (ShapeElement3 shape in touching)
			{
				System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(baseline ? GetBaselineBounds(shape) : shape.GetBounds2(), group.Bounds());
				// A shape counts when at least 86% of its width lies on the group and its fill
				// equals the group colour; right starts at 0, so positive coordinates are assumed.
				if (overlap.Width / shape.GetBounds2().Width >= 0.86 && shape.GetModelFill() == group.Kind())
				{
					matched.Add(shape);
					if (count++ != 0)
					{
						left = System.Math.Min(left, shape.GetBounds2().Left);
					}
					else
					{
						left = shape.GetBounds2().Left;
					}
					right = System.Math.Max(right, shape.GetBounds2().Right);
					averageWidth += shape.GetBounds2().Width;
				}
			}
			if (count == 0)
			{
				continue;
			}
			averageWidth /= count;
			float span = right - left;
			// Ratio of the longer to the shorter of span and group width: span 100 and width 110
			// give 1.1; a zero span gives infinity or NaN and the group is skipped.
			float ratio = System.Math.Max(span, group.Bounds().Width) / System.Math.Min(span, group.Bounds().Width);
			bool fitsSpan = baseline && group.Bounds().Left >= left - averageWidth && group.Bounds().Left <= left + 3f && group.Bounds().Right <= right + averageWidth && group.Bounds().Right >= right - 3f;
			// Baseline mode requires the group ends to lie near the text ends; other modes require
			// a ratio of at most 1.2.
			if (!fitsSpan && (baseline || !(ratio <= 1.2f)))
			{
				continue;
			}
			bool decorated = true;
			foreach (ShapeElement3 shape in matched)
			{
				if (shape.GetStyle() == null)
				{
					continue;
				}
				System.Drawing.RectangleF textBounds = shape.GetBounds2();
				float bottomBand = 3f;
				float topBand = 2f;
				if (baseline)
				{
					textBounds = GetBaselineBounds(shape);
					// In Baseline mode both bands are a third of the box height, so height 12
					// gives bands of about 4.
					topBand = (bottomBand = (float)((double)textBounds.Height * 0.33333));
				}
				bool nearBottom = !System.Drawing.RectangleF.Intersect(System.Drawing.RectangleF.FromLTRB(textBounds.Left, textBounds.Bottom - bottomBand, textBounds.Right, textBounds.Bottom), group.Bounds()).IsEmpty;
				bool nearTop = !System.Drawing.RectangleF.Intersect(System.Drawing.RectangleF.FromLTRB(textBounds.Left, textBounds.Top, textBounds.Right, textBounds.Top + topBand), group.Bounds()).IsEmpty;
				short flags = (short)shape.GetStyle().GetStyle();
				// A group crossing the bottom band sets bit 4 and is added to the shape's
				// children; one missing both bands sets bit 8 and is added to its ports.
				if (nearBottom)
				{
					flags = (short)(flags | 4);
					decorated = true;
					shape.GetChildren().Add(group);
				}
				else if (!nearTop)
				{
					flags = (short)(flags | 8);
					decorated = true;
					shape.GetPorts().Add(group);
				}
				else
				{
					decorated = false;
				}
				// When the style already has bit 8, bit 8 is cleared from the new flags and bit
				// 0x10 set instead.
				if ((shape.GetStyle().GetFlags() & 8) != 0)
				{
					flags = (short)(flags & -9);
					flags = (short)(flags | 0x10);
				}
				TextFont font = new TextFont(shape.GetStyle().GetSize(), shape.GetStyle().GetStyle(), shape.GetStyle().GetFont());
				font.SetFlags(flags);
				TextBlock2 model = shape.GetModel();
				// The model is rebuilt with the new font, copying text, geometry, name, border and
				// padding, and the group becomes the anchor even when neither band flag was added.
				TextBlock2 replacement = new TextBlock2(font, model.GetTransform(), model.GetOutline(), model.GetLocation(), model.GetText(), model.GetSize(), model.GetTolerance());
				replacement.SetName(model.GetName());
				replacement.SetBorder(model.GetBorder());
				replacement.SetPadding(model.GetPadding());
				shape.SetModel(replacement);
				shape.SetAnchor(group);
			}
			// decorated reflects only the last matched shape with a style, and stays true if none
			// had one.
			if (decorated)
			{
				group.Content().ClearChildren();
			}
		}
	}

	public System.Collections.Generic.List<LayoutGroup> GetGroups()
	{
		return groups;
	}

	public void SetGroups(System.Collections.Generic.List<LayoutGroup> value)
	{
		groups = value;
	}

	public System.Collections.Generic.List<HandleRenderer.OrderedRegion> GetClipEntries()
	{
		return clipEntries;
	}

	/// <summary>
	/// Runs the recorder over the whole tree and returns it, so callers read both the layout and
	/// the output queue.
	/// </summary>
	internal static LayoutRecorder CreateRecorder(CompositeNode4 root, float height, RegionRenderer renderer, bool drawHandles)
	{
		LayoutRecorder recorder = new LayoutRecorder();
		// A root that is not a SizedItem is wrapped in one 1000 wide, so the walk always starts at
		// the node type whose leave handler pops the stacks.
		if (!(root is SizedItem))
		{
			SizedItem sized = new SizedItem(1000f, height);
			sized.AddChild(root);
			root = sized;
		}
		root.__n8434553e4cedd6c23429b2a2(recorder);
		// Selection handles are drawn only when rotation is on and the caller asks for them.
		if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetRotated() && drawHandles)
		{
			HandleRenderer.DrawSelectionHandles(recorder.GetOutputQueue().efda(), recorder.GetLayout().GetClipEntries());
		}
		return recorder;
	}

	/// <summary>
	/// Adds every element of other, row by row, in order.
	/// </summary>
	internal void AppendAll(RegionLayout other)
	{
		for (int i = 0; i < other.RowCount(); i = checked(i + 1))
		{
			for (int j = 0; j < other[i].GetCount(); j = checked(j + 1))
			{
				AddElement(other[i][j]);
			}
		}
	}

	/// <summary>
	/// Zero-width blocks and blocks whose text equals either of two strings from StringDecoder2
	/// count as not visible.
	/// </summary>
	private static bool HasVisibleText(TextBlock2 block)
	{
		if (!block.GetSize().Width.Equals(0f) && block.GetText() != StringDecoder2.GetString(1580691305) && block.GetText() != StringDecoder2.GetString(1580709212))
		{
			return true;
		}
		return false;
	}
}
