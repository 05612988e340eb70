/*
 * Declares a drawing and content writer covering path operations, text blocks, saving and
 * restoring state, and layers. It also has many get/set pairs for fonts, encodings, colours,
 * matrix, compression, images, shading, alpha and text styling. Several font and encoding
 * accessors take a bool current flag.
 */
using System.Collections.Generic;
using System.Text;

internal interface IDocumentWriter
{
    kho GetStream();
    bool Write(ISignable item);
    /// <summary>
    /// MoveTo and LineTo each take a single float plus a relative flag rather than an x and y pair.
    /// </summary>
    void MoveTo(float value, bool relative);
    void LineTo(float value, bool relative);
    void BeginText();
    void EndText();
    void Save();
    void Restore();
    void ClosePath();
    void Stroke();
    void Fill();
    void BeginLayer();
    void EndLayer();
    void Flush();
    void Reset();
    void SetLineCap(int lineCap);
    void SetLineJoin(int lineJoin);
    void SetDashed(bool dashed);
    aer GetState();
    /// <summary>
    /// The current flag appears on both the font and encoding get/set pairs, so a caller must pass
    /// the same flag when reading back a value it set.
    /// </summary>
    mqc GetFont(bool current);
    void SetFont(mqc font, bool current);
    Encoding GetEncoding(bool current);
    void SetEncoding(Encoding encoding, bool current);
    mqc GetFillColor();
    void SetFillColor(mqc color);
    mqc GetStrokeColor();
    void SetStrokeColor(mqc color);
    bool HasMatrix();
    bdi GetMatrix();
    void SetMatrix(bdi matrix);
    void SetWidth(int width);
    void SetHeight(int height);
    void Push();
    void Pop();
    IDictionary<int, bdi> GetMap();
    Stack<bdi> GetStack();
    void SetPage(int page);
    int GetOffset();
    void SetOffset(int offset);
    bool IsCompressed();
    void SetCompressed(bool compressed);
    ILayoutMetrics GetFilter();
    void SetFilter(ILayoutMetrics filter);
    void SetFormat(ppf format);
    int GetQuality();
    void SetQuality(int quality);
    wrc GetResource();
    void SetResource(wrc resource);
    ILayoutState GetImage();
    void SetImage(ILayoutState image);
    IRenderSettings GetShading();
    void SetShading(IRenderSettings shading);
    void SetAlpha(int alpha);
    /// <summary>
    /// WriteBytes takes a count separate from the array's length and an escape flag.
    /// </summary>
    void WriteBytes(byte[] data, int count, bool escape);
    void SetItalic(bool italic);
    zms GetTextState();
    void SetSize(int size);
    void SetBold(bool bold);
    void SetTextMode(xoh mode);
    yhy GetColorSpace();
    void SetColorSpace(yhy colorSpace);
    ecr GetPattern();
    IGraphicsState2 GetExtGState();
    byte[] GetData();
    void SetData(byte[] data);
    void SetLength(int length);
    void SetClosed(bool closed);
    bool IsEmpty();
    som GetPoint();
    void SetVisible(bool visible);
    void SetUnderline(bool underline);
    void SetDepth(int depth);
    /// <summary>
    /// Dispose is declared directly here and the interface does not inherit IDisposable, so a using
    /// statement cannot take a variable of this interface type.
    /// </summary>
    void Dispose();
}
