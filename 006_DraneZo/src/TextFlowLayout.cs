/*
 * Lays out a flow of tree nodes into one LineBox at a time. The nested ElementSource pulls nodes
 * from the owner on demand, and __n4072660643bcb96af8edebc0 moves them into children, wrapping
 * runs of IBufferOps nodes in ModuleContext objects. __nc31e9cbbf4630d75d3eced61 lays annotation
 * entries into a box made by GetOrCreateBox and then releases it. The visitor methods record
 * missing edges, clips and fills, which are read only when a box is built or finished, and
 * ResetFlags clears them after each box.
 */
using System;
using System.Collections.Generic;
using System.Windows;

internal sealed class TextFlowLayout : ContainerBase2, IDrawingVisitor
{
	private LineBox lineBox;

	protected IValueSlot<ITreeNode> source;

	private CellBox cellBox;

	/// <summary>
	/// These four flags are set only by the visitor methods and read only when GetOrCreateBox
	/// builds a new box.
	/// </summary>
	private bool primaryEdgeMissing;

	private bool secondaryEdgeMissing;

	private bool primaryClipMissing;

	private bool secondaryClipMissing;

	private IntVector3 primaryFill;

	private IntVector3 secondaryFill;

	private bool terminatorAdded;

    /// <summary>
    /// Defaults used until Initialize replaces them with the font's metrics.
    /// </summary>
    private int fontAscent = 12000;
    private int fontDescent = 2000;


    /// <summary>
    /// Recorded by the last fresh child build: the child's opacity for a DocumentBlock, and its
    /// blend-mode X otherwise.
    /// </summary>
    private int savedWidth;

	public TextFlowLayout(Document4 document)
		: base(document)
	{
		source = new ElementSource(this);
	}

	public override void Initialize()
	{
		base.Initialize();
		Document4 document = GetDocument();
		DocumentHandle handle = document.__nbb918e2ebcfd71d98d6247f4().__n621240e56e5d554384ebd0cf();
		CacheKey3[] styleInfos = document.awjo().bjee(handle);
		// bjee must return at least one entry; only the first one is used.
		ConstantTable metrics = handle.gzhw(styleInfos[0], ((INumericValue2)GetDocument().awjo().bjds).Offset(this), document.awjo().bjea());
		fontAscent = metrics.gndf();
		// Stored with the opposite sign of gndh, and subtracted in ComputeCenterOffset.
		fontDescent = -metrics.gndh();
		cellBox = document.awjy().dgji(this).__nc8564fb7cf7f676737687b1b();
		fxjr = ((INumericValue2)document.awjl().cgmd).Offset(this);
		fxjs = ((INumericValue2)document.awjl().cgme).Offset(this);
		fxjl = ((INumericValue2)document.awjl().cgmb.__n656b461799f83e89c8a90cbd().dgji(this).__nc8564fb7cf7f676737687b1b()).Offset(this);
		fxjm = ((INumericValue2)document.awjl().cgmc.__n656b461799f83e89c8a90cbd().dgji(this).__nc8564fb7cf7f676737687b1b()).Offset(this);
	}

	public override List<IShapeLayer> BuildLines(ShapeStyle4 style, int index)
	{
		return BuildLines(style, index, null, null, null);
	}

	public override List<IShapeLayer> BuildLines(ShapeStyle4 style, int index, Stack<ITreeNode> pending, AnnotationEntry entry, ITreeNode anchor)
	{
		// Flags left over from the previous box are cleared first. The session calls around the
		// base build receive fxjl and fxjm, which Initialize sets.
		ResetFlags();
		LayoutSession session = fxld(this).fxle();
		session.gznk(fxjl, this);
		List<IShapeLayer> result = base.BuildLines(style, index, pending, entry, anchor);
		if (foum is aagd block)
		{
			// Block height is the larger of the style's blend-mode Y and the session's value.
			block.gsro = Math.Max(style.GetBlendMode().GetY(), session.gzmx(this));
		}
		session.gznl(fxjm, this);
		__n92959e6ac7407397f4642869();
		return result;
	}

	protected override List<IShapeLayer> __n68beae78b8124cdab8eaeab0(ITreeNode node, ShapeStyle4 parentStyle, ShapeStyle4 childStyle, int index, Stack<ITreeNode> pending, AnnotationEntry entry, ITreeNode anchor)
	{
		childStyle.CopySegments(parentStyle);
        // Modules take this layout's offset as opacity. Other nodes take the document's awkj
        // value, unless its kind code is 9, in which case the copied value stays.
        if (node is ModuleContext)
        {
            childStyle.SetOpacity(GetOffset());
        }
        else if (GetDocument().awkj().dgji(this).__n840e4bc5f268a8b62d3903bc() != 9)
        {
            childStyle.SetOpacity(((INumericValue2)GetDocument().awkj().dgji(this).__nc8564fb7cf7f676737687b1b()).Offset(this));
        }
        // Only the first child is marked with flag 16.
        if (node == foun[0])
		{
			childStyle.SetFlag(16);
		}
		// A null pending stack means a fresh build. Otherwise the node resumes from pending, and
		// for a ModuleContext the entry must be a BorderLine or the cast throws.
		if (pending == null)
		{
			List<IShapeLayer> result = node.CollectNodes(childStyle, index);
			if (node is DocumentBlock)
			{
				savedWidth = childStyle.GetOpacity();
			}
			else
			{
				savedWidth = childStyle.GetBlendMode().GetX();
			}
			// aauz nodes widen the parent's blend mode so that it covers the child's.
			if (node is aauz)
			{
				parentStyle.SetBlendMode(parentStyle.GetBlendMode().MaxWith(childStyle.GetBlendMode()));
			}
			if (foum is qjd)
			{
				__na0546e0178246757e85acbcb(savedWidth);
			}
			return result;
		}
		if (node is ModuleContext module)
		{
			return module.__nccb6e8e09f6c1a2f2e810f5b(childStyle, index, (BorderLine)entry);
		}
		return node.CollectNodes(childStyle, index, pending, entry, anchor);
	}

	private void ResetFlags()
	{
		primaryEdgeMissing = false;
		secondaryEdgeMissing = false;
		primaryClipMissing = false;
		secondaryClipMissing = false;
		primaryFill = null;
		secondaryFill = null;
	}

	public override bool __n4072660643bcb96af8edebc0(int limit)
	{
		// Nodes waiting in foux are drained into the source before any node is read.
		if (foux() != null)
		{
			while (foux().HasValue())
			{
				source.Push(foux().GetValue());
			}
		}
		bool empty = true;
		while (source.HasValue())
		{
			empty = false;
			ITreeNode node = source.GetValue();
			// Nodes that are not IBufferOps are added alone, and so are szu nodes even when they
			// are IBufferOps; any other node starts a module.
			if ((!(node is IBufferOps)) || node is szu)
			{
				AddChild(node);
			}
			else
			{
				ModuleContext item = WrapInModule(node);
				AddChild(item);
			}
			// Stops as soon as the child count exceeds limit: with a limit of 3, it returns true
			// right after the fourth child is added.
			if (limit < foun.Count)
			{
				return true;
			}
		}
		// This happens once per instance: if no node arrived and the position code is not 95, a
		// run holding a single '.' is passed to the document. A node that then appears is wrapped
		// in a module flagged with fyyh(true).
		if (empty && ((Document4)galu).__ncbaf9722559d75ec83644aaf() != 95 && !terminatorAdded)
		{
			terminatorAdded = true;
			Document4 document = (Document4)galu;
			jti run = new jti(document, new jti(document, null));
			document.__n21840909414e17a1f5455bfa(new char[1] { '.' }, 0, 1, run, null);
			document.__nb0b9cb9229580101cce64bf2(document.ezut());
			fouo = document.__n30c0901a0b0a748aaf319241();
			if (source.HasValue())
			{
				ITreeNode next = source.GetValue();
				fouo = null;
				ModuleContext module = WrapInModule(next);
				module.fyyh(true);
				AddChild(module);
			}
		}
		return false;
	}

	internal int GetCurrentPosition()
	{
		return ((Document4)galu).__ncbaf9722559d75ec83644aaf();
	}

	/// <summary>
	/// Gathers the node and the IBufferOps nodes after it into one module that uses this layout's
	/// cell box and font metrics. aauz nodes whose gwra() is true become separate children without
	/// ending the run, and any other node ends it.
	/// </summary>
	private ModuleContext WrapInModule(ITreeNode node)
	{
		ModuleContext module = new ModuleContext(GetDocument(), cellBox, fontAscent, fontDescent);
		List<ITreeNode> list = new List<ITreeNode>();
		list.Add(node);
		while (source.HasValue())
		{
			ITreeNode next = source.GetValue();
			if (next is IBufferOps)
			{
				list.Add(next);
				continue;
			}
			if (next is aauz && ((aauz)next).gwra())
			{
				AddChild(next);
				continue;
			}
			source.Current();
			break;
		}
		module.SetChildren(list);
		return module;
	}

	public override CompositeNode GetPageSetup()
	{
		return GetDocument().awjt();
	}

	public override CompositeNode GetMarginProperties()
	{
		return GetDocument().awjs();
	}

	public override CompositeNode GetColumnProperties()
	{
		return GetDocument().awjr();
	}

	public override void __nc31e9cbbf4630d75d3eced61(IValueCell<AnnotationEntry> entries, ShapeStyle4 style)
	{
		// The box is created first, so the entries below are laid into it.
		GetOrCreateBox(null);
		if (style.GetPadding() > 0)
		{
			fxke(0.0, IntVector3.Create(style.GetPadding()));
		}
		ITreeNode lastOwner = null;
		List<AnnotationEntry> list = new List<AnnotationEntry>();
		ShapeStyle4 childStyle = new ShapeStyle4(0, null);
		childStyle.SetPaint(GetDocument().awjk());
		childStyle.SetMiterLimit(style.GetMiterLimit());
		if (style.GetMargin() > 0)
		{
			childStyle.SetMargin(style.GetMargin());
		}
		AnnotationEntry first = null;
		AnnotationEntry last = null;
		while (entries.HasValue())
		{
			AnnotationEntry current = entries.GetValue();
			// first and last track only entries whose fnqw() is not negative; they bound the fovq
			// calls and the final fovs.
			if (current.fnqw() >= 0)
			{
				if (first == null)
				{
					first = current;
				}
				last = current;
			}
			AnnotationEntry resolved = current;
			if (current is ItemCallbackImpl)
			{
				resolved = current.__nbe29bbae09e053d2b418aa01();
			}
			// An entry is kept when it is non-null and either belongs to another node or is a
			// ContainerBase2.xgu.
			if (resolved != null && (resolved.fnqu() != this || resolved is ContainerBase2.xgu))
			{
				list.Add(resolved);
				lastOwner = resolved.fnqu();
			}
		}
		__n6ee7d9bd17269db2a2645f08();
        fovq(true, fovl(first), fovm(last)); 
		cjg<AnnotationEntry> iterator = new cjg<AnnotationEntry>(new ListIterator<AnnotationEntry>(list));
		ITreeNode node;
		while ((node = iterator.avjd()) != null)
		{
			// Flag 128 is on only for the last owner, and only when the style is smooth. Opacity
			// loses both side offsets: 10000 with fxjr 500 and fxjs 300 gives 9200.
			childStyle.SetFlag(128, style.IsSmooth() && node == lastOwner);
			childStyle.SetLineKind(style.GetLineKind());
			childStyle.SetOpacity(style.GetOpacity() - fxjr - fxjs);
			node.__nc31e9cbbf4630d75d3eced61(iterator, childStyle);
		}
		fovq(false, fovl(first), fovm(last));
		int kind = GetDocument().__n60297fbbd848aca9fd28ff90();
		if (kind == 39 || kind == 135)
		{
			lineBox.anuq(Math.Max(fxld(this).fxle().gzmy(), lineBox.__n0a773f2aafa6813bb3dbea3d()));
		}
        // Fills are applied last, then the box is released and dropped and the flags are cleared,
        // so the next box starts clean.
        LayoutHelper.ageg(lineBox, style.GetMiterLimit(), primaryFill, secondaryFill);
        ReleaseBox();
		lineBox = null;
		ResetFlags();
        fovs(last);
    }

    public override ArgumentSet GetOrCreateBox(ArgumentSet arguments)
	{
		// A box is built once and reused until __nc31e9cbbf4630d75d3eced61 drops it, so the edge
		// and clip flags matter only here. Decoration is reapplied on every call while fouz() is
		// set.
		if (lineBox == null)
		{
			lineBox = new LineBox();
			lineBox.anuo(base.GetOffset());
			lineBox.anut(GetDocument().bnsh());
			LayoutHelper.agei(lineBox, GetDocument().__n00a939a232bb77249df6a129(), GetDocument().__n241cb17b5fd14cff1138a314());
			foum.__ne460f2bbf1867df8580a19b1(lineBox);
			LayoutHelper.ageo(lineBox, GetDocument().awkf());
			LayoutHelper.agem(lineBox, GetDocument().__n778e4ef03615385c4998a8ce());
			LayoutHelper.agen(lineBox, GetDocument().__n172f7ab4e214864383e712b5());
            LayoutHelper.agdy(lineBox, GetDocument().awjn(), this);
            LayoutHelper.agex(lineBox, GetDocument().awkq()); 
            LayoutHelper.agdw(lineBox, GetDocument().awjm(), primaryEdgeMissing, secondaryEdgeMissing, false, false, this);
			LayoutHelper.agea(lineBox, GetDocument().awjm(), primaryClipMissing, secondaryClipMissing, false, false, this);
            LayoutHelper.agee(lineBox, GetDocument().awjm(), fxjr, fxjs, this);
            fxkd(lineBox);
		}
		if (fouz() != null)
        {
            DecorationPainter.fovb(lineBox, fouz(), GetStyle());
        }
		return lineBox;
	}

	internal int GetBoxCount()
	{
		// Returns 0 when no box is open or when its awnn() list is null.
		if (lineBox == null)
		{
			return 0;
		}
		if (lineBox.awnn() != null)
		{
			return lineBox.awnn().Count;
		}
		return 0;
	}

	public override void AddChild(ArgumentSet arguments)
	{
		// Calls made while no box is open are ignored. An argument that is not an ActionResult2
		// must be a LineBox, or the cast throws.
		if (lineBox != null)
		{
			if (arguments is ActionResult2 actionResult)
			{
				lineBox.ezob(actionResult);
			}
			else
			{
				lineBox.__nd0af6a68682d9a1bba438e09((LineBox)(object)arguments);
			}
		}
	}

	protected override void ReleaseBox()
	{
		if (lineBox != null)
		{
			LayoutHelper.aged(lineBox, GetDocument().awjm(), this);
			base.ReleaseBox();
		}
	}

	internal Document4 GetDocument()
	{
		return (Document4)galu;
	}

	internal int ComputeCenterOffset()
	{
		// Integer half of ascent plus the cell box offset minus descent: with 12000, 0 and 2000,
		// this gives 5000.
		return (fontAscent + ((INumericValue2)cellBox).Offset() - fontDescent) / 2;
	}

	public override int GetOffset()
	{
		// While a box is open, its offset replaces the base one.
		if (lineBox != null)
		{
			return lineBox.anup();
		}
		return base.GetOffset();
	}

	internal int GetSavedWidth()
	{
		return savedWidth;
	}

	public override int GetHeight()
	{
		if (lineBox != null)
		{
			return lineBox.__n0a773f2aafa6813bb3dbea3d();
		}
		// A result of -1 means no box is open.
		return -1;
	}

	public override bool __n3d9094bb613aedff4cf718a8()
	{
		return true;
	}

	public void VisitFill(Marker marker, IntVector3 value)
	{
		// Any marker other than PrimaryTag counts as secondary, here and in the two methods below.
		if (Marker.PrimaryTag == marker)
		{
			primaryFill = value;
		}
		else
		{
			secondaryFill = value;
		}
	}

	public void __n7bc1adeb70953e0863a1e23a(Marker marker, IntVector3 value)
	{
		// Only null values set a flag; a non-null value leaves it as it was, and only ResetFlags
		// clears it.
		if (value == null)
		{
			if (Marker.PrimaryTag == marker)
			{
				primaryEdgeMissing = true;
			}
			else
			{
				secondaryEdgeMissing = true;
			}
		}
	}

	public void VisitClip(Marker marker, IntVector3 value)
	{
		if (value == null)
		{
			if (Marker.PrimaryTag == marker)
			{
				primaryClipMissing = true;
			}
			else
			{
				secondaryClipMissing = true;
			}
		}
	}

	public override bool HasTrailingBreak()
	{
		return true;
	}

	protected override void __n53eab2cede3594bfdf705e37(int width)
	{
		// Adds back the two side offsets that were removed from child opacity: a width of 8000
		// with offsets of 500 and 300 stores 8800.
		fxjz = width;
		fxjz += fxjr + fxjs;
	}

	protected sealed class ElementSource : ElementSourceBase
	{
		private TextFlowLayout owner;

		public ElementSource(TextFlowLayout layout)
			: base(layout)
		{
			dxxy = new List<ITreeNode>(10);
			owner = layout;
		}

		/// <summary>
		/// dxxz is the read position in the dxxy buffer; once it reaches the end, more nodes are
		/// requested.
		/// </summary>
		public override bool HasMore()
		{
			if (dxxz < dxxy.Count)
			{
				return true;
			}
			return FillTo(dxxz);
		}

		protected bool FillTo(int index)
		{
			// Asks the owner for just enough nodes to reach index: at index 5 with 3 buffered, it
			// requests 3. Returns false if the owner could not supply them.
			List<ITreeNode> nodes = owner.fovh(index + 1 - dxxy.Count);
			if (nodes != null)
			{
				dxxy.AddRange(nodes);
			}
			return index < dxxy.Count;
		}

		public override void Enqueue(ITreeNode node)
		{
			dxxy.Add(node);
		}
	}
}
