/*
 * Walks document elements as a visitor and hands each kind of element to its own writer. It passes
 * itself along, so the writers can reach the session, save options, scale, label and line-break
 * character it holds. Several visits also pass whether the parent builder's target format is Doc,
 * and shape and page writing take the builder's alignment mode. DrainQueue writes the queued page
 * containers in order. It draws separator lines between them depending on whether consecutive
 * containers share the same geometry, and disposes each container after it is written.
 */
using Aspose.Doc.wordcore;

internal sealed  class DocWriter: IElementVisitor3
{
  
  private DocumentSession session;

  
  private DocumentSaver2 options;

  
  /// <summary>
  /// Shared with the writers through GetScale and SetScale; it stays 0 until a caller sets it.
  /// </summary>
  private float scale;

  
  private readonly string label = StringDecoder2.GetString(1580727311);

  
  /// <summary>
  /// Starts as a carriage return; writers can read or change it through the accessors while
  /// elements are being visited.
  /// </summary>
  private char lineBreak = '\r';

  private readonly SerializationHelper serializationHelper = new SerializationHelper();

  private readonly FrameWriter2 frameWriter = new FrameWriter2();

  internal readonly ShapeWriter ShapeWriter = new ShapeWriter();

  private readonly PageRenderer3 pageRenderer = new PageRenderer3();

  private readonly TableRowWriter tableRowWriter = new TableRowWriter();

  private readonly SectionPropertiesWriter sectionPropertiesWriter = new SectionPropertiesWriter();

  private readonly FontMetricsTable fontMetricsTable = new FontMetricsTable();

  private readonly tjo imageWriter = new tjo();

  
  public DocWriter(DocumentSession session, DocumentSaver2 options)
  {
    this.session = session;
    this.options = options;
  }

  
  internal string GetLabel()
  {
    return this.label;
  }

  
  public float GetScale()
  {
    return this.scale;
  }

  
  public void SetScale(float value)
  {
    this.scale = value;
  }

  
  public DocumentSession GetDocument()
  {
    return this.session;
  }

  
  public DocumentSaver2 GetOptions()
  {
    return this.options;
  }

  
  public char GetLineBreak()
  {
    return this.lineBreak;
  }

  
  public void SetLineBreak(char value)
  {
    this.lineBreak = value;
  }

  
  public void Visit(TextFormat bullet)
  {
    this.frameWriter.WriteSection(bullet, this, this.session.GetParentBuilder().girm() == DocFormat.Doc);
  }

  
  public void Visit(NodeAcceptor image)
  {
    this.imageWriter.fhfw(image, this, this.session.GetParentBuilder().girm() == DocFormat.Doc);
  }

  
  public void Visit(ResourceList frmPara)
  {
    this.serializationHelper.cqpi(frmPara, this);
  }

  
  public void Visit(RenderItem tabl)
  {
    this.ShapeWriter.WriteShape(tabl, (AlignMode2) this.session.GetParentBuilder().girl().dony(), this);
  }

  
  public void Visit(FlowContainer graph)
  {
    this.pageRenderer.Render(graph, (AlignMode2) this.session.GetParentBuilder().girl().dony(), this);
  }

  
  public void Visit(Polyline sprdTb)
  {
    this.tableRowWriter.WriteTableRow(sprdTb, this);
  }

  
  public void DrainQueue(DisposableQueue ph)
  {
    while (ph.GetQueue().Count > 0)
    {
      bool flag1 = true;
      // flag2 marks the last container left in the queue, which has no next container to compare
      // against.
      bool flag2 = ph.GetQueue().Count == 1;
      FlowContainer current = ph.GetQueue().Dequeue();
      FlowContainer nextGraph = flag2 ? (FlowContainer) null : ph.GetQueue().Peek();
      bool flag3 = false;
      // flag1 stays true only when the next container has the same width, height, top, left, right
      // and bottom as the current one; any difference clears it and sets flag3.
      if (nextGraph != null)
      {
        if (nextGraph.GetWidth() != current.GetWidth() || nextGraph.GetHeight() != current.GetHeight() || nextGraph.GetTop() != current.GetTop() || nextGraph.GetLeft() != current.GetLeft() || nextGraph.GetRight() != current.GetRight() || nextGraph.GetBottom() != current.GetBottom())
        {
          flag1 = false;
          flag3 = true;
        }
      }
      current.__n8434553e4cedd6c23429b2a2(this);
      // A thin line follows every container except the last one when the builder is in Flow mode.
      if (!flag2 || this.session.GetParentBuilder().girl().dony() != DocRecognitionMode.Flow)
        PageRenderer3.DrawThinRedLine(this);
      // Matching geometry gets a thick line straight away. A geometry change or the last container
      // goes through bgvv first. A change is then followed by a thick line at the end of this
      // step.
      if (flag1 && !flag2)
        PageRenderer3.DrawThickRedLine(this);
      if (flag3 | flag2)
        PageRenderer3.bgvv(current, this);
      if (!flag2 && !flag1)
        PageRenderer3.DrawThickRedLine(this);
      // Each container is disposed right after it is drawn, so nothing may hold on to it past this
      // step.
      current.Dispose();
      // Unless the target format is DocX, a range is passed to the builder's giro object after
      // each container, when that object exists.
      if (this.session.GetParentBuilder().giro() != null && this.session.GetParentBuilder().girm() != DocFormat.DocX)
        this.session.GetParentBuilder().giro().__n3b9d9dbc378d622660aa6eff(new Range(1, 0, Range.RangeKind.gjlt));
    }
  }

  
  public void Visit(ShapeCollection emSpc)
  {
    this.sectionPropertiesWriter.WriteSectionProperties(emSpc, this);
  }

  
  public void Visit(VersionSpec stext)
  {
    this.fontMetricsTable.erlm(stext, this, this.frameWriter, this.session.GetParentBuilder().girm() == DocFormat.Doc);
  }
}
