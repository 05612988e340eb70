/*
 * Abstract base whose subclasses apply shape settings to one slide shape.
 */
using GalnoRas.Watermark.Contents.Presentation;

internal abstract class PresentationShapeApplier
{
    protected abstract void ApplyShape(Aspose.Slides.IShape p0, PresentationShapeSettings p1);
}
