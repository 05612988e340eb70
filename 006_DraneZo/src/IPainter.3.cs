/// <summary>
/// Painting contract with four option types, rsr, ofc, nqu and cxj; each has one method that writes
/// to an output path and one that writes through an IStreamOpener, and all return oxm.
/// </summary>
internal interface IPainter
{
    oxm Paint(gey target, rsr options, string outputPath);
    oxm PaintWithStyle(gey target, rsr options, IStreamOpener output);
    oxm PaintWithBrush(gey target, ofc options, string outputPath);
    oxm PaintWithBrushStyle(gey target, ofc options, IStreamOpener output);
    oxm PaintWithPath(gey target, nqu options, string outputPath);
    oxm PaintWithPathStyle(gey target, nqu options, IStreamOpener output);
    oxm PaintWithFont(gey target, cxj options, string outputPath);
    oxm PaintWithFontStyle(gey target, cxj options, IStreamOpener output);
}
