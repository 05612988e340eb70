/*
 * Reads page boxes from a stream in two ways. ExtractPages parses the document, records shapes for
 * one page or all pages, and flattens the recorded boxes. ReadPageSizes renders through an
 * exporter to an image device and returns the device's page list, falling back to a single 595 by
 * 842 box when nothing was produced. Both methods rewind the stream first, so they can run in
 * sequence on the same stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class PageSizeReader
{
    private static Document6 OpenDocument(Stream stream)
    {
        Document6 document = new Document6(stream, new DefaultParseFilter());
        DocumentHelper.glpk(document, true, StringTable5.Lookup(-844756260));
        return document;
    }

    private static DocumentExporter OpenExporter(Stream stream)
    {
        DocumentExporter exporter = new DocumentExporter(stream);
        DocumentHelper.glpk(exporter, true, StringTable5.Lookup(-844756260));
        return exporter;
    }

    internal static List<ResizableBox> ExtractPages(Stream stream, int pageNumber, bool allPages)
    {
        // Rewinding to 0 lets this method run after the stream has already been read.
        stream.Position = 0L;
        List<ResizableBox> result = new List<ResizableBox>();
        using (Document6 document = OpenDocument(stream))
        {
            // The page number is 1-based and is checked even when allPages is true, so those
            // callers still need a number in range, such as 1.
            if (pageNumber < 1 || pageNumber > document.GetShapeCount())
            {
                throw new OffsetToken(StringTable5.Lookup(-843643019), document.GetShapeCount());
            }
            GraphicsRecorder2 recorder = new GraphicsRecorder2();
            ShapeSettings2 settings = new ShapeSettings2();
            // The settings are restricted to one page only when allPages is false. Otherwise they
            // keep their defaults.
            if (!allPages)
            {
                settings.SetValues(new int[] { pageNumber });
            }
            document.__nc5d92b3d009a72596504da34(recorder, settings);
            // Boxes are flattened page by page, in order. For example, pages holding 1 and 2 boxes
            // give a result of 3 entries.
            for (int pageIndex = 0; pageIndex < recorder.GetPages().Count; pageIndex++)
            {
                for (int boxIndex = 0; boxIndex < recorder.GetPages()[pageIndex].Count; boxIndex++)
                {
                    result.Add(recorder.GetPages()[pageIndex][boxIndex]);
                }
            }
        }
        return result;
    }

    internal static List<ResizableBox> ReadPageSizes(Stream stream, int pageNumber)
    {
        stream.Position = 0L;
        DocumentExporter exporter = OpenExporter(stream);
        ImageRenderDevice device = new ImageRenderDevice();
        exporter.Render(device, new ImageExportOptions(true));
        // When rendering produced no pages, only page 1 is accepted, and it gets the single
        // fallback box.
        if (device.InternalDevice.efxl().Count == 0)
        {
            if (pageNumber > 1)
            {
                throw new OffsetToken(StringTable5.Lookup(-843643013), 1);
            }
            return new List<ResizableBox>(new ResizableBox[] { new ResizableBox(595f, 842f) });
        }
        // The 1-based page number must not exceed the rendered page count, for example 1 to 3 when
        // three pages were rendered.
        if (pageNumber < 1 || pageNumber > device.InternalDevice.efxl().Count)
        {
            throw new OffsetToken(StringTable5.Lookup(-843643013), device.InternalDevice.efxl().Count);
        }
        return device.InternalDevice.efxl();
    }
}
