/// <summary>
/// Rendering contract grouped by option type (nqu, hzx, xzl, rsr, cxj, kbl, aayc): each group pairs
/// a Document2 method with aasn methods, and some add an IStreamOpener output; every method returns
/// oxm.
/// </summary>
internal interface IRenderer3
{
    oxm Render(Document2 document, nqu options, string outputPath);
    oxm RenderAsync(aasn document, nqu options, string outputPath);
    /// <summary>
    /// Only the nqu, rsr, cxj and aayc groups have this third method, which writes through an
    /// IStreamOpener instead of an output path.
    /// </summary>
    oxm RenderAsyncWithStyle(aasn document, nqu options, IStreamOpener output);
    /// <summary>
    /// The hzx, xzl and kbl groups have only the path-based pair, one taking a Document2 and one
    /// taking an aasn.
    /// </summary>
    oxm RenderWithContext(Document2 document, hzx options, string outputPath);
    oxm RenderWithContextAsync(aasn document, hzx options, string outputPath);
    oxm RenderWithBrush(Document2 document, xzl options, string outputPath);
    oxm RenderWithBrushAsync(aasn document, xzl options, string outputPath);
    oxm RenderWithPen(Document2 document, rsr options, string outputPath);
    oxm RenderWithPenAsync(aasn document, rsr options, string outputPath);
    oxm RenderWithPenAsyncStyle(aasn document, rsr options, IStreamOpener output);
    oxm RenderWithFont(Document2 document, cxj options, string outputPath);
    oxm RenderWithFontAsync(aasn document, cxj options, string outputPath);
    oxm RenderWithFontAsyncStyle(aasn document, cxj options, IStreamOpener output);
    oxm RenderWithImage(Document2 document, kbl options, string outputPath);
    oxm RenderWithImageAsync(aasn document, kbl options, string outputPath);
    oxm RenderWithLayer(Document2 document, aayc options, string outputPath);
    oxm RenderWithLayerAsync(aasn document, aayc options, string outputPath);
    oxm RenderWithLayerAsyncStyle(aasn document, aayc options, IStreamOpener output);
}
