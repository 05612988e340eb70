/*
 * Decorates another exporter so that the writer it creates outputs through a LineWrapWriter.
 */
using System;
using System.IO;

sealed class WriterDecorator : IExporter
{
    private readonly IExporter inner;
    public WriterDecorator(IExporter serializer)
    {
        inner = serializer;
    }

    public FilterContext CreateWriter(MediaType pdfAttachment, ReportSection2 path, TextWriter writer, IServiceProvider serviceProvider)
    {
        LineWrapWriter data = new LineWrapWriter(writer);
        // The inner writer gets the wrapper rather than the raw TextWriter, so its output passes
        // through line wrapping.
        data.SetInner(inner.CreateWriter(pdfAttachment, path, data, serviceProvider));
        return data;
    }
}
