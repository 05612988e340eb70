/// <summary>
/// Records drawing calls as a tree of elements, grouped into sections of pages, so the tree can
/// later be written out page by page. Rewind opens a section. StartRun adds a page box whose group
/// becomes the drawing target through PushState, and FinishLine pops that target and swaps recorded
/// text to subset fonts. Path, fill and text calls turn GDI+ paths, pens and brushes into elements
/// appended to the group on top of targetStack, while transform and clip calls update the nested
/// GraphicsState2, which attaches them to its groups. Brushes with no vector equivalent, and paths
/// under an opacity mask, are rasterized into PNG image elements.
/// </summary>
internal sealed class GraphicsRecorder2 : DrawingElement, IPlayable, IBorderSettings, ITextDrawer
{
	/// <summary>
	/// Holds the pending transform and clip. The transform sits on a root group, and a stack of
	/// nested groups holds one clip each, with the innermost group on top.
	/// </summary>
	private sealed class GraphicsState2
	{
		/// <summary>
		/// Null means no transform has been set; only SetMatrix assigns it, always with a clone.
		/// </summary>
		private System.Drawing.Drawing2D.Matrix matrix;

		/// <summary>
		/// Clones of every non-empty clip path added, in order.
		/// </summary>
		private System.Collections.Generic.List<System.Drawing.Drawing2D.GraphicsPath>
			paths;

		/// <summary>
		/// Starts with rootGroup as its only entry; AddPath pushes a nested group for each further
		/// clip.
		/// </summary>
		private System.Collections.Generic.Stack<GroupElement2> groups;

		private GroupElement2 rootGroup;

		internal GraphicsState2()
		{
			paths =
				new System.Collections.Generic.List<System.Drawing.Drawing2D.GraphicsPath>();
			groups = new System.Collections.Generic.Stack<GroupElement2>();
			rootGroup = new GroupElement2();
			groups.Push(rootGroup);
		}

		internal System.Drawing.Drawing2D.Matrix GetMatrix()
		{
			return matrix;
		}

		/// <summary>
		/// With no stored matrix this returns a new identity matrix without storing it. With one
		/// stored, it returns that same instance, which callers change in place. Either way,
		/// callers then pass the result to SetMatrix, which stores a clone.
		/// </summary>
		internal System.Drawing.Drawing2D.Matrix GetOrCreateMatrix()
		{
			if (matrix == null)
			{
				return new System.Drawing.Drawing2D.Matrix();
			}
			return matrix;
		}

		internal System.Collections.Generic.List<System.Drawing.Drawing2D.GraphicsPath>
			GetPaths()
		{
			return paths;
		}

		internal GroupElement2 GetRootGroup()
		{
			return rootGroup;
		}

		internal GroupElement2 PeekGroup()
		{
			return groups.Peek();
		}

		internal void SetMatrix(System.Drawing.Drawing2D.Matrix transform)
		{
			// Replaces rootGroup only when the stack is empty; the new group is not pushed.
			rootGroup = groups.Count > 0 ? rootGroup : new GroupElement2();
			GroupElement2 root = rootGroup;
			TransformMatrix2 converted = null;
			// A null or identity transform clears the root group's transform rather than storing
			// an identity one.
			if (transform != null && !transform.IsIdentity)
			{
				converted = MatrixConverter.ToTransform(transform);
			}
			root.SetTransform(converted);
			// Keeps a private copy, so later changes to the caller's matrix do not alter the
			// state.
			matrix = transform != null ? transform.Clone() : null;
		}

		internal void AddPath(System.Drawing.Drawing2D.GraphicsPath path)
		{
			// A null or empty path resets clipping. With groups present, the root's clip is
			// cleared and the stack is cut back to the root alone; with none, nothing happens.
			if (path == null || path.PointCount == 0)
			{
				if (groups.Count == 0)
				{
					return;
				}
			}
			if (path == null || path.PointCount == 0)
			{
				if (groups.Count > 0)
				{
					GroupElement2 root = rootGroup;
					root.SetClip(null);
					groups.Clear();
					groups.Push(root);
					return;
				}
			}
			GroupElement2 target;
			// The stack holds at least the root unless it was emptied, in which case a new root is
			// made.
			if (groups.Count <= 0)
			{
				target = new GroupElement2();
				rootGroup = target;
			}
			else
			{
				target = groups.Peek();
			}
			// A group holds one clip, so a second clip gets a new child group pushed on top, and
			// nesting the groups combines the clips. Example: clip A then clip B leaves root(clip
			// A) containing a group with clip B, which PeekGroup then returns.
			if (target.GetClip() != null)
			{
				target = new GroupElement2();
				groups.Peek().Add(target);
				groups.Push(target);
			}
			target.SetClip(new GraphicsPathConverter().Convert(path));
			// Stored as a clone, so the caller's path object is not kept.
			paths.Add(
				(System.Drawing.Drawing2D.GraphicsPath)path.Clone());
		}
	}

	/// <summary>
	/// Pending transform and clip for the next target; replaced by a fresh state on each PushState
	/// and EndClip.
	/// </summary>
	private GraphicsState2 state;

	/// <summary>
	/// 1-based number of the page most recently started, counted across all sections and including
	/// pages skipped by selectedPages.
	/// </summary>
	private int pageIndex;

	/// <summary>
	/// Pages started in the current section; Rewind resets it.
	/// </summary>
	private int sectionPageCount;

	/// <summary>
	/// Next value written by a page-number action; StartRun resets it to 0 for each page.
	/// </summary>
	private int pageNumberCounter;

	/// <summary>
	/// 1-based page numbers to record, taken from Clip by Finish; null records every page.
	/// </summary>
	private System.Collections.Generic.List<int> selectedPages;

	private readonly GraphicsPathConverter pathConverter = new GraphicsPathConverter();

	private readonly BoundsCalculator4 boundsCalculator = new BoundsCalculator4();

	/// <summary>
	/// The outer list holds sections, one per Rewind; each inner list holds the page boxes of that
	/// section.
	/// </summary>
	private System.Collections.Generic.List<System.Collections.Generic.List<ResizableBox>>
		pages = new System.Collections.Generic.List<System.Collections.Generic.List<ResizableBox>>();

	/// <summary>
	/// Groups pushed by PushState; the top one receives the state's root group on the next
	/// PushState.
	/// </summary>
	private readonly System.Collections.Generic.Stack<GroupElement2> groupStack = new System.Collections.Generic.Stack<GroupElement2>();

	/// <summary>
	/// Holds the same entries as groupStack; the top one is where AddToTarget appends new elements.
	/// </summary>
	private readonly System.Collections.Generic.Stack<GroupElement2> targetStack = new System.Collections.Generic.Stack<GroupElement2>();

	/// <summary>
	/// Images made from texture brushes, keyed by brush object; cleared every 20 pages and by
	/// ClearCache.
	/// </summary>
	private System.Collections.Generic.Dictionary<System.Drawing.TextureBrush, ImageAsset>
		textureCache = new System.Collections.Generic.Dictionary<System.Drawing.TextureBrush, ImageAsset>();

	/// <summary>
	/// Text elements recorded per font since the last FinishLine, so they can be rebuilt with
	/// subset fonts.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<FontData2, System.Collections.Generic.List<TextElement>>
		textsByFont = new System.Collections.Generic.Dictionary<FontData2, System.Collections.Generic.List<TextElement>>();

	/// <summary>
	/// Rectangles per id; DrawTextInRect stores only the first one for each id.
	/// </summary>
	private System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>>
		textBoxes =
			new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>>();

	public GraphicsRecorder2()
	{
		InitializeDefaults();
	}

	public GraphicsRecorder2(System.Drawing.Size size)
		: base(size)
	{
		InitializeDefaults();
	}

	/// <summary>
	/// Shares the page list, both stacks, the texture cache, textsByFont and textBoxes with other
	/// by reference, and copies its counters. Elements added through either object therefore land
	/// in the same tree, while the transform and clip state starts empty.
	/// </summary>
	internal GraphicsRecorder2(GraphicsRecorder2 other)
		: base((DrawingElement)other)
	{
		state = new GraphicsState2();
		Opacity = 1f;
		pages = other.pages;
		pageIndex = other.pageIndex;
		sectionPageCount = other.sectionPageCount;
		pageNumberCounter = other.pageNumberCounter;
		groupStack = other.groupStack;
		targetStack = other.targetStack;
		textureCache = other.textureCache;
		textsByFont = other.textsByFont;
		textBoxes = other.textBoxes;
	}

	internal override void Initialize()
	{
		base.Initialize();
		InitializeDefaults();
	}

	/// <summary>
	/// Clears all recording state first, then sets the default font and flat caps on the outline
	/// pen.
	/// </summary>
	private void InitializeDefaults()
	{
		EndClip();
		base.SetEffect
			(new FontWrapper2(FontFactory.GetDefault().CreateFont(StringTable5.Lookup(-844735122), 12f, System.Drawing.FontStyle.Regular)));
		OutlinePen.SetLineCap
			(System.Drawing.Drawing2D.LineCap.Flat, System.Drawing.Drawing2D.LineCap.Flat,
			 System.Drawing.Drawing2D.DashCap.Flat);
	}

	internal System.Collections.Generic.List<System.Collections.Generic.List<ResizableBox>>
		GetPages()
	{
		return pages;
	}

	/// <summary>
	/// Drops the element silently when no target is active, for example before the first StartRun.
	/// </summary>
	private void AddToTarget(Element4 element)
	{
		if (targetStack.Count > 0)
		{
			targetStack.Peek().Add(element);
		}
	}

	internal override void ResetState()
	{
		EndClip();
	}

	internal override void ClearCache()
	{
		textureCache.Clear();
	}

	/// <summary>
	/// Resets paging and both stacks and discards all recorded pages. pageNumberCounter, textBoxes,
	/// textsByFont and the texture cache are left as they are.
	/// </summary>
	internal override void EndClip()
	{
		pageIndex = 0;
		sectionPageCount = 0;
		pages.Clear();
		targetStack.Clear();
		groupStack.Clear();
		state = new GraphicsState2();
		Opacity = 1f;
	}

	/// <summary>
	/// Finds the element that actions and anchors attach to. With no active target it is the last
	/// page box of the last section, which needs at least one section and one page. Otherwise it is
	/// the last child of the current target, or the target itself if it is empty.
	/// </summary>
	private Element4 GetLastElement()
	{
		if (targetStack.Count == 0)
		{
			System.Collections.Generic.List<ResizableBox> boxes = pages
				[pages.Count - 1];
			return boxes[boxes.Count - 1];
		}
		Container3 target = targetStack.Peek();
		if (target.GetChildCount() != 0)
		{
			return target[target.GetChildCount() - 1];
		}
		return target;
	}

	/// <summary>
	/// Takes the page selection from Clip only when Clip carries a non-null int array; otherwise
	/// any earlier selection stays in place.
	/// </summary>
	public void Finish()
	{
		if (!((object)Clip is IIntArrayHolder))
		{
			return;
		}
		if (((IIntArrayHolder)(object)Clip).GetValues() == null)
		{
			return;
		}
		selectedPages =
			new System.Collections.Generic.List<int>
				((System.Collections.Generic.IEnumerable<int>)((IIntArrayHolder)(object)Clip).GetValues());
	}

	public bool StartRun(string name)
	{
		return StartRun(Dimensions.Width, (float)Dimensions.Height);
	}

	/// <summary>
	/// Counters advance before the selection check, so numbering counts skipped pages too. Example:
	/// with selection {2}, the first call sets pageIndex to 1 and returns false without adding a
	/// box; the second sets it to 2 and records the page.
	/// </summary>
	public bool StartRun(float width, float height)
	{
		pageIndex++;
		sectionPageCount++;
		pageNumberCounter = 0;
		if (selectedPages != null)
		{
			if (!selectedPages.Contains(pageIndex))
			{
				return false;
			}
		}
		ResizableBox box = new ResizableBox(width, height);
		// The state's current group becomes the page content, and PushState below makes it the
		// drawing target.
		box.Add(CurrentGroup());
		Opacity = 1f;
		// Flips the y axis for this page: the matrix maps y to height minus y, so with height 792
		// a point at y 0 lands at 792.
		if ((object)Clip is ShapeSettings2 && ((ShapeSettings2)(object)Clip).GetEnabled())
		{
			MultiplyTransform(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, -1f, 0f, height));
		}
		PushState();
		// Needs a section opened by Rewind; the box goes into the last one.
		pages[pages.Count - 1].Add(box);
		return true;
	}

	/// <summary>
	/// Ends the page begun by StartRun by popping its target, then swaps recorded text to subset
	/// fonts.
	/// </summary>
	public void FinishLine()
	{
		PopState2();
		// pageIndex is 1-based, so the cache empties when it reaches 20, 40 and so on.
		if (pageIndex % 20 == 0)
		{
			textureCache.Clear();
		}
		System.Collections.Generic.Dictionary<FontData2, FontData2> subsets = GlyphSubsetCache.GetInstance().BuildSubsets();
		// With no subsets, the texts keep their fonts and the tracking list is simply dropped.
		if (subsets == null)
		{
			textsByFont.Clear();
			return;
		}
		foreach (System.Collections.Generic.KeyValuePair<FontData2, System.Collections.Generic.List<TextElement>>
			entry
			in textsByFont)
		{
			FontData2 subset;
			// Texts whose font has no subset are left unchanged.
			if (!subsets.TryGetValue(entry.Key, out subset))
			{
				continue;
			}
			foreach (TextElement text in entry.Value)
			{
				// Each text is replaced at the same index in its parent, so drawing order is kept.
				// The copy carries over size, style, colors, position, text, rotation, transform,
				// clip, action and mesh.
				Container3 parent = (Container3)(object)text.GetParent();
				int index = parent.IndexOf(text);
				parent.RemoveAt(index);
				TextElement replacement = new TextElement
							(new StyledFont
								(text.GetFont().Size(), text.GetFont().Style(),
									 subset), text.GetFillColor(),
							 text.GetStrokeColor(),
							 text.GetPosition(),
							 text.GetText(),
							 text.GetSize(),
							 text.GetRotation());
				replacement.SetMatrix(text.GetTransform());
				replacement.SetClipPath(text.GetClip());
				replacement.SetAction(text.GetAction());
				replacement.SetMesh(text.GetMesh());
				parent.Insert(index, replacement);
			}
		}
		// Cleared so the next page starts tracking anew.
		textsByFont.Clear();
	}

	public void CopyStateFrom(IBorderSettings other)
	{
	}

	public int GetDepth()
	{
		return pageIndex;
	}

	public int GetCount()
	{
		return sectionPageCount;
	}

	/// <summary>
	/// Opens a new, empty section; later StartRun calls add their boxes to it.
	/// </summary>
	public void Rewind()
	{
		pages.Add
			(new
				System.Collections.Generic.List<ResizableBox>());
		sectionPageCount = 0;
	}

	public void Advance()
	{
	}

	/// <summary>
	/// Attaches an action built from the text and the bounds of the last element.
	/// </summary>
	public void DrawText(string text)
	{
		EmitText(new ActionReader(boundsCalculator.GetBounds(GetLastElement()), text));
	}

	public void DrawText(int page)
	{
		// When Clip is a ShapeSettings2 reporting selected, the action gets a fixed 10 by 10 box
		// at the origin and the page number plus one. Otherwise it gets the last element's bounds
		// and the page unchanged. Example: page 3 becomes 4 when selected.
		bool selected = (object)Clip is ShapeSettings2 && ((ShapeSettings2)(object)Clip).GetSelected();
		System.Drawing.RectangleF bounds = selected ? new System.Drawing.RectangleF(0f, 0f, 10f, 10f) : boundsCalculator.GetBounds(GetLastElement());
		EmitText(new ActionReader(bounds, page + (selected ? 1 : 0)));
	}

	protected void EmitText(ActionReader action)
	{
		// Page-number actions take the next value of pageNumberCounter as their text, starting
		// from 0 on each page: the first such action on a page shows 0, the second 1.
		if (action.GetJumpType() == SlideJumpType.PageNum)
		{
			int number = pageNumberCounter;
			pageNumberCounter = number + 1;
			action.SetText(number.ToString());
		}
		// A path collects several actions, a text holds one that gets replaced, and a group
		// collects them; any other last element gets none.
		Element4 last = GetLastElement();
		if ((object)last is PathElement)
		{
			((PathElement)(object)last).AddAction(action);
			return;
		}
		if ((object)last is TextElement)
		{
			((TextElement)(object)last).SetAction(action);
			return;
		}
		if ((object)last is GroupElement2)
		{
			((GroupElement2)(object)last).AddAction(action);
		}
	}

	/// <summary>
	/// Places an anchor at the top-left of the last element's bounds. Two anchors in a row with
	/// nothing between them throw ArgumentException.
	/// </summary>
	public void DrawTextAt(int id, string text)
	{
		Element4 last = GetLastElement();
		if ((object)last is BlendMode3)
		{
			throw new
				System.ArgumentException
				(StringTable5.Lookup(-844223499));
		}
		System.Drawing.RectangleF bounds = boundsCalculator.GetBounds(last);
		EmitElement(new BlendMode3(bounds.Location, id, text));
	}

	/// <summary>
	/// Adds straight to the last page box of the last section, bypassing the target stack.
	/// </summary>
	public void DrawTextAt(System.Drawing.PointF location, int id, string text)
	{
		BlendMode3 element = new BlendMode3(location, id, text);
		System.Collections.Generic.List<ResizableBox> boxes = pages[pages.Count
																	   - 1];
		boxes[boxes.Count - 1].Add(element);
	}

	protected void EmitElement(BlendMode3 element)
	{
		AddToTarget(element);
	}

	/// <summary>
	/// Only the first rectangle for an id is kept; later calls with the same id change nothing.
	/// </summary>
	public void DrawTextInRect(int id, System.Drawing.RectangleF rect)
	{
		if (!textBoxes.ContainsKey(id))
		{
			textBoxes.Add(id,
				new System.Collections.Generic.List<System.Drawing.RectangleF>() { rect });
		}
	}

	public System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>>
		GetTextBoxes()
	{
		return textBoxes;
	}

	/// <summary>
	/// Pushes the current state first, so the copy and this object share a target stack whose top
	/// is the group built so far.
	/// </summary>
	internal override DrawingElement Duplicate()
	{
		PushState();
		return new GraphicsRecorder2(this);
	}

	/// <summary>
	/// Pops the stack entry pushed by PushState; throws if none is left.
	/// </summary>
	internal override void BeginClip()
	{
		PopState2();
	}

	internal GroupElement2 CurrentGroup()
	{
		return state.PeekGroup();
	}

	/// <summary>
	/// Turns the pending state into the drawing target. Its root group is nested into the current
	/// group, if there is one, and its innermost group is pushed as the new target before a fresh
	/// state begins. Transforms and clips set before this call therefore wrap every element added
	/// until the matching PopState2.
	/// </summary>
	internal void PushState()
	{
		if (groupStack.Count > 0)
		{
			groupStack.Peek().Add
				(state.GetRootGroup());
		}
		groupStack.Push(state.PeekGroup());
		targetStack.Push(state.PeekGroup());
		state = new GraphicsState2();
	}

	/// <summary>
	/// Both stacks are popped together, keeping them the same depth.
	/// </summary>
	internal void PopState2()
	{
		if (groupStack.Count == 0)
		{
			throw new
				 System.InvalidOperationException(StringTable5.Lookup(-845046030));
		}
		groupStack.Pop();
		targetStack.Pop();
	}

	/// <summary>
	/// Sets the transform and clip directly on the last element of the current target, replacing
	/// earlier ones; only path and text elements take them. Nothing happens when the target is
	/// empty or both arguments are null. When only one argument is given, the other property is
	/// cleared. The target stack must not be empty.
	/// </summary>
	internal override void ApplyPath(System.Drawing.Drawing2D.Matrix matrix, System.Drawing.Drawing2D.GraphicsPath path)
	{
		if (targetStack.Peek().GetChildCount()
			== 0 || (matrix == null && path == null))
		{
			return;
		}
		TransformMatrix2 transform = null;

		if (matrix != null)
		{
			transform = MatrixConverter.ToTransform(matrix);
		}
		PathElement clip = null;
		if (path != null)
		{
			clip = pathConverter.Convert(path);
		}
		Element4 last = targetStack.Peek()
					 [targetStack.Peek().GetChildCount() - 1];
		PathElement pathElement = (object)last as PathElement;
		TextElement textElement = (object)last as TextElement;
		if (pathElement != null)
		{
			pathElement.SetTransform(transform);
			pathElement.SetClip(clip);
		}
		if (textElement != null)
		{
			textElement.SetMatrix(transform);
			textElement.SetClipPath(clip);
		}
	}

	/// <summary>
	/// Returns a copy, so callers cannot change the stored transform; returns null when none is
	/// set.
	/// </summary>
	internal override System.Drawing.Drawing2D.Matrix CreateMatrix()
	{
		if (state.GetMatrix() == null)
		{
			return null;
		}
		return state.GetMatrix().Clone();
	}

	internal override void ApplyMatrix(System.Drawing.Drawing2D.Matrix matrix)
	{
		ApplyMatrix2(matrix);
	}

	/// <summary>
	/// Matrix.Multiply uses prepend order by default, so the given matrix is applied before the
	/// existing transform. An identity matrix changes nothing and is skipped.
	/// </summary>
	internal override void MultiplyTransform(System.Drawing.Drawing2D.Matrix matrix)
	{
		if (matrix.IsIdentity)
		{
			return;
		}
		System.Drawing.Drawing2D.Matrix current = state.GetOrCreateMatrix();
		current.Multiply(matrix);
		ApplyMatrix2(current);
	}

	/// <summary>
	/// Translates the current transform by (x, y); (0, 0) is skipped, so no matrix is created.
	/// </summary>
	internal override void MoveTo(double x, double y)
	{
		if (x.Equals(0d) && y.Equals(0d))
		{
			return;
		}
		System.Drawing.Drawing2D.Matrix current = state.GetOrCreateMatrix();
		current.Translate((float)x, (float)y);
		ApplyMatrix2(current);
	}

	internal override void Rotate(double angle)
	{
		if (angle.Equals(0d))
		{
			return;
		}
		System.Drawing.Drawing2D.Matrix current = state.GetOrCreateMatrix();
		// The angle is in radians and is turned into degrees for Matrix.Rotate: pi/2 becomes 90.
		current.Rotate((float)(angle * 57.29577951308232));
		ApplyMatrix2(current);
	}

	/// <summary>
	/// Scales the current transform by (scaleX, scaleY) using a diagonal matrix; (1, 1) is skipped.
	/// </summary>
	internal override void LineTo(double scaleX, double scaleY)
	{
		if (scaleX.Equals(1d) && scaleY.Equals(1d))
		{
			return;
		}
		System.Drawing.Drawing2D.Matrix current = state.GetOrCreateMatrix();
		current.Multiply
			(new System.Drawing.Drawing2D.Matrix((float)scaleX, 0f, 0f, (float)scaleY, 0f, 0f));
		ApplyMatrix2(current);
	}

	/// <summary>
	/// Shears the current transform; (0, 0) is skipped.
	/// </summary>
	internal override void Shear(double shearX, double shearY)
	{
		if (shearX.Equals(0d) && shearY.Equals(0d))
		{
			return;
		}
		System.Drawing.Drawing2D.Matrix current = state.GetOrCreateMatrix();
		current.Shear((float)shearX, (float)shearY);
		ApplyMatrix2(current);
	}

	internal void ApplyMatrix2(System.Drawing.Drawing2D.Matrix matrix)
	{
		state.SetMatrix(matrix);
	}

	/// <summary>
	/// A null or empty path clears the clip; any other path nests inside the clips already set, as
	/// GraphicsState2.AddPath does.
	/// </summary>
	internal override void AddPath(System.Drawing.Drawing2D.GraphicsPath path)
	{
		AddClipPath(path);
	}

	protected void AddClipPath(System.Drawing.Drawing2D.GraphicsPath path)
	{
		IntersectClip(path);
	}

	internal void IntersectClip(System.Drawing.Drawing2D.GraphicsPath path)
	{
		state.AddPath(path);
	}

	internal override void SetPenWidth(float width)
	{
		GetOutlinePen().Width = width;
	}

	internal override void SetLineCap(System.Drawing.Drawing2D.LineCap cap)
	{
		System.Drawing.Pen pen = GetOutlinePen();
		pen.StartCap = cap;
		GetOutlinePen().EndCap = cap;
	}

	internal override void SetLineJoin(System.Drawing.Drawing2D.LineJoin join)
	{
		GetOutlinePen().LineJoin = join;
	}

	internal override void SetMiterLimit(float limit)
	{
		GetOutlinePen().MiterLimit = limit;
	}

	/// <summary>
	/// An empty pattern switches back to a solid line and leaves offset and cap untouched. Setting
	/// DashPattern on a GDI+ pen makes its DashStyle Custom, which CreateStrokeElement relies on to
	/// copy the pattern.
	/// </summary>
	internal override void SetDashPattern(double[] pattern, double offset,
										  System.Drawing.Drawing2D.DashCap cap, float width)
	{
		float[] dashes = new float[pattern.Length];
		for (int i = 0; i < pattern.Length; i++)
		{
			dashes[i] = (float)pattern[i];
		}
		if (dashes.Length == 0)
		{
			GetOutlinePen().DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			return;
		}
		GetOutlinePen().DashPattern = dashes;
		GetOutlinePen().DashOffset = (float)offset;
		GetOutlinePen().DashCap = cap;
	}

	/// <summary>
	/// A solid brush only changes the pen color; other brushes replace the pen's brush.
	/// </summary>
	internal override void ApplyBrush(System.Drawing.SolidBrush brush)
	{
		GetOutlinePen().Color = brush.Color;
	}

	internal override void ApplyBrush
		(System.Drawing.Drawing2D.LinearGradientBrush brush)
	{
		ApplyBrush((System.Drawing.Brush)brush);
	}

	internal override void ApplyBrush(System.Drawing.TextureBrush brush)
	{
		ApplyBrush((System.Drawing.Brush)brush);
	}

	internal override void ApplyBrush(System.Drawing.Brush brush)
	{
		GetOutlinePen().Brush = brush;
	}

	/// <summary>
	/// Paths that convert to no segments are skipped. With an opacity mask, the stroked element is
	/// rasterized and masked into an image element instead.
	/// </summary>
	internal override void DrawPath(System.Drawing.Drawing2D.GraphicsPath path)
	{
		PathElement element = pathConverter.Convert(path);
		if (element == null || element.GetChildCount() == 0)
		{
			return;
		}
		element.SetStroke
			(CreateStrokeElement(GetOutlinePen(), GetFill(), Opacity, path));
		if (GetOpacityMask() == null)
		{
			AddToTarget(element);
			return;
		}
		AddToTarget(RenderMasked(element, GetOpacityMask()));
	}

	/// <summary>
	/// Follows the same flow as DrawPath, but the brush element is sized to the path bounds without
	/// any pen width.
	/// </summary>
	internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path)
	{
		PathElement element = pathConverter.Convert(path);
		if (element == null || element.GetChildCount() == 0)
		{
			return;
		}
		element.SetFill
			(CreateBrushElement(GetFill(), Opacity, path, 0f));
		if (GetOpacityMask() == null)
		{
			AddToTarget(element);
			return;
		}
		AddToTarget(RenderMasked(element, GetOpacityMask()));
	}

	internal override void DrawText(string text, double x, double y)
	{
		// Uses the measured string width as the element width.
		DrawText(text, x, y, (double)CurrentFont().CurrentFont().MeasureString(text),
			(MeshData)null, false);
	}

	internal override void DrawText(string text, double x, double y, double width, MeshData mesh, bool buildLayout = false)
	{
		// Height is the ascent plus descent of the current font; colors stay empty because the
		// fill brush set below supplies them.
		TextElement element = new TextElement(CurrentFont().CurrentFont(),
						ColorValue6.Empty, ColorValue6.Empty,
						new System.Drawing.PointF((float)x, (float)y), text,
						new System.Drawing.SizeF((float)width,
							CurrentFont().CurrentFont().Ascent()
							+ CurrentFont().CurrentFont().Descent()), 0f);
		CoordinateMode mode = (object)Clip is ShapeSettings2
					  ? (CoordinateMode)((ShapeSettings2)(object)Clip).GetMode()
					  : default(CoordinateMode);
		MeshPattern pattern = (object)mesh as MeshPattern;
		bool clipping = pattern != null && pattern.IsClipping();
		// Render mode 1 applies only when Clip is a ShapeSettings2 in Clip mode and the mesh is a
		// clipping MeshPattern; otherwise it is 0.
		element.SetRenderMode((mode == CoordinateMode.Clip & clipping) ? 1 : 0);
		// The fill is built over the text's bounding rectangle, which sets the area for brushes
		// that get rasterized.
		System.Drawing.Drawing2D.GraphicsPath boundsPath = new System.Drawing.Drawing2D.GraphicsPath();
		boundsPath.AddRectangle(element.GetBounds());
		element.SetTextFill(CreateBrushElement(GetFill(), Opacity, boundsPath, 0f));
		element.SetTextStroke(null);
		// A deferred MeshPattern is not attached here.
		if (pattern == null || !pattern.IsDeferred())
		{
			element.SetMesh(mesh);
		}
		if (buildLayout)
		{
			element = new TextLayoutBuilder(element).GetResource();
		}
		// Registered under its font so FinishLine can swap in a subset font; when buildLayout is
		// set, the registered element is the built layout.
		System.Collections.Generic.List<TextElement> texts;
		if (!textsByFont.TryGetValue(CurrentFont().CurrentFont().Font(), out texts))
		{
			textsByFont.Add
				(CurrentFont().CurrentFont().Font(),
				 texts = new System.Collections.Generic.List<TextElement>());
		}
		texts.Add(element);
		AddToTarget(element);
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-845045941);
	}

	/// <summary>
	/// The brush element is sized using the pen width, so a rasterized brush covers the full
	/// stroke. Dash pattern, offset and cap are copied only for Custom dash styles; predefined
	/// styles carry just the style.
	/// </summary>
	internal PenSettings CreateStrokeElement(System.Drawing.Pen pen, System.Drawing.Brush brush, float opacity, System.Drawing.Drawing2D.GraphicsPath path)
	{
		PenSettings settings = new PenSettings
					  (CreateBrushElement(brush, opacity, path, pen.Width),
					   pen.Width);
		settings.SetStartCap(pen.StartCap);
		settings.SetEndCap(pen.EndCap);
		settings.SetLineJoin(pen.LineJoin);
		settings.SetMiterLimit(pen.MiterLimit);
		settings.SetDashStyle(pen.DashStyle);
		if (pen.DashStyle != System.Drawing.Drawing2D.DashStyle.Custom)
		{
			return settings;
		}
		float[] pattern = new float[pen.DashPattern.Length];
		for (int i = 0; i < pattern.Length; i++)
		{
			pattern[i] = pen.DashPattern[i];
		}
		settings.SetDashPattern(pattern);
		settings.SetStartOffset(pen.DashOffset);
		settings.SetDashCap(pen.DashCap);
		return settings;
	}

	/// <summary>
	/// Reuses images only when Clip is a ShapeSettings2 reporting dirty; a cached image keeps the
	/// opacity that was in effect when it was first made.
	/// </summary>
	private ImageAsset GetTextureImage(System.Drawing.TextureBrush brush)
	{
		bool useCache = (object)Clip is ShapeSettings2 && ((ShapeSettings2)(object)Clip).GetDirty();
		ImageAsset image;
		if (useCache && textureCache.TryGetValue(brush, out image))
		{
			return image;
		}
		image = new ImageAsset(brush.Image);
		image.SetFormat(System.Drawing.Imaging.ImageFormat.Png);
		image.SetTransform(MatrixConverter.ToTransform(brush.Transform));
		image.SetWrapMode(brush.WrapMode);
		image.SetOpacity(Opacity);
		if (useCache)
		{
			textureCache.Add(brush, image);
		}
		return image;
	}

	/// <summary>
	/// A solid brush becomes a color with opacity folded into alpha, and a texture brush becomes an
	/// image of its texture. Any other brush, such as a gradient, is painted into a bitmap covering
	/// the path bounds. That needs a path; without one, NotSupportedException is thrown.
	/// </summary>
	internal BrushBase3 CreateBrushElement(System.Drawing.Brush brush, float opacity, System.Drawing.Drawing2D.GraphicsPath path, float penWidth)
	{
		if (brush is System.Drawing.SolidBrush)
		{
			return new ContextBinding(ToColorValue(((System.Drawing.SolidBrush)brush).Color, opacity));
		}
		if (brush is System.Drawing.TextureBrush)
		{
			return GetTextureImage((System.Drawing.TextureBrush)brush);
		}
		if (path == null)
		{
			throw new
				 System.NotSupportedException(brush.GetType().Name
											  + StringTable5.Lookup(-844223585));
		}
		// A non-zero pen width widens the bounds to include the stroke.
		System.Drawing.Pen boundsPen = penWidth.Equals(0f)
														  ? null
														  : new System.Drawing.Pen(System.Drawing.Color.Empty, penWidth);
		System.Drawing.RectangleF bounds = path.GetBounds(new System.Drawing.Drawing2D.Matrix(), boundsPen);
		if (boundsPen != null)
		{
			boundsPen.Dispose();
		}
		// Size is truncated, with at least one pixel per side: bounds of 10.7 by 0.4 give a 10 by
		// 1 bitmap.
		System.Drawing.Bitmap bitmap = new
			   System.Drawing.Bitmap(System.Math.Max(1, (int)bounds.Width),
									 System.Math.Max(1, (int)bounds.Height));
		bitmap.SetResolution(96f, 96f);
		using (System.Drawing.Graphics graphics =
			   System.Drawing.Graphics.FromImage(bitmap))
		{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			// Shifts drawing so the bounds' top-left lands on pixel (0, 0), and the image
			// transform below moves it back. Example: bounds at (30, 40) are drawn at the origin
			// and the image is placed at (30, 40).
			graphics.Transform = new System.Drawing.Drawing2D.Matrix
								(1f, 0f, 0f, 1f,
								 -bounds.Left,
								 -bounds.Top);
			graphics.FillRectangle(brush, bounds);
			ImageAsset image = new ImageAsset(bitmap);
			image.SetFormat(System.Drawing.Imaging.ImageFormat.Png);
			image.SetTransform(new TransformMatrix2(1f, 0f, 0f,
									 1f, bounds.Left,
									 bounds.Top));
			image.SetOpacity(opacity);
			return image;
		}
	}

	private static ColorValue6 ToColorValue(System.Drawing.Color color,
							float opacity)
	{
		// Opacity scales only alpha, truncated to a byte: alpha 255 at opacity 0.5 gives 127.
		return ColorValue6.FromArgb((int)(byte)(color.A * opacity), (int)color.R,
			(int)color.G, (int)color.B);
	}

	/// <summary>
	/// Builds a bitmap with color channels from colorSource and alpha from alphaSource, pixel by
	/// pixel. alphaSource must be at least as large as colorSource. Both are read as 32bpp ARGB,
	/// stored per pixel as blue, green, red, alpha, so byte 3 is alpha.
	/// </summary>
	private static System.Drawing.Bitmap CombineAlpha(System.Drawing.Bitmap colorSource,
											  System.Drawing.Bitmap alphaSource)
	{
		System.Drawing.Rectangle area = new
			   System.Drawing.Rectangle(0, 0,
										colorSource.Width,
										colorSource.Height);
		System.Drawing.Imaging.BitmapData alphaData = alphaSource.LockBits(area, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Imaging.BitmapData colorData = colorSource.LockBits(area, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		byte[] alphaBytes = new
					 byte[alphaData.Stride * colorSource.Height];
		byte[] colorBytes = new
					 byte[colorData.Stride * colorSource.Height];
		System.Runtime.InteropServices.Marshal.Copy
			(alphaData.Scan0, alphaBytes, 0, alphaBytes.Length);
		System.Runtime.InteropServices.Marshal.Copy
			(colorData.Scan0, colorBytes, 0, colorBytes.Length);
		System.Drawing.Bitmap result = new
			   System.Drawing.Bitmap(colorSource.Width,
									 colorSource.Height,
									 System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		System.Drawing.Imaging.BitmapData resultData = result.LockBits(area, System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		byte[] resultBytes = new
					 byte[resultData.Stride * colorSource.Height];
		// The result's stride indexes all three buffers, which holds when they share width and
		// pixel format.
		for (int y = 0; y < colorSource.Height; y++)
		{
			int row = y * resultData.Stride;
			for (int x = 0; x < colorSource.Width; x++)
			{
				resultBytes[row + 4 * x] = colorBytes[row + 4 * x];
				resultBytes[row + 4 * x + 1] = colorBytes[row + 4 * x + 1];
				resultBytes[row + 4 * x + 2] = colorBytes[row + 4 * x + 2];
				resultBytes[row + 4 * x + 3] = alphaBytes[row + 4 * x + 3];
			}
		}
		// Source bits are released before the result is written back; the returned bitmap belongs
		// to the caller.
		alphaSource.UnlockBits(alphaData);
		colorSource.UnlockBits(colorData);
		System.Runtime.InteropServices.Marshal.Copy
			(resultBytes, 0, resultData.Scan0, resultBytes.Length);
		result.UnlockBits(resultData);
		return result;
	}

	/// <summary>
	/// Draws the element into one bitmap and fills the mask brush over the element's outline in
	/// another. The color of the first is then merged with the alpha of the second into a PNG image
	/// placed at the element's bounds.
	/// </summary>
	private static ImageElement5 RenderMasked(PathElement element, System.Drawing.Brush mask)
	{
		BoundsCalculator3 calculator = new BoundsCalculator3();
		element.Accept((ElementVisitor)calculator);
		System.Drawing.RectangleF bounds = calculator.GetPath().GetBounds();
		// Pixel size is the bounds times 2.0833333, rounded up: a 48-unit width gives 100 pixels.
		int width = (int)System.Math.Ceiling((double)(bounds.Width * 2.0833333f));
		int height = (int)System.Math.Ceiling((double)(bounds.Height * 2.0833333f));
		using (System.Drawing.Bitmap content = new
				   System.Drawing.Bitmap(width, height,
										 System.Drawing.Imaging.PixelFormat.Format32bppArgb))
		{
			content.SetResolution(200f, 200f);
			using (System.Drawing.Bitmap alpha =
				new System.Drawing.Bitmap(width, height,
										  System.Drawing.Imaging.PixelFormat.Format32bppArgb))
			{
				alpha.SetResolution(200f, 200f);
				PageRenderer5 renderer = new PageRenderer5(null);
				using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(content))
				{
					// Scales by 0.75 and moves the bounds' top-left to the bitmap origin.
					graphics.Transform = new System.Drawing.Drawing2D.Matrix(0.75f, 0f, 0f, 0.75f, -bounds.X * 0.75f, -bounds.Y * 0.75f);
					renderer.Render(element, graphics, null);
				}
				using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(alpha))
				{
					// The mask uses the same factor as the pixel size, so the outline spans the
					// whole bitmap.
					graphics.ScaleTransform(2.0833333f, 2.0833333f);
					graphics.TranslateTransform(-bounds.X, -bounds.Y);
					graphics.FillPath(mask, calculator.GetPath());
				}
				using (System.Drawing.Bitmap combined = CombineAlpha(content, alpha))
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
				{
					combined.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
					// The image is placed at the element's bounds in the original units, not at
					// its pixel size.
					return new ImageElement5(bounds.Location, bounds.Size, stream.ToArray());
				}
			}
		}
	}

	/// <summary>
	/// Writes each recorded page to its own file in path's directory. File names come from path's
	/// base name plus the 1-based section and page numbers, and FileMode.Create overwrites existing
	/// files.
	/// </summary>
	internal void ExportElements(string path)
	{
		Decoder decoder = new Decoder();
		for (int section = 0; section < pages.Count; section++)
		{
			for (int page = 0; page < pages[section].Count; page++)
			{
				using (System.IO.Stream stream = System.IO.File.Open(string.Format(StringTable5.Lookup(-844221374),
						new object[]
						{
							System.IO.Path.GetDirectoryName(path),
							System.IO.Path.GetFileNameWithoutExtension(path),
							section + 1,
							page + 1
						}), System.IO.FileMode.Create))
				{
					decoder.Write(stream, (Element4)pages[section][page], true);
				}
			}
		}
	}
}
