/*
 * Rendering context that combines graphics-state calls (save and restore, groups, text and path
 * blocks, line join and cap, dashing, clipping) with get and set pairs for text style, encoding,
 * title, author, page info, zoom, rotation, visibility, matrix, color, shading, image, layer and
 * compression state. It also exposes a txw state stack, int-keyed named objects, and a byte buffer
 * with its size.
 */
using DraneZo;
using System.Collections.Generic;
using System.Text;

internal interface IRenderContext
{
    IAttachableRoot GetRenderState();

    bool HasClip(IDataBlock p0);

    /// <summary>
    /// SetOpacity and SetScale each take the value plus a bool; the same trailing bool appears on
    /// the text style and encoding accessors.
    /// </summary>
    void SetOpacity(float p0, bool p1);

    void SetScale(float p0, bool p1);

    void BeginGroup();

    void EndGroup();

    void Flush();

    void Reset();

    void SaveState();

    void RestoreState();

    void BeginText();

    void EndText();

    void BeginPath();

    void ClosePath();

    void EndPath();

    void SetLineJoin(int p0);

    void SetLineCap(int p0);

    void SetDashed(bool p0);

    IFontOptions2 GetFontState();

    txt GetTextStyle(bool p0);

    void SetTextStyle(txt p0, bool p1);

    Encoding GetEncoding(bool p0);

    void SetEncoding(Encoding p0, bool p1);

    txt GetTitle();

    void SetTitle(txt p0);

    txt GetAuthor();

    void SetAuthor(txt p0);

    bool IsEmbedded();

    txw GetPageInfo();

    void SetPageInfo(txw p0);

    void SetPageIndex(int p0);

    void SetPageCount(int p0);

    void ResetPage();

    void ClearPage();

    /// <summary>
    /// Named objects are keyed by int and map to txw, the same type used for page info and for
    /// state stack entries.
    /// </summary>
    IDictionary<int, txw> GetNamedObjects();

    Stack<txw> GetStateStack();

    void SetStackDepth(int p0);

    int GetZoom();

    void SetZoom(int p0);

    bool IsVisible();

    void SetVisible(bool p0);

    IStyleMetrics GetMatrix();

    void SetMatrix(IStyleMetrics p0);

    void AddResource(ksk p0);

    int GetRotation();

    void SetRotation(int p0);

    sup GetColorState();

    void SetColorState(sup p0);

    IGraphicsContext GetShadingState();

    void SetShadingState(IGraphicsContext p0);

    IPageSettings GetImageState();

    void SetImageState(IPageSettings p0);

    void SetImageQuality(int p0);

    /// <summary>
    /// WriteBytes takes a byte array, an int and a bool, unlike SetBuffer and SetBufferSize further
    /// down, which take a whole array or a size.
    /// </summary>
    void WriteBytes(byte[] p0, int p1, bool p2);

    void SetCompressed(bool p0);

    IGraphicsCanvas GetCompressionState();

    void SetCompressionLevel(int p0);

    void SetInterpolated(bool p0);

    void SetClipPath(zrc p0);

    wuy GetLayerState();

    void SetLayerState(wuy p0);

    yme GetPattern();

    log       GetLogger();

    byte[]    GetBuffer();

    void      SetBuffer(byte[] p0);

    void      SetBufferSize(int p0);

    void      SetClosed(bool p0);

    bool      IsClosed();

    nhb       GetCursor();

    void      SetStrokeAdjust(bool p0);

    void      SetAntialias(bool p0);

    void      SetPrecision(int p0);

    void      Finish();
}
