/*
 * Writes page content. It hands out the content stream, the resource dictionary and separate
 * resource collections for fonts, images, XObjects, shadings and patterns. It exposes graphics and
 * text state values such as colors, line width, dash pattern, text matrix, spacing and blend mode.
 * It also draws paths, moves to points, closes and strokes paths, and draws text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

interface IPageContentWriter
{

    ITimeTracker GetContentStream();

    INodeCollection GetResourceDictionary();

    IPropertyCollection GetFontResources();

    IPropertyCollection GetImageResources();

    IPropertyCollection GetXObjectResources();

    IPropertyCollection GetShadingResources();

    IPropertyCollection GetPatternResources();

    INamedObjectCollection GetFillColor();

    IDocumentObject GetStrokeColor();

    INumericValue GetTextMatrix();

    INamedObjectCollection GetLineWidth();

    IBranchNode GetDashPattern();

    IItemList3 GetLineCap();

    INumericValue GetLineJoin();

    /// <summary>
    /// Graphics state, text leading and color space are the only values here that have setters as
    /// well as getters.
    /// </summary>
    GraphicsState GetGraphicsState();

    void SetGraphicsState(GraphicsState state);

    IItemList3 GetTextLeading();

    void SetTextLeading(IItemList3 leading);

    INamedObjectCollection GetCharSpacing();

    IBranchNode GetWordSpacing();

    INamedObjectCollection GetHorizontalScale();

    INumericValue GetRenderMode();

    IDocumentNode GetFontSize();

    INumericValue GetRise();

    INamedObjectCollection GetTextKnockout();

    ITextBlock GetColorSpace();

    void SetColorSpace(ITextBlock colorSpace);

    ITextBlock GetPattern();

    INamedObjectCollection GetSmask();

    INumericValue GetBlendMode();

    IItemList3 GetLeading();

    void DrawPath(IContentStream2 path);

    /// <summary>
    /// This overload puts an integer mode in front of the path.
    /// </summary>
    void DrawPath(int mode, IContentStream2 path);

    void MoveTo(double x, double y);

    void MoveTo(PathPoint point);

    void ClosePath();

    void Stroke();

    /// <summary>
    /// Takes a font node, the text, a target rectangle and a flag named clip.
    /// </summary>
    void DrawText(INodeBase font, string text, DraneZo.Rectangle rectangle, bool clip);
}
