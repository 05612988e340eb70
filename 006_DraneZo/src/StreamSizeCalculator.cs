/// <summary>
/// Creates a size state and a flagged layout result, and measures by serializing the state's data
/// to a stream and then returning the size held by the context's result.
/// </summary>
internal sealed class StreamSizeCalculator : LayoutCalculator
{
    internal override LayoutState CreateState() => new SizeState(true);

    internal override LayoutResult CreateLayoutResult(MeasureOptions options)
    {
        LayoutBuilder2 pdfXImage = new LayoutBuilder2();
        pdfXImage.SetFlag(true);
        return pdfXImage;
    }

    internal override System.Drawing.SizeF Measure(MeasureContext context, LayoutState renderCapability, System.IO.Stream gifSegmentsStream)
    {
        SizeState pdfGifXImage = (SizeState)renderCapability;
        // An empty state writes nothing to the stream and measures as zero width and height.
        if (pdfGifXImage.GetCount() == 0)
        {
            return new System.Drawing.SizeF();
        }

        Serializer.Serialize(pdfGifXImage.GetData(), gifSegmentsStream);
        // The returned size comes from the context, not from the serialized data.
        System.Drawing.SizeF sizef = context.GetResult().GetSize();
        return sizef;
    }
}
