/*
 * Large drawing-state contract mixing several groups of calls. Path building uses MoveTo, LineTo,
 * AddLine, AddArc, AddCurve and the figure brackets, and painting uses StrokePath, FillPath and
 * ClipPath. Text output uses SetText, WriteChar and DrawText. The rest are matrix, image and blend
 * setters and get/set pairs for character formatting and spacing.
 */
using System.Drawing;
using System.Linq.Expressions;
using System.Xml.Serialization;

internal interface IShapeState
{
    IBrushSettings GetFillStyle();
    bool IsVisible();
    IStyleWriter GetGradient();
    System.Drawing.RectangleF GetBoundingBox();
    System.Drawing.RectangleF GetClipRectangle();
    void SetClipRectangle( System.Drawing.RectangleF clipRectangle );
    float GetStrokeWidth();
    owm GetDashPattern();
    void SetDashPattern( owm dashPattern );
    gob GetLineJoin();
    pjc GetLineCap();
    void SetLineCap( pjc lineCap );
    tj GetTextStyle();
    void SetTextStyle( tj textStyle );
    /// <summary>
    /// Fill rule is carried as a single char rather than an enum or bool.
    /// </summary>
    char GetFillRule();
    void SetFillRule( char fillRule );
    System.Drawing.PointF GetTextMatrixOffset();
    void SetTextMatrixOffset( System.Drawing.PointF offset );
    System.Drawing.PointF GetCurrentPoint();
    void SetCurrentPoint( System.Drawing.PointF point );
    void ResetPath();
    /// <summary>
    /// This overload adds a leading scaled flag; the one below takes only the dash array.
    /// </summary>
    void SetDashArray( bool scaled, float[] dashArray );
    void SetDashArray( float[] dashArray );
    void SetText( string text );
    void MoveTo( float x, float y );
    IGlyphRun GetTransform( bool create );
    void SetTransform( IGlyphRun transform, bool apply );
    void BeginFigure();
    void EndFigure();
    void StrokePath();
    void FillPath();
    void ClipPath();
    void Flush();
    void WriteChar( char value );
    void Finish();
    void DrawText( bool fill, dpb text );
    /// <summary>
    /// The relative and close flags come after the coordinates; LineTo below takes neither flag.
    /// </summary>
    void AddLine( float x, float y, bool relative, bool close );
    void AddArc( float x, float y, float radius, bool relative );
    void LineTo( float x, float y );
    void AddCurve( float x1, float y1, float x2, float y2, bool relative );
    /// <summary>
    /// The two AddCurve overloads differ by one float, five coordinates against four, and both end
    /// with the relative flag.
    /// </summary>
    void AddCurve( float x1, float y1, float x2, float y2, float x3, bool relative );
    /// <summary>
    /// SetMatrix and SetMatrix2 share one signature, a float array plus a concatenate flag, so only
    /// the name decides which is called.
    /// </summary>
    void SetMatrix( float[] matrix, bool concatenate );
    void SetMatrix2( float[] matrix, bool concatenate );
    void SetWidthScale( float scale, int index, bool apply );
    void SetGlyphOffset( int index, float dx, float dy );
    /// <summary>
    /// Image data comes as width, height and bits per component, alongside a raw byte array.
    /// </summary>
    void SetImageData( int width, int height, int bitsPerComponent, byte[] data );
    void SetSkew( float angleX, float angleY );
    void SetSpacing( int horizontal, int vertical );
    iv GetImageInfo();
    wgv GetBlendState();
    void SetBlendState( wgv blendState );
    void SetPattern( nls pattern );
    void SetShading( nls shading );
    /// <summary>
    /// Rotation angle is an int, while SetRotationMatrix takes a float array.
    /// </summary>
    int GetRotationAngle();
    void SetRotationAngle( int angle );
    void SetRotationMatrix( float[] matrix );
    bool IsBold();
    void SetBold( bool bold );
    bool IsItalic();
    void SetItalic( bool italic );
    bool IsUnderlined();
    void SetUnderlined( bool underlined );
    bool IsStrikethrough();
    void SetStrikethrough( bool strikethrough );
    bool IsSmallCaps();
    void SetSmallCaps( bool smallCaps );
    bool IsHidden();
    void SetHidden( bool hidden );
    /// <summary>
    /// Character spacing is an int, unlike the float word, line and paragraph spacing below.
    /// </summary>
    int GetCharacterSpacing();
    void SetCharacterSpacing( int spacing );
    bool IsKerningEnabled();
    void SetKerningEnabled( bool enabled );
    float GetWordSpacing();
    void SetWordSpacing( float spacing );
    float GetLineSpacing();
    void SetLineSpacing( float spacing );
    float GetParagraphSpacing();
    void SetParagraphSpacing( float spacing );
    float GetHorizontalScale();
    void SetHorizontalScale( float scale );
}
