/*
 * Applier of image watermarks to presentation slides that keeps a dictionary from StreamHolder to
 * IPPImage; a new instance starts with an empty dictionary.
 */
using System.Collections.Generic;
using Aspose.Slides;
using GalnoRas.Watermark.Contents.Presentation;
using GalnoRas.Watermark.Watermarks;

internal sealed partial class SlideImageRegistry : PresentationShapeApplier, IWatermarkApplier2<ImageWatermark, PresentationBaseSlide>, IWatermarkApplier
{
    private readonly Dictionary<StreamHolder, IPPImage> images = new Dictionary<StreamHolder, IPPImage>();

    public SlideImageRegistry()
    {
    }
}
