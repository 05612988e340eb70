/// <summary>
/// Declares two large contracts. IDocumentModel2 exposes a document node's parts through getters
/// (only data, clip and transform have setters) and adds item insertion, Move overloads and a
/// Begin/End pair. IRenderContext3 holds the render state as getter/setter pairs for fonts,
/// colours, patterns, matrices, text metrics, positions and layout slots, and adds frame control,
/// CopyFrom and Clone. IRenderContext3 declares Dispose and Clone without inheriting IDisposable or
/// ICloneable. A using statement therefore cannot take it directly, and the object that Clone
/// returns must be cast back before use.
/// </summary>
interface IDocumentModel2
{
    ITimestampedResource GetPages();

    IPropertyMap2 GetStyles();

    IBoxSpacing GetHeader();

    IBoxSpacing GetFooter();

    IBoxSpacing GetLeftMargin();

    IBoxSpacing GetRightMargin();

    IBoxSpacing GetTopMargin();

    IAttributeMap3 GetAnchor();

    IPdfObject GetRoot();

    PdfIntegerValue GetBrush();

    IAttributeMap3 GetTarget();

    IPropertyCollection GetLink();

    INodeList3 GetFill();

    PdfIntegerValue GetStroke();

    IDataRecord2 GetData();

    void SetData(IDataRecord2 p0);

    INodeList3 GetClip();

    void SetClip(INodeList3 p0);

    IAttributeMap3 GetOutline();

    IPropertyCollection GetFrame();

    IAttributeMap3 GetActions();

    PdfIntegerValue GetRotation();

    IStringSegment GetMask();

    PdfIntegerValue GetOverlay();

    IAttributeMap3 GetCaption();

    INamedNode GetTransform();

    void SetTransform(INamedNode p0);

    INamedNode GetMatrix();

    IAttributeMap3 GetMetadata();

    PdfIntegerValue GetResource();

    INodeList3 GetAppearance();

    void AddItem(IListNode p0);

    void InsertItem(int p0, IListNode p1);

    void Move(double p0, double p1);

    void Move(ouv p0);

    void Begin();

    void End();
}

interface IRenderContext3
{
    void BeginFrame();

    void EndFrame();

    bool IsActive();

    void Flush();

    void Reset();

    void Dispose();

    object Clone();

    void CopyFrom(IRenderContext3 p0);

    LayoutSlot GetSlot();

    void SetSlot(LayoutSlot p0);

    LayoutSlot GetNextSlot();

    void SetNextSlot(LayoutSlot p0);

    sqd GetClipState();

    void SetClipState(sqd p0);

    wrp GetFillColor();

    void SetFillColor(wrp p0);

    kdv GetFont();

    void SetFont(kdv p0);

    fsu GetBrush();

    void SetBrush(fsu p0);

    float GetFontSize();

    void SetFontSize(float p0);

    irl GetTextMode();

    void SetTextMode(irl p0);

    float GetCharSpacing();

    void SetCharSpacing(float p0);

    hwa GetPen();

    void SetPen(hwa p0);

    int GetRenderMode();

    void SetRenderMode(int p0);

    System.Drawing.PointF GetTextPosition();

    void SetTextPosition(System.Drawing.PointF p0);

    eqq GetMatrix();

    void SetMatrix(eqq p0);

    gfa GetTextMatrix();

    void SetTextMatrix(gfa p0);

    int GetLevel();

    void SetLevel(int p0);

    bool IsClipped();

    void SetClipped(bool p0);

    System.Drawing.PointF GetLineStart();

    void SetLineStart(System.Drawing.PointF p0);

    System.Collections.Generic.IDictionary<int, LayoutStyle> GetStyles();

    void SetStyles(System.Collections.Generic.IDictionary<int, LayoutStyle> p0);

    jsi GetStyle(int p0);

    bool IsVertical();

    void SetVertical(bool p0);

    int GetPageIndex();

    void SetPageIndex(int p0);

    mhw GetPath();

    void SetPath(mhw p0);

    void ClearPath();

    wrp GetStrokeColor();

    void SetStrokeColor(wrp p0);

    Label GetLabel();

    void SetLabel(Label p0);

    float GetWordSpacing();

    void SetWordSpacing(float p0);

    System.Drawing.PointF GetOrigin();

    void SetOrigin(System.Drawing.PointF p0);

    System.Drawing.PointF GetOffset();

    void SetOffset(System.Drawing.PointF p0);

    pvb GetShading();

    void SetShading(pvb p0);

    float GetRise();

    void SetRise(float p0);

    alk GetAnnotation();

    void SetAnnotation(alk p0);

    xzc GetLayer();

    void SetLayer(xzc p0);

    System.Drawing.PointF GetCurrentPoint();

    bool HasCurrentPoint();

    void SetFlags(System.Collections.Specialized.BitVector32 p0);

    void SetCurrentPoint(System.Drawing.PointF p0);

    fua GetTextState();

    void SetTextState(fua p0);

    kqj GetTransparency();

    void SetTransparency(kqj p0);

    iwd GetFillPattern();

    void SetFillPattern(iwd p0);

    iwd GetStrokePattern();

    void SetStrokePattern(iwd p0);

    iwd GetSoftMask();

    void SetSoftMask(iwd p0);
}
