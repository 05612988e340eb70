/*
 * Page content accessors for annotations, resources, the content stream, fonts, images, forms,
 * actions, layers, the transform and the origin, plus translation and normalization.
 */
using System.Drawing;

internal interface IPageContent
{
    BlockingQueue<IBinaryData> GetAnnotations();

    CanvasView GetResources();

    PageContentStream GetContentStream();

    BitmapExporter GetFonts();

    ImageSender GetImages();

    ColorStateTracker GetForms();

    HistoryTracker GetActions();

    TextBlockRenderer GetLayers();

    TransformInfo GetTransform();

    PointF GetOrigin();

    /// <summary>
    /// Takes float offsets and a bool named relative alongside them.
    /// </summary>
    void Translate(float dx, float dy, bool relative);

    void Normalize();
}
