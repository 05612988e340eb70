/*
 * Turns diagram content into output. PageContentWriter takes shapes, connectors, text, paths and
 * images and writes their drawing operators into one shared MaskEncoder, through a path writer, a
 * glyph renderer and a line writer; along the way it builds fill nodes, link targets and an
 * attribute-set list that its header later points to. BeginShape and EndShape apply the same test,
 * so WriteShape is balanced by WriteConnector, and WritePathShape by WriteTextPath, when each pair
 * is given the same shape. ScaleVisitor walks the same node kinds and multiplies their
 * coordinates, sizes and transforms by one factor. The readers pull tokens into a style-sheet or
 * diagram collection, RecordTable3 and PackedValue decode binary fields, and GeometryWriter2
 * serializes a geometry as fixed-size record headers followed by an index table.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Runtime.CompilerServices;

/// <summary>
/// Emits the drawing content of one page of the given width and height. All helpers write into the
/// same atts encoder, so the order of calls is the order of the output.
/// </summary>
internal sealed class PageContentWriter : SectionNode
{
    /// <summary>
    /// Page size as passed to the constructor; used for the y-flip and for the header rectangle.
    /// </summary>
    private readonly float _widthPts;

    private readonly float _heightPts;

    /// <summary>
    /// Shared output buffer handed to the path writer, glyph renderer and line writer; Write
    /// serializes it after the header.
    /// </summary>
    private readonly MaskEncoder atts;

    private readonly PathPointWriter _pathWriter;

    private readonly GlyphRenderer _glyphs;

    private readonly LineStyleWriter2 _lineWriter;

    /// <summary>
    /// Created on first use through RefTargets; while it is null, the header leaves out the
    /// reference list entry.
    /// </summary>
    private StringListWriter _steRefCol;

    /// <summary>
    /// Starts at -1 so the first NextShapeId returns 0; until then, connectors record -1 as their
    /// attribute-set number.
    /// </summary>
    private int _nAttSetCnt = -1;

    /// <summary>
    /// Slot of the shared ArrayList in sheet.sxv().vyt(), or -1 until the first connector with a
    /// fill allocates it; the header writes it only when it is set.
    /// </summary>
    private int _attSetRSI = -1;

    public PageContentWriter(BlockContext context, float width, float height)
        : base(context)
    {
        this._widthPts = width;
        this._heightPts = height;
        this.atts = new MaskEncoder(sheet);
        this._pathWriter = new PathPointWriter(atts);
        this._glyphs = new GlyphRenderer(sheet, atts);
        this._lineWriter = new LineStyleWriter2(sheet, sheet.sxk(), atts);
        // Two calls on the same sxt() object: the first takes no arguments. The second passes a
        // matrix with -1 as y scale and the page height as last offset, which in the usual affine
        // layout maps y to height - y, e.g. y = 0 on a 792-high page becomes 792.
        sheet.sxt().wmh();
        sheet.sxt().wmh(new TransformMatrix(1f, 0f, 0f, -1f, 0f, this._heightPts), atts);
    }

    public void FlushLayer()
    {
        _glyphs.EndBlock();
    }

    /// <summary>
    /// Writes a fixed string chosen by the fill owner before opening the shape. Owners 3 and 2 each
    /// have their own string; any other nonzero owner gets a string built around a new id from
    /// NextShapeId, which also sets the number WriteConnector records. A null fill or owner 0
    /// writes nothing.
    /// </summary>
    public void WriteShape(Drawing2 e)
    {
        IndexedItem fill = e.acou();
        if (fill != null && (int)fill.GetOwner() != 0)
        {
            if (fill.GetOwner() == (o)3)
            {
                atts.mbx(StringTable.GetString2(-231358402));
            }
            else if (fill.GetOwner() == (o)2)
            {
                atts.mbx(StringTable.GetString2(-231358212));
            }
            else
            {
                atts.mbx(StringTable.GetString2(-231358264) + this.NextShapeId() + StringTable.GetString2(-231358246));
            }
        }

        // Any open glyph block is closed first, so text operators end before the shape's operators
        // begin.
        _glyphs.EndBlock();
        this.BeginShape(e, false);
    }

    /// <summary>
    /// Returns the fill node for this fill index under the first entry of sxv().vyv(). If the
    /// root's last child already has the same index, as when consecutive connectors share a fill,
    /// that node is reused and gains one extra child. Otherwise a new ke node is appended whose
    /// name ends in index + 1, e.g. index 0 gives a suffix of 1.
    /// </summary>
    private ElementNode GetOrCreateFillNode(IndexedItem fill)
    {
        ElementNode root = (ElementNode)sheet.sxv().vyv()[0];
        ke fillNode;
        if (root.GetChildren().Count > 0)
        {
            fillNode = (ke)root.GetChildren()[root.GetChildren().Count - 1];
            if (fillNode.ftu() == fill.GetIndex())
            {
                ElementNode child = new ElementNode(sheet, StringTable.GetString2(-231358289));
                child.SetLabel(this.GetIndexKey());
                fillNode.AddChild(child);
                return fillNode;
            }
        }

        fillNode = new ke(sheet, StringTable.GetString2(-231358275) + (fill.GetIndex() + 1), fill.GetIndex());
        root.AddChild(fillNode);
        return fillNode;
    }

    /// <summary>
    /// Maps a fill owner kind to a tag string. Kinds 3, 6 and 7 share one tag, and any kind not
    /// listed, including 0, throws ArgumentException.
    /// </summary>
    private static string GetFillTag(o kind)
    {
        o b = kind;
        switch (b)
        {
            case (o)1:
                return StringTable.GetString2(-231352631);
            case (o)4:
                return StringTable.GetString2(-231358287);
            case (o)5:
                return StringTable.GetString2(-231358289);
            case (o)2:
                return StringTable.GetString2(-231358330);
            case (o)3:
            case (o)6:
            case (o)7:
                return StringTable.GetString2(-231358314);
            case (o)8:
                return StringTable.GetString2(-231358275);
        }

        throw new ArgumentException(StringTable.GetString2(-231342230));
    }

    /// <summary>
    /// Closes the bracket opened by WriteShape, registers the optional link, then records the fill.
    /// Owners 2 and 3 write only the fixed string and stop. Other nonzero owners get a tag node
    /// under the fill node carrying the current _nAttSetCnt, and that node's key joins the shared
    /// attribute-set list.
    /// </summary>
    public void WriteConnector(Drawing2 e)
    {
        this.EndShape(e, false);
        NamedReferenceElement reference = null;
        if (e.acoq() != null)
        {
            reference = this.AddShapeNode(e.acoq());
        }

        IndexedItem fill = e.acou();
        if (fill != null && (int)fill.GetOwner() != 0)
        {
            atts.mbx(StringTable.GetString2(-231342265));
            if (fill.GetOwner() == (o)3 || fill.GetOwner() == (o)2)
            {
                return;
            }

            ElementNode xmlnode = this.GetOrCreateFillNode(fill);
            ElementNode xmlnode2;
            // With a link, the tag node holds an intermediate node whose cd ties the link's key to
            // this page's key; the attribute-set number sits one level lower.
            if (reference != null)
            {
                xmlnode2 = new ElementNode(sheet, GetFillTag(fill.GetOwner()));
                xmlnode2.SetLabel(this.GetIndexKey());
                xmlnode2.SetId(fill.GetName());
                xmlnode.AddChild(xmlnode2);
                ElementNode xmlnode3 = new ElementNode(sheet, StringTable.GetString2(-231352960));
                xmlnode3.SetLabel(this.GetIndexKey());
                xmlnode2.AddChild(xmlnode3);
                cd cellReference = new cd(sheet);
                cellReference.ecs(reference.GetIndexKey());
                cellReference.ect(this.GetIndexKey());
                xmlnode3.AddItem(cellReference);
                // The link's index is assigned only on the first connector that uses it, and the
                // intermediate node's key is appended to vyt() at that point.
                if (reference.GetIndex2() < 0)
                {
                    reference.SetIndex(sheet.sxv().vyu());
                    sheet.sxv().vyt().Add(xmlnode3.GetIndexKey());
                }

                ElementNode xmlnode4 = new ElementNode(sheet, StringTable.GetString2(-231358314));
                xmlnode4.SetLabel(this.GetIndexKey());
                xmlnode4.AddIntValue(this._nAttSetCnt);
                xmlnode3.AddChild(xmlnode4);
                // The list is allocated once per page writer: its slot is read from vyu() before
                // the ArrayList is appended, and every later connector adds to that same list
                // through the cast below.
                if (this._attSetRSI < 0)
                {
                    this._attSetRSI = sheet.sxv().vyu();
                    sheet.sxv().vyt().Add(new ArrayList());
                }

                ArrayList arrayList = (ArrayList)sheet.sxv().vyt()[this._attSetRSI];
                arrayList.Add(xmlnode4.GetIndexKey());
            }
            else
            {
                xmlnode2 = new ElementNode(sheet, GetFillTag(fill.GetOwner()));
                xmlnode2.SetLabel(this.GetIndexKey());
                xmlnode2.SetId(fill.GetName());
                xmlnode2.AddIntValue(this._nAttSetCnt);
                xmlnode.AddChild(xmlnode2);
                if (this._attSetRSI < 0)
                {
                    this._attSetRSI = sheet.sxv().vyu();
                    sheet.sxv().vyt().Add(new ArrayList());
                }

                ArrayList arrayList2 = (ArrayList)sheet.sxv().vyt()[this._attSetRSI];
                arrayList2.Add(xmlnode2.GetIndexKey());
            }
        }
    }

    /// <summary>
    /// Text is rendered inside its own shape bracket, and its link is registered before the bracket
    /// closes.
    /// </summary>
    public void WriteTextBlock(TextShape o1)
    {
        this.BeginShape(o1, false);
        _glyphs.RenderShape(o1);
        if (o1.GetParent() != null)
        {
            this.AddShapeNode(o1.GetParent());
        }

        this.EndShape(o1, false);
    }

    /// <summary>
    /// Opens a path shape and sets its paint state. A formula forces the bracket even without
    /// geometry, a visible fill writes fill settings, and a line is written only if present with
    /// nonzero width. WriteTextPath later paints and closes with the same force flag.
    /// </summary>
    public void WritePathShape(ShapeGeometry o)
    {
        _glyphs.EndBlock();
        this.BeginShape(o, ShapeTests.HasFormula(o));
        if (this.HasVisibleFill(o))
        {
            _lineWriter.WriteFill(o.GetGeometryTarget(), false);
        }

        if (o.GetOwner3() != null && o.GetOwner3().GetWidth() != 0f)
        {
            _lineWriter.WriteLine(o.GetOwner3());
        }
    }

    public void WriteTextPath(ShapeGeometry o)
    {
        atts.mbx(GetPaintOperator(o));
        this.EndShape(o, ShapeTests.HasFormula(o));
    }

    /// <summary>
    /// A fill is visible unless there is no target, or option rsu() is on and a SolidFillShape's
    /// jkg() value is 0.
    /// </summary>
    private bool HasVisibleFill(ShapeGeometry o)
    {
        if (o.GetGeometryTarget() == null)
        {
            return false;
        }

        if (sheet.sxj().rsu() && o.GetGeometryTarget() is SolidFillShape)
        {
            SolidFillShape solidFill = (SolidFillShape)o.GetGeometryTarget();
            if (solidFill.GetShape().jkg() == 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds the paint operator from fill visibility and line presence. Fill plus line picks a
    /// closed or open variant, fill alone gives 'f', a line alone picks another closed or open
    /// variant, and neither gives an empty string. Fill mode 0 appends '*' to the fill forms, e.g.
    /// 'f*'.
    /// </summary>
    private string GetPaintOperator(ShapeGeometry o)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        bool flag = this.HasVisibleFill(o);
        if (flag && o.GetOwner3() != null)
        {
            stringBuilder.Append(o.IsClosed() ? StringTable.GetString2(-231431674) : StringTable.GetString2(-231412290));
            if ((int)o.GetFillMode() == 0)
            {
                stringBuilder.Append('*');
            }
        }
        else if (flag)
        {
            stringBuilder.Append('f');
            if ((int)o.GetFillMode() == 0)
            {
                stringBuilder.Append('*');
            }
        }
        else if (o.GetOwner3() != null)
        {
            stringBuilder.Append(o.IsClosed() ? StringTable.GetString2(-231431442) : StringTable.GetString2(-231342247));
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// These four callbacks forward figure boundaries, point lists and Bezier segments to
    /// _pathWriter, which writes into the same atts.
    /// </summary>
    public void VisitBrush(GeometryPath vs)
    {
        _pathWriter.OnBeginFigure(vs);
    }

    public void VisitBrushEnd(GeometryPath vs)
    {
        _pathWriter.OnEndFigure(vs);
    }

    public void VisitPointList(PointPath vs)
    {
        _pathWriter.Visit(vs);
    }

    public void VisitTransform(BezierSegment2 vs)
    {
        _pathWriter.Visit(vs);
    }

    /// <summary>
    /// Draws an image at its bounds. A non-empty crop widens the rectangle through Uncrop first,
    /// and a link is registered after drawing.
    /// </summary>
    public void WriteImage(EmbeddedImage vs)
    {
        _glyphs.EndBlock();
        RectangleF rectangle = vs.GetBounds();
        if (!ImageCrop.IsNullOrZero(vs.GetParent()))
        {
            rectangle = vs.GetParent().Uncrop(rectangle);
        }

        _lineWriter.WriteImageFill(vs.GetImageData(), vs.GetParent(), new RectangleF(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height), vs.GetContext(), true);
        if (vs.GetOptions() != null)
        {
            this.AddShapeNode(vs.GetOptions());
        }
    }

    /// <summary>
    /// Both queue methods add a key to the reference list, creating it so that the header includes
    /// it.
    /// </summary>
    internal void QueueLinkTarget(ShapeRecordBase o)
    {
        this.RefTargets.Add(o.GetIndexKey());
    }

    internal void QueueRefTarget(ShapeWriter2 i)
    {
        this.RefTargets.Add(i.GetIndexKey());
    }

    /// <summary>
    /// The header goes first and names atts by key; the encoded content follows.
    /// </summary>
    public override void Write(StringTableWriter vs)
    {
        this.WriteHeader(vs);
        atts.Write(vs);
    }

    /// <summary>
    /// Writes this page's entry: fixed keys, the rectangle from (0,0) to width and height, and an
    /// extra key when sxu() is false. The attribute-set slot is written only when option rss() is
    /// on and a connector allocated it, and the reference list only when something was queued.
    /// </summary>
    private void WriteHeader(StringTableWriter vs)
    {
        vs.AddEntry(this);
        vs.mow();
        vs.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231358275));
        vs.mov(StringTable.GetString2(-231357989), sheet.sxl().GetIndexKey());
        vs.mov(StringTable.GetString2(-231342255), atts.GetIndexKey());
        vs.mos(StringTable.GetString2(-231354934), new RectangleF(0f, 0f, this._widthPts, this._heightPts));
        if (!sheet.sxu())
        {
            vs.mov(StringTable.GetString2(-231342303), StringTable.GetString2(-231342282));
        }

        if (sheet.sxj().rss() && this._attSetRSI >= 0)
        {
            vs.mos(StringTable.GetString2(-231342112), this._attSetRSI);
        }

        if (this._steRefCol != null)
        {
            vs.mos(StringTable.GetString2(-231342131));
            this._steRefCol.WriteTo(vs);
        }

        vs.mox();
        vs.WriteEnd();
    }

    /// <summary>
    /// Pushes state and applies the shape's transform, but only when forced or when the shape has
    /// geometry. Remote geometry is traced with a fresh PathPointWriter on the same atts and
    /// followed by a fixed operator string.
    /// </summary>
    private void BeginShape(IDocumentSource vs, bool force)
    {
        if (force || ShapeTests.HasGeometry(vs))
        {
            _glyphs.EndBlock();
            sheet.sxt().wmh(atts);
            if (ShapeTests.HasLocalGeometry(vs))
            {
                sheet.sxt().wmh(vs.GetDocument(), atts);
            }

            if (ShapeTests.HasRemoteGeometry(vs))
            {
                PathPointWriter pathWriter = new PathPointWriter(atts);
                vs.GetFormat().Apply(pathWriter);
                atts.mbx(StringTable.GetString2(-231342141));
            }
        }
    }

    /// <summary>
    /// Pops state under the same test as BeginShape, so wmh and wmi stay balanced only if callers
    /// pass the same force flag for both halves.
    /// </summary>
    private void EndShape(IDocumentSource vs, bool force)
    {
        if (force || ShapeTests.HasGeometry(vs))
        {
            _glyphs.EndBlock();
            sheet.sxt().wmi(atts);
        }
    }

    /// <summary>
    /// Creates a link element over the transformed bounds, queues its key as a reference target,
    /// and registers it with sxm() both as an element and under its address.
    /// </summary>
    public NamedReferenceElement AddShapeNode(ShapeHyperlink e)
    {
        NamedReferenceElement element = new NamedReferenceElement(sheet, sheet.sxt().wmh(e.Bounds()), e.Address(), e.IsInternal());
        this.RefTargets.Add(element.GetIndexKey());
        sheet.sxm().xyi((IAttributeWriter)element);
        sheet.sxm().xyi(e.Address(), element.GetReference());
        return element;
    }

    /// <summary>
    /// Places a label at the point and registers it under vcq(); kfr is called only if option rru()
    /// is positive and vcr() is false.
    /// </summary>
    public void WriteCellReference(cbz vs)
    {
        LabeledElement label = this.CreatePointLabel(vs.vcp());
        sheet.sxm().xyi(vs.vcq(), label);
        int num = sheet.sxj().rru();
        if (num > 0 && !vs.vcr())
        {
            sheet.sxn().kfr(vs.vcq(), num, label, true);
        }
    }

    /// <summary>
    /// Passes the label to kfr only if the source index is below rrs(); e.g. with rrs() at 3,
    /// indices 0 to 2 are passed on.
    /// </summary>
    public void WriteLabel(ControlPoint2 vs)
    {
        LabeledElement label = this.CreatePointLabel(vs.GetLocation());
        int num = sheet.sxj().rrs();
        if (vs.GetSourceIndex() < num)
        {
            sheet.sxn().kfr(vs.GetSourceName(), vs.GetSourceIndex(), label, vs.IsSelected());
        }
    }

    /// <summary>
    /// The label index is uja() - 1, and its position is the point run through sxt().wmh.
    /// </summary>
    private LabeledElement CreatePointLabel(PointF e)
    {
        return new IndexedPoint(sheet.sxl().uja() - 1, sheet.sxt().wmh(e), sheet);
    }

    public float GetPageWidth()
    {
        return this._widthPts;
    }

    public float GetPageHeight()
    {
        return this._heightPts;
    }

    /// <summary>
    /// Created lazily, so pages with no targets keep _steRefCol null.
    /// </summary>
    private StringListWriter RefTargets => this._steRefCol ?? (this._steRefCol = new StringListWriter());

    /// <summary>
    /// Pre-increments, so successive calls return 0, 1, 2.
    /// </summary>
    public int NextShapeId()
    {
        return this._nAttSetCnt = this._nAttSetCnt + 1;
    }
}

/// <summary>
/// Reads style sheets from its sheet source into the collection.
/// </summary>
internal sealed class StyleSheetReader2 : DocumentProcessorBase
{
    private Aspose.Diagram.StyleSheetCollection _styleSheets;
    private Aspose.Diagram.MapperXMLFactory _mapperFactory;
    private Aspose.Diagram.Diagram _diagram;

    public StyleSheetReader2(Aspose.Diagram.StyleSheetCollection e, Aspose.Diagram.Diagram f, DisposableBase2 i, Aspose.Diagram.MapperXMLFactory v)
        : base(e.afwu(), i)
    {
        this._diagram = f;
        this._styleSheets = e;
        this._mapperFactory = v;
    }

    /// <summary>
    /// Scans tokens under a fixed name. Each token whose value matches the style name reads one
    /// style sheet, and other tokens are skipped; afwy() runs once after all sheets are added.
    /// </summary>
    protected override void OnFinish()
    {
        TokenReader v = new TokenReader();
        while (this.GetSheet().eyo(v, StringTable.GetString2(-231437023)))
        {
            string val = v.ooh();
            string text = val;
            if (val != null && text == StringTable.GetString2(-231390975))
            {
                this.ReadStyle();
            }
        }

        this._styleSheets.afwy();
    }

    /// <summary>
    /// The mapper fills the sheet before it is added, so it is complete when it enters the
    /// collection.
    /// </summary>
    public void ReadStyle()
    {
        Aspose.Diagram.StyleSheet styleSheet = new Aspose.Diagram.StyleSheet(this._styleSheets.afwu());
        new StyleSheetMapper(styleSheet, this._diagram, this.GetSheet(), this._mapperFactory).Execute();
        this._styleSheets.Add(styleSheet);
    }
}

/// <summary>
/// Scales geometry in place by one factor while visiting nodes; ApplyScale sets the factor and
/// visits the segment at once.
/// </summary>
internal sealed class ScaleVisitor : NodeVisitor
{
    private float _factor;

    /// <summary>
    /// Governs font sizes only; line widths are scaled regardless.
    /// </summary>
    private bool _scaleStrokes;

    /// <summary>
    /// Fonts already seen, so a font shared by several text shapes is scaled at most once per
    /// visitor. Fonts are recorded even while _scaleStrokes is off.
    /// </summary>
    private Hashtable _scaledFonts = new Hashtable();

    public ScaleVisitor()
    {
    }

    public override void Visit(PageSetup vs)
    {
    }

    public override void OnBeginFigure(GeometryPath vs)
    {
    }

    /// <summary>
    /// The factor is i divided by f as doubles, e.g. f 96 and i 72 give 0.75; a zero f gives
    /// infinity or NaN rather than an exception.
    /// </summary>
    public void ApplyScale(GeometrySegment e, cto f, cto i)
    {
        this.ApplyScale(e, (double)(int)i / (double)(int)f);
    }

    /// <summary>
    /// The factor must be set before Apply, since every Visit reads it.
    /// </summary>
    public void ApplyScale(GeometrySegment e, double f)
    {
        this.SetFactor((float)f);
        e.Apply(this);
    }

    /// <summary>
    /// Scales the transform, replaces the link with a scaled copy, and visits nested format content
    /// with the same factor.
    /// </summary>
    public override void Visit(Drawing2 vs)
    {
        if (vs.GetDocument() != null)
        {
            this.ScaleTransform(vs.GetDocument());
        }

        if (vs.acoq() != null)
        {
            vs.acoq(this.ScaleHyperlink(vs.acoq()));
        }

        if (vs.GetFormat() != null)
        {
            vs.GetFormat().Apply(this);
        }
    }

    public RectangleF ScaleRectangle(RectangleF e)
    {
        return new RectangleF(e.X * this.GetFactor(), e.Y * this.GetFactor(), e.Width * this.GetFactor(), e.Height * this.GetFactor());
    }

    /// <summary>
    /// Besides format and transform, also scales the font once, then the location and size.
    /// </summary>
    public override void Visit(TextShape vs)
    {
        if (vs.GetFormat() != null)
        {
            vs.GetFormat().Apply(this);
        }

        if (vs.GetDocument() != null)
        {
            this.ScaleTransform(vs.GetDocument());
        }

        if (vs.GetTextStyle() != null)
        {
            this.ScaleFont(vs.GetTextStyle());
        }

        vs.SetLocation(this.Scale(vs.GetLocation()));
        vs.SetSize(this.Scale(vs.GetSize()));
    }

    public override void Visit(ShapeGeometry vs)
    {
        if (vs.GetDocument() != null)
        {
            this.ScaleTransform(vs.GetDocument());
        }

        if (vs.GetOwner3() != null)
        {
            this.ScaleLine(vs.GetOwner3());
        }

        if (vs.GetGeometryTarget() != null)
        {
            this.ScaleBrush(vs.GetGeometryTarget());
        }

        if (vs.GetFormat() != null)
        {
            vs.GetFormat().Apply(this);
        }
    }

    /// <summary>
    /// Points are replaced in place in the list.
    /// </summary>
    public override void Visit(PointPath vs)
    {
        for (int i = 0; i < vs.GetPoints().Count; i++)
        {
            vs.GetPoints()[i] = this.Scale((PointF)vs.GetPoints()[i]);
        }
    }

    /// <summary>
    /// Builds a new segment from scaled copies of all four points and swaps it in, leaving the old
    /// segment object unchanged.
    /// </summary>
    public override void Visit(BezierSegment2 vs)
    {
        BezierSegment segment = new BezierSegment();
        segment.SetControl1(this.Scale(vs.gmr().GetControl1()));
        segment.SetControl2(this.Scale(vs.gmr().GetControl2()));
        segment.SetEndPoint(this.Scale(vs.gmr().GetEndPoint()));
        segment.SetStartPoint(this.Scale(vs.gmr().GetStartPoint()));
        vs.gmr(segment);
    }

    public override void Visit(EmbeddedImage vs)
    {
        if (vs.GetOptions() != null)
        {
            vs.SetOptions(this.ScaleHyperlink(vs.GetOptions()));
        }

        vs.SetLocation(this.Scale(vs.GetLocation()));
        vs.SetSize(this.Scale(vs.GetSize()));
    }

    public override void Enter(cbz vs)
    {
        vs.vcp(this.Scale(vs.vcp()));
    }

    public override void Enter(ControlPoint2 vs)
    {
        vs.SetLocation(this.Scale(vs.GetLocation()));
    }

    /// <summary>
    /// Scales exd() in place and stores the scaled fui() through fud().
    /// </summary>
    public override void Visit(kg vs)
    {
        vs.exd(this.Scale(vs.exd()));
        vs.fud(this.Scale(vs.fui()));
    }

    /// <summary>
    /// The radius is a length, so it is multiplied directly.
    /// </summary>
    public override void Visit(CircleShape vs)
    {
        vs.exd(this.Scale(vs.exd()));
        vs.Radius(vs.Radius() * this.GetFactor());
    }

    public override void Visit(aok vs)
    {
        vs.exd(this.Scale(vs.exd()));
    }

    public override bool Visit(je vs)
    {
        return true;
    }

    /// <summary>
    /// New link with scaled bounds, the same address and null as its third argument.
    /// </summary>
    private ShapeHyperlink ScaleHyperlink(ShapeHyperlink e)
    {
        return new ShapeHyperlink(this.ScaleRectangle(e.Bounds()), e.Address(), (Aspose.Diagram.Hyperlink)null);
    }

    /// <summary>
    /// The factor is applied after the matrix and its reciprocal before it; with a factor of 2, an
    /// appended 2 and a prepended 0.5 wrap the existing transform.
    /// </summary>
    private void ScaleTransform(TransformMatrix e)
    {
        e.yme(this.GetFactor(), this.GetFactor(), MatrixOrder.Append);
        e.yme((float)(1.0 / (double)this.GetFactor()), (float)(1.0 / (double)this.GetFactor()), MatrixOrder.Prepend);
    }

    /// <summary>
    /// The size is scaled only when _scaleStrokes is set; the set check stops repeat visits from
    /// scaling twice.
    /// </summary>
    private void ScaleFont(TextMeasurer e)
    {
        if (this._scaledFonts.Contains(e))
        {
            return;
        }

        this._scaledFonts.Add(e, e);
        if (this._scaleStrokes)
        {
            e.SetFontSize(e.FontSize() * this.GetFactor());
        }
    }

    /// <summary>
    /// Only WrappedBrushBase fills are touched, and their fill-settings transform is scaled. Linear
    /// gradients also scale their rectangle; path gradients scale their center and visit their
    /// color blend. Other fill kinds keep only the transform change.
    /// </summary>
    private void ScaleBrush(MarkupNode e)
    {
        if (!(e is WrappedBrushBase f))
        {
            return;
        }

        this.ScaleTransform(f.GetFillSettings());
        switch (e.GetSource())
        {
            case FillKind.LinearGradient:
            {
                GradientBrush gradient = (GradientBrush)e;
                gradient.jrx(this.ScaleRectangle(gradient.jrx()));
                break;
            }
            case FillKind.PathGradient:
            {
                PathGradientBrushModel pathGradient = (PathGradientBrushModel)e;
                pathGradient.SetCenter(this.Scale(pathGradient.GetCenter()));
                pathGradient.GetColorBlend().Apply(this);
                break;
            }
        }
    }

    /// <summary>
    /// Width is scaled unconditionally.
    /// </summary>
    private void ScaleLine(LineStyle2 e)
    {
        e.SetWidth(e.GetWidth() * this.GetFactor());
    }

    private PointF Scale(PointF e)
    {
        return new PointF(e.X * this.GetFactor(), e.Y * this.GetFactor());
    }

    private SizeF Scale(SizeF e)
    {
        return new SizeF(e.Width * this.GetFactor(), e.Height * this.GetFactor());
    }

    public bool GetScaleStrokes()
    {
        return this._scaleStrokes;
    }

    public void SetScaleStrokes(bool e)
    {
        this._scaleStrokes = e;
    }

    private float GetFactor()
    {
        return this._factor;
    }

    private void SetFactor(float e)
    {
        this._factor = e;
    }
}

/// <summary>
/// Record whose only customization is its format template string.
/// </summary>
internal sealed class ByteBlobResource : FormattedRecord
{
    public ByteBlobResource(byte[] srcBuf, int offset, ShapeTextResolver resolver)
        : base(srcBuf, offset, resolver)
    {
    }

    [SpecialName]
    protected override string GetFormatTemplate()
    {
        return StringTable.GetString2(-231289232);
    }
}

/// <summary>
/// Named string record, built either from a buffer and offset or empty, both with the same name and
/// numeric id; its record type is 123.
/// </summary>
internal sealed class PackedStreamHeader : NamedStringRecord
{
    public PackedStreamHeader(byte[] e, int f)
        : base(e, f, StringTable.GetString2(-231419230), 1073742013)
    {
    }

    public PackedStreamHeader()
        : base(StringTable.GetString2(-231419230), 1073742013)
    {
    }

    [SpecialName]
    protected override byte GetRecordType()
    {
        return 123;
    }
}

/// <summary>
/// Text node with fixed constructor values and no other behavior.
/// </summary>
internal sealed class DefaultRecord5 : TextNodeBase
{
    public DefaultRecord5()
        : base(0, StringTable.GetString2(-231448073), 16433)
    {
    }
}

/// <summary>
/// Table read from a reader at the offset given by a chunk header.
/// </summary>
internal sealed class RecordTable3
{
    internal readonly ushort version;

    internal readonly short count;

    internal readonly int recordSize;

    internal readonly PairedBytes[] records;

    /// <summary>
    /// A null header leaves every number zero and records null. Otherwise it reads an 8-byte header
    /// (ushort version, short count, int record size) at f.GetFlags(), then record v at offset + 8
    /// + v * recordSize as two bytes followed by i data bytes; e.g. size 12 puts record 2 at offset
    /// + 32. Seeking per record skips any bytes beyond 2 + i, and a negative count makes the array
    /// allocation throw.
    /// </summary>
    internal RecordTable3(EndianReader e, ChunkHeader3 f, int i)
    {
        if (f == null)
        {
            this.version = 0;
            this.count = 0;
            this.recordSize = 0;
            this.records = null;
            return;
        }

        e.GetBaseStream().Position = f.GetFlags();
        this.version = e.ReadUShort();
        this.count = e.ReadShort();
        this.recordSize = e.ReadInt();
        this.records = new PairedBytes[(int)this.count];
        for (int v = 0; v < this.count; v++)
        {
            e.GetBaseStream().Position = f.GetFlags() + 8 + v * this.recordSize;
            PairedBytes entry = default(PairedBytes);
            entry.SetFirst(e.ReadByte());
            entry.SetSecond(e.ReadByte());
            entry.SetData(e.ReadBytes(i));
            this.records[v] = entry;
        }
    }
}

/// <summary>
/// Reads text values and numbered labels into a diagram collection.
/// </summary>
internal sealed class NodeAttributesReader : ProcessorBase
{
    private DiagramCollection _collection;

    public NodeAttributesReader(DiagramCollection e, DisposableBase f) : base(e.GetRoot(), f)
    {
        this._collection = e;
    }

    protected override void OnEnd()
    {
        // The token is cleared before the loop. Each token value dispatches to one of four
        // readers; unknown tokens are skipped.
        TokenReader v = new TokenReader();
        v.ooh(string.Empty);
        while (this.source.dsr(v, this.GetOwner().wom()))
        {
            if (v.ooh() == StringTable.GetString2(-231281651))
            {
                this.ReadFirstValue();
            }
            else if (v.ooh() == StringTable.GetString2(-231281663))
            {
                this.ReadSecondValue();
            }
            else if (v.ooh() == StringTable.GetString2(-231462086))
            {
                this.ReadThirdValue();
            }
            else if (v.ooh() == StringTable.GetString2(-231470953))
            {
                this.ReadFormula();
            }
        }
    }

    /// <summary>
    /// Registers the same four token names with handler methods looked up by name string.
    /// </summary>
    protected void RegisterHandlers()
    {
        this.GetOptions().Register(StringTable.GetString2(-231281651), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281638)) });
        this.GetOptions().Register(StringTable.GetString2(-231281663), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281430)) });
        this.GetOptions().Register(StringTable.GetString2(-231462086), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231281409)) });
        this.GetOptions().Register(StringTable.GetString2(-231470953), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422017)) });
    }

    /// <summary>
    /// In the three text readers, a missing attribute defaults to an empty string.
    /// </summary>
    public void ReadFirstValue()
    {
        this._collection.SetPrimaryText(this.GetSource().dsr(StringTable.GetString2(-231281460), string.Empty));
    }

    public void ReadSecondValue()
    {
        this._collection.SetSecondaryText(this.GetSource().dsr(StringTable.GetString2(-231281460), string.Empty));
    }

    public void ReadThirdValue()
    {
        this._collection.SetTertiaryText(this.GetSource().dsr(StringTable.GetString2(-231281460), string.Empty));
    }

    /// <summary>
    /// The label's number is the index AddAndGetIndex returns for it, set after the label is added.
    /// </summary>
    public void ReadFormula()
    {
        NumberedLabel label = new NumberedLabel();
        label.SetLabel(this.GetSource().dsr(StringTable.GetString2(-231472875), string.Empty));
        label.SetDescription(this.GetSource().dsr(StringTable.GetString2(-231281460), string.Empty));
        label.SetNumber(this._collection.AddAndGetIndex(label));
    }
}

/// <summary>
/// Unpacks four byte fields from one int.
/// </summary>
internal sealed class PackedValue
{
    private int value;

    internal PackedValue(int e)
    {
        this.value = e;
    }

    /// <summary>
    /// Example: 0x01020304 gives low 4, mid-low 3, mid-high 2 and kind 1; masking with 0xFF keeps
    /// each result in 0–255 even for a negative value.
    /// </summary>
    public int GetLowByte()
    {
        return this.value & 0xFF;
    }

    public int GetMidLowByte()
    {
        return this.value >> 8 & 0xFF;
    }

    public int GetMidHighByte()
    {
        return this.value >> 16 & 0xFF;
    }

    internal EntryKind2 GetKind()
    {
        return (EntryKind2)(this.value >> 24 & 0xFF);
    }
}

/// <summary>
/// Serializes a geometry and its coordinates to binary records.
/// </summary>
internal sealed class GeometryWriter2
{
    private Aspose.Diagram.Geom geometry;

    private FormulaParser parser;

    private RecordWriter2 writer;

    internal RecordNode currentRecord;

    internal System.Collections.Generic.List<BinaryRecord> records = new System.Collections.Generic.List<BinaryRecord>();

    public GeometryWriter2(Aspose.Diagram.Geom e, RecordWriter2 f, FormulaParser i)
    {
        this.geometry = e;
        this.writer = f;
        this.parser = i;
    }

    /// <summary>
    /// The buffer holds a 32-byte header, then an 18-byte header entry and a 4-byte index per
    /// record, for num = coordinates + 1 records. Example: 3 coordinates give num 4, a 120-byte
    /// buffer, entries from byte 32 to 104 and indices from 104 to 120.
    /// </summary>
    internal void WriteGeometry()
    {
        BinaryChunk2 chunk = null;
        BinaryRecord record = null;
        int num = this.geometry.CoordinateCol.Count + 1;
        byte[] array = new byte[num * 18 + num * 4 + 32];
        // The header stores 24 at byte 0 and num at bytes 20 and 24; entries start at byte 32.
        array[0] = 24;
        Array.Copy(BitConverter.GetBytes(num), 0, array, 20, 4);
        int num2 = 24;
        Array.Copy(BitConverter.GetBytes(num), 0, array, num2, 4);
        num2 += 8;
        chunk = null;
        record = null;
        // The geometry's own record comes first, then one per coordinate in collection order, each
        // kind with its own type code.
        chunk = DiagramRecordBuilder.BuildGeometryRecord(this.geometry, 0, 2, this.parser);
        record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 137, 67);
        this.records.Add(record);
        DiagramRecordBuilder.WriteRecordHeader(array, record.jxs(), num2);
        num2 += 18;
        foreach (Aspose.Diagram.Coordinate coordinate in this.geometry.CoordinateCol)
        {
            if (coordinate is Aspose.Diagram.MoveTo)
            {
                chunk = DiagramRecordBuilder.BuildMoveToRecord((Aspose.Diagram.MoveTo)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 138, 67);
            }
            else if (coordinate is Aspose.Diagram.LineTo)
            {
                chunk = DiagramRecordBuilder.BuildLineToRecord((Aspose.Diagram.LineTo)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 139, 67);
            }
            else if (coordinate is Aspose.Diagram.ArcTo)
            {
                chunk = DiagramRecordBuilder.BuildArcToRecord((Aspose.Diagram.ArcTo)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 140, 67);
            }
            else if (coordinate is Aspose.Diagram.InfiniteLine)
            {
                chunk = DiagramRecordBuilder.BuildInfiniteLineRecord((Aspose.Diagram.InfiniteLine)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 141, 67);
            }
            else if (coordinate is Aspose.Diagram.Ellipse)
            {
                chunk = DiagramRecordBuilder.BuildEllipseRecord((Aspose.Diagram.Ellipse)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 143, 67);
            }
            else if (coordinate is Aspose.Diagram.EllipticalArcTo)
            {
                chunk = DiagramRecordBuilder.BuildEllipticalArcToRecord((Aspose.Diagram.EllipticalArcTo)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 144, 67);
            }
            else if (coordinate is Aspose.Diagram.SplineStart)
            {
                chunk = DiagramRecordBuilder.BuildSplineStartRecord((Aspose.Diagram.SplineStart)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 165, 67);
            }
            else if (coordinate is Aspose.Diagram.SplineKnot)
            {
                chunk = DiagramRecordBuilder.BuildSplineKnotRecord((Aspose.Diagram.SplineKnot)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 166, 67);
            }
            else if (coordinate is Aspose.Diagram.PolylineTo)
            {
                chunk = DiagramRecordBuilder.BuildPolylineToRecord((Aspose.Diagram.PolylineTo)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 193, 67);
            }
            else if (coordinate is Aspose.Diagram.NURBSTo)
            {
                chunk = DiagramRecordBuilder.BuildNurbsToRecord((Aspose.Diagram.NURBSTo)coordinate, 0, 2, this.parser);
                record = DiagramRecordBuilder.CreatePaddedRecord(chunk.aclm(), 195, 67);
            }

            // Each record is kept in records, and its header entry goes into the next 18-byte
            // slot.
            this.records.Add(record);
            DiagramRecordBuilder.WriteRecordHeader(array, record.jxs(), num2);
            num2 += 18;
        }

        // The indices fill exactly the last num * 4 bytes, then the buffer is written and yup() is
        // called.
        DiagramRecordBuilder.WriteSequentialIndices(array, num2, num);
        this.writer.yun(array, 0, array.Length);
        this.writer.yup();
    }
}

/// <summary>
/// Labeled record with a fixed name and id; its flags are 123.
/// </summary>
internal sealed class DataTableHeader : LabeledRecord
{
    public DataTableHeader(byte[] e, int f)
        : base(e, f, StringTable.GetString2(-231421317), 16619)
    {
    }

    public DataTableHeader()
        : base(StringTable.GetString2(-231421317), 16619)
    {
    }

    [SpecialName]
    protected override byte GetRecordFlags()
    {
        return 123;
    }
}

/// <summary>
/// Exception carrying only a message.
/// </summary>
internal sealed class RenderException : ApplicationException
{
    public RenderException(string message)
        : base(message)
    {
    }
}
