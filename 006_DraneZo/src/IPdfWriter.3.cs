/// <summary>
/// Disposable writer contract exposing content and resource streams, BeginObject and EndObject for
/// content objects, and parameterless Write members that each return an IPoint for transforms,
/// rectangles, numbers, path operators, clipping, text, fonts, graphics state and images. Getters
/// report paint, scale, skew, line width, dashes, font state, page boxes and document resources.
/// </summary>
internal interface IPdfWriter : System.IDisposable
{
    IMatrix GetContentStream();
    IMatrix GetResourceStream();
    IPath BeginObject(IContentObject item);
    IPath EndObject(IContentObject item);
    IPaint GetPaint();
    IPoint WriteTransform();
    IPoint WriteRect();
    IBounds GetCurrentPoint();
    float GetLineWidth();
    IFontState GetFontState();
    IPoint WriteNumber();
    float[] GetDashArray();
    IPoint WriteMoveTo();
    IPoint WriteLineTo();
    IPoint WriteCurveTo();
    IPoint WriteClose();
    IPoint WriteStroke();
    IPoint WriteFill();
    IPoint WriteClip();
    IPoint WriteTextBegin();
    IPoint WriteTextEnd();
    IPoint WriteFontSet();
    IPoint WriteGraphicsState();
    IResource GetImageResource();
    IPoint WriteImage();
    float GetScaleX();
    float GetScaleY();
    float GetSkew();
    IResource GetPageResources();
    IPageBox GetPageBox();
    IPageBox GetMediaBox();
    IPageBox GetCropBox();
    IResource GetAnnotations();
    IOutline GetOutline();
    IResource GetNamedDests();
    IResource GetFormFields();
    IResource GetEmbeddedFiles();
}
