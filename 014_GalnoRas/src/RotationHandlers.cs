/// <summary>
/// Applies the rotation requested in convert options to a loaded document before conversion.
/// Process maps the document's extension to a category with FileCategoryMap. Category 2 dispatches
/// to RotatePdf and category 5 to RotateImage; any other category passes through untouched. The
/// same document instance is always returned, rotated in place when a handler applied. Both
/// handlers return silently when the document or options are not of the type they expect, so a
/// mismatch never throws here.
/// </summary>
internal sealed class RotationHandlers : ConversionHandler, IDocumentProcessor
{
    private delegate void RotationHandler(IDocument document, GalnoRas.Conversion.Options.Convert.ConvertOptions options);

    /// <summary>
    /// Filled once in the constructor; the keys are category numbers from FileCategoryMap.
    /// </summary>
    private readonly System.Collections.Generic.IDictionary<int, RotationHandler> handlers = new System.Collections.Generic.Dictionary<int, RotationHandler>();

    public RotationHandlers()
    {
        handlers.Add(2, RotatePdf);
        handlers.Add(5, RotateImage);
    }

    private void RotateImage(IDocument document, GalnoRas.Conversion.Options.Convert.ConvertOptions options)
    {
        if (!(document is ImageDocumentLoader imageDocument) || options == null || !(options is GalnoRas.Conversion.Options.Convert.ImageConvertOptions imageConvertOptions))
        {
            return;
        }

        // Only raster images rotate, and an angle of 0 skips the call. The angle is passed
        // through, along with true and a transparent color.
        if (imageDocument.GetDocument() is SelneNo.RasterImage rasterImage && imageConvertOptions.RotateAngle != 0)
        {
            rasterImage.Rotate(imageConvertOptions.RotateAngle, true, SelneNo.Color.Transparent);
        }
    }

    private void RotatePdf(IDocument document, GalnoRas.Conversion.Options.Convert.ConvertOptions options)
    {
        if (!(document is PdfAttachmentExporter pdfDocument) || options == null || !(options is GalnoRas.Conversion.Options.Convert.PdfConvertOptions pdfConvertOptions))
        {
            return;
        }

        // Rotation applies only when it is not None and the file type is Pdf or Xps; other files
        // in this category stay as they are.
        if (pdfConvertOptions.Rotate != GalnoRas.Conversion.Options.Convert.Rotation.None && (document.GetFileType() == GalnoRas.Conversion.FileTypes.PdfFileType.Pdf || document.GetFileType() == GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Xps))
        {
            System.Collections.Generic.Dictionary<GalnoRas.Conversion.Options.Convert.Rotation, DraneZo.Rotation> rotations = new System.Collections.Generic.Dictionary<GalnoRas.Conversion.Options.Convert.Rotation, DraneZo.Rotation>();
            rotations.Add(GalnoRas.Conversion.Options.Convert.Rotation.On90, DraneZo.Rotation.on90);
            rotations.Add(GalnoRas.Conversion.Options.Convert.Rotation.On180, DraneZo.Rotation.on180);
            rotations.Add(GalnoRas.Conversion.Options.Convert.Rotation.On270, DraneZo.Rotation.on270);
            System.Collections.Generic.Dictionary<GalnoRas.Conversion.Options.Convert.Rotation, DraneZo.Rotation> rotationMap = rotations;
            // A Rotate value outside On90, On180 and On270 maps to DraneZo None, which then resets
            // every page.
            DraneZo.Rotation rotation = ((!rotationMap.ContainsKey(pdfConvertOptions.Rotate)) ? DraneZo.Rotation.None : rotationMap[pdfConvertOptions.Rotate]);
            foreach (DraneZo.Page page in pdfDocument.GetDocument().Pages)
            {
                // This assignment replaces each page's rotation instead of adding to it. A page
                // already at on90, asked for On180, ends at on180 and not on270.
                page.Rotate = rotation;
            }
        }
    }

    public IDocument Process(IDocument document, GalnoRas.Conversion.Options.Convert.ConvertOptions options, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        // A new FileCategoryMap is created on every call.
        int key = new FileCategoryMap().GetCategory(document.GetFileType().Extension);
        if (handlers.ContainsKey(key))
        {
            handlers[key](document, options);
        }

        return document;
    }
}
