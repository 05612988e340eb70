/*
 * Mutable graphics-state contract. It offers Save and Restore, the path calls BeginPath, EndPath
 * and ClosePath, and get/set pairs for line, dash, position, clip, opacity, scale, blend, render,
 * flatness, smoothness and text geometry.
 */
using System.Drawing;
using System.Linq.Expressions;

internal interface IGraphicsState3
{
    void Draw( IStyleProperties style );
    void Save();
    void Restore();
    void BeginPath();
    void EndPath();
    void ClosePath();
    float GetLineWidth();
    void SetLineWidth( float lineWidth );
    float GetMiterLimit();
    void SetMiterLimit( float miterLimit );
    float GetDashPhase();
    void SetDashPhase( float dashPhase );
    int GetColorMode();
    /// <summary>
    /// Takes one mode and four float components, while GetColorMode returns only the mode; no
    /// getter returns the components.
    /// </summary>
    void SetColor( int colorMode, float c1, float c2, float c3, float c4 );
    System.Drawing.PointF GetPosition();
    void SetPosition( System.Drawing.PointF position );
    System.Drawing.RectangleF GetClipBounds();
    void SetClipBounds( System.Drawing.RectangleF clipBounds );
    float GetOpacity();
    void SetOpacity( float opacity );
    float GetScale();
    void SetScale( float scale );
    int GetBlendMode();
    /// <summary>
    /// Takes a plain int, so a BlendMode member needs an explicit cast; for example,
    /// (int)BlendMode.Multiply is 1.
    /// </summary>
    void SetBlendMode( int blendMode );
    int GetRenderMode();
    void SetRenderMode( int renderMode );
    int GetFlatness();
    void SetFlatness( int flatness );
    int GetSmoothness();
    void SetSmoothness( int smoothness );
    float GetFontSize();
    void SetFontSize( float fontSize );
    /// <summary>
    /// Font style has a setter but no matching getter.
    /// </summary>
    void SetFontStyle( int fontStyle );
    System.Drawing.PointF GetTextPosition();
    void SetTextPosition( System.Drawing.PointF position );
    System.Drawing.PointF GetTextMatrixOffset();
    void SetTextMatrixOffset( System.Drawing.PointF offset );
    System.Drawing.PointF GetTextScale();
    void SetTextScale( System.Drawing.PointF scale );
    IStyleProperties GetStrokeColor();
    void SetStrokeColor( IStyleProperties color );
    /// <summary>
    /// Returns a bool instead of a font; the qlx font itself is read through GetFont.
    /// </summary>
    bool TryGetFont( dfc fontKey, bool fallback );
    qlx GetFont();
    void SetFont( qlx font );
}
