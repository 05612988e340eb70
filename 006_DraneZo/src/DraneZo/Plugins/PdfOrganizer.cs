/*
 * Carries out PDF page operations chosen by the runtime type of the options: merging all sources
 * into one document, splitting one source into single-page documents, and rotating, resizing,
 * compressing or optimizing each source separately. Each path loads inputs through CreateDocument,
 * changes the documents, saves them into streams the options hand out by output index, and closes
 * streams in a finally block only when CloseInputStreams or CloseOutputStreams is set. Per-source
 * operations pair input i with output stream i and save target i, so those collections must line
 * up by index.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Plugins;

public sealed class PdfOrganizer : IPlugin
{       
    public ResultContainer Process(IPluginOptions options)
    {
        // Null options fail with ArgumentException before dispatch; an unmatched type reaches the
        // InvalidOperationException at the end.
        if (options is null)
            throw new ArgumentException(string.Empty, nameof(options));

        if (options is PdfOrganizerMergeOptions)
            return Merge(options as PdfOrganizerMergeOptions);

        else if (options is PdfOrganizerSplitOptions)
            return Split(options as PdfOrganizerSplitOptions);

        else if (options is PdfOrganizerRotateOptions)
            return Rotate(options as PdfOrganizerRotateOptions);

        else if (options is PdfOrganizerResizeOptions)
            return Resize(options as PdfOrganizerResizeOptions);

        else if (options is PdfOrganizerCompressOptions)
            return Compress(options as PdfOrganizerCompressOptions);

        else if (options is PdfOrganizerOptimizeOptions)
            return Optimize(options as PdfOrganizerOptimizeOptions);

        else
            throw new InvalidOperationException($"Для {nameof(PdfOrganizer)} недопустимый тип параметров");
    }

    /// <summary>
    /// Every input is loaded here and repaired in RepairWithoutSave mode before any page is
    /// changed.
    /// </summary>
    private Document CreateDocument(Stream stream)
    {
        var doc = new Document(stream);
        doc.Repair(DocumentLoadMode.RepairWithoutSave);
        return doc;
    }

    private Document[] CreateDocuments(Stream[] streams)
    {
        var docs = new List<Document>();
        for (var i = 0; i < streams.Length; i++)
        {
            docs.Add(CreateDocument(streams[i]));
        }
        return docs.ToArray();
    }

    /// <summary>
    /// Accepts a null array, as when opening failed early, and skips null entries.
    /// </summary>
    private void CloseStreams(Stream[] inputStreams)
    {
        if (inputStreams is null)
            return;

        foreach (var stream in inputStreams)
        {
            CloseStreams(stream);
        }
    }

    private void CloseStreams(Stream stream)
    {
        if (stream is not null)
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// A File source is opened here as a new read stream; a Stream source returns the caller's
    /// stream. Either is closed later only if CloseInputStreams is set; any other DataType throws.
    /// </summary>
    private Stream GetInputData(int index, PdfOrganizerOptions options)
    {
        switch (options.DataCollection[index].DataType)
        {
            case DataType.File:
                return File.OpenRead((options.DataCollection[index] as FileDataSource).Path);

            case DataType.Stream:
                return (options.DataCollection[index] as StreamDataSource).Data;
        }
        throw new ArgumentException("Не указан источник входного документа");
    }

    /// <summary>
    /// Records the outcome for save target i: a file target gives a FileResult with its path, a
    /// stream target wraps outputStream, and any other type adds null.
    /// </summary>
    private static void SaveResult(ResultContainer result, PdfOrganizerOptions options, Stream outputStream, int i)
    {
        IOperationResult singleResult = null;
        IDataSource dataSource = options.SaveTargetsCollection[i];
        switch (dataSource.DataType)
        {
            case DataType.File:
                singleResult = new FileResult((dataSource as FileDataSource).Path);
                break;

            case DataType.Stream:
                singleResult = new StreamResult(outputStream);
                break;
        }

        result.ResultCollection.Add(singleResult);
    }

    private ResultContainer Merge(PdfOrganizerOptions options)
    {
        var result = new ResultContainer();

        Stream[] inputStreams = null;
        Stream outputStream = null;

        try
        {
            // Documents are loaded and merged in the order of the returned streams.
            inputStreams = options.GetSourceStreams();

            // формируем входную коллекцию
            var docs = CreateDocuments(inputStreams);

            // формируем объединенный документ
            var mergedDoc = MergeDocuments(docs, options);

            // формируем выходную коллекцию
            outputStream = options.GetResultStreams(0);

            // сохраняем объединенный документ
            mergedDoc.Save(outputStream);
        }
        finally
        {
            if (options.CloseInputStreams)
                CloseStreams(inputStreams);

            if (options.CloseOutputStreams)
                CloseStreams(outputStream);
        }

        // Reached only if saving succeeded, since an exception leaves through the finally block;
        // the merged document is always recorded as save target 0.
        SaveResult(result, options, outputStream, 0);

        return result;
    }

    /// <summary>
    /// Starts from an empty repaired document and appends each input's pages in order, e.g. inputs
    /// A of 2 pages and B of 3 give A1, A2, B1, B2, B3.
    /// </summary>
    private Document MergeDocuments(Document[] docs, PdfOrganizerOptions options)
    {
        var doc = new Document();

        doc.Repair(DocumentLoadMode.RepairWithoutSave);

        foreach (var i in docs)
        {
            doc.Pages.Add(i.Pages);
        }

        return doc;
    }

    private ResultContainer Split(PdfOrganizerOptions options)
    {
        Stream[] outputStreams = null;
        Stream inputStream = null;

        var result = new ResultContainer();

        try
        {
            // формируем входную коллекцию
            inputStream = GetInputData(0, options);

            // Only source 0 is split; further sources are ignored.
            var inputDoc = CreateDocument(inputStream);

            // формируем выходную коллекцию
            var ouputDocs = SplitDocument(inputDoc, options);

            // One output per save target, matched by index, so target i receives the stream
            // holding page i + 1.
            outputStreams = new Stream[ouputDocs.Length];

            for (int i = 0; i < outputStreams.Length; i++)
            {
                outputStreams[i] = options.GetResultStreams(i);
                ouputDocs[i].Save(outputStreams[i]);
            }
        }
        finally
        {
            if (options.CloseInputStreams)
                CloseStreams(inputStream);

            if (options.CloseOutputStreams)
                CloseStreams(outputStreams);
        }

        // формируем выходные результаты
        for (var i = 0; i < options.SaveTargetsCollection.Count; i++)
        {
            IOperationResult singleResult = null;
            IDataSource dataSource = options.SaveTargetsCollection[i];
            switch (dataSource.DataType)
            {
                case DataType.File:
                    singleResult = new FileResult((dataSource as FileDataSource).Path);
                    break;
                case DataType.Stream:
                    singleResult = new StreamResult(outputStreams[i]);
                    break;
            }

            result.ResultCollection.Add(singleResult);
        }

        return result;
    }

    /// <summary>
    /// The number of save targets, not the page count, decides how many pages are taken: three
    /// targets on a five-page file give single-page documents of pages 1, 2 and 3.
    /// </summary>
    private Document[] SplitDocument(Document doc, PdfOrganizerOptions options)
    {
        var count = options.SaveTargetsCollection.Count;
        var docs = new Document[count];

        for (var i = 0; i < count; i++)
        {
            var newDoc = new Document();

            newDoc.Repair(DocumentLoadMode.RepairWithoutSave);
            newDoc.Pages.Add(doc.Pages[i + 1]);

            docs[i] = newDoc;
        }

        return docs;
    }

    private ResultContainer Rotate(PdfOrganizerRotateOptions options)
    {
        var result = new ResultContainer();

        for (int i = 0; i < options.DataCollection.Count; i++)
        {
            Stream inputStream = null;
            Stream outputStream = null;
            try
            {
                // Each source is opened, processed and closed within its own iteration; an
                // exception ends the loop after the finally closes that iteration's streams per
                // the flags.
                inputStream = options.GetSourceStreams(options.DataCollection[i]);
                Document inputDoc = CreateDocument(inputStream);

                RotateDocument(inputDoc, options);

                outputStream = options.GetResultStreams(i);

                inputDoc.Save(outputStream);

                // Recorded inside the try, before this iteration's streams may be closed.
                SaveResult(result, options, outputStream, i);
            }
            finally
            {
                if (options.CloseInputStreams)
                    CloseStreams(inputStream);

                if (options.CloseOutputStreams)
                    CloseStreams(outputStream);
            }
        }

        return result;
    }

    /// <summary>
    /// Sets one absolute rotation on every page, replacing the page's previous rotation rather than
    /// adding to it.
    /// </summary>
    private void RotateDocument(Document doc, PdfOrganizerRotateOptions options)
    {
        foreach (Page page in doc.Pages)
        {
            page.Rotate = options.Rotation;
        }
    }

    private ResultContainer Resize(PdfOrganizerResizeOptions options)
    {
        var result = new ResultContainer();

        for (var i = 0; i < options.DataCollection.Count; i++)
        {
            Stream inputStream = null;
            Stream outputStream = null;
            try
            {
                inputStream = options.GetSourceStreams(options.DataCollection[i]);

                var inputDoc = CreateDocument(inputStream);

                ResizeDocument(inputDoc, options);

                outputStream = options.GetResultStreams(i);

                inputDoc.Save(outputStream);

                SaveResult(result, options, outputStream, i);
            }
            finally
            {
                if (options.CloseInputStreams)
                    CloseStreams(inputStream);

                if (options.CloseOutputStreams)
                    CloseStreams(outputStream);
            }
        }

        return result;
    }

    private void ResizeDocument(Document doc, PdfOrganizerResizeOptions options)
    {
        foreach (Page page in doc.Pages)
        {
            var newPageSize = new PageSize(options.PageSize.Width, options.PageSize.Height);
            // Pages turned by 90 or 270 degrees get width and height swapped so they show the
            // requested size once displayed rotated.
            if (page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90)
            {
                newPageSize = new PageSize(newPageSize.Height, newPageSize.Width);
            }

            // Each axis is scaled separately, so aspect ratio is not kept: a 300 by 200 MediaBox
            // resized to 600 by 800 gives x 2 and y 4.
            double xShift = newPageSize.Width / page.MediaBox.Width;

            double yShift = newPageSize.Height / page.MediaBox.Height;

            // A form XObject is created from the page, given the old MediaBox as BBox and wrapped
            // in GSave and GRestore so its graphics state changes stay inside it.
            var form = XForm.CreateNewForm(page, doc);
            form.Contents.Insert(1, new Operators.GSave());
            form.Contents.Add(new Operators.GRestore());
            form.BBox = page.MediaBox;
            page.Resources.Forms.Add(form);
            page.UnlockFlattetingContents();

            Matrix transformMatrix = new Matrix(new double[] { xShift, 0, 0, yShift, 0, 0 });

            // The effective box is transformed while E and F are still 0, giving a pure scale; its
            // lower-left then becomes the shift, e.g. LLX 10, LLY 20 at scale 2 give E -20 and F
            // -40, moving the visible area to the origin.
            var cropRectange = DraneZo.Facades.PdfPageEditor.GetEffectiveBox(page);
            Rectangle tranformedCropRectange = transformMatrix.Transform(new Rectangle(cropRectange.LLX, cropRectange.LLY, cropRectange.URX, cropRectange.URY, true));
            transformMatrix.E = -tranformedCropRectange.LLX;
            transformMatrix.F = -tranformedCropRectange.LLY;
            // The MediaBox becomes the new size at the origin; the other boxes are reset only
            // where the page defines them, so absent boxes stay absent.
            page.MediaBox = new Rectangle(0, 0, newPageSize.Width, newPageSize.Height);
            if (DraneZo.Facades.PdfPageEditor.SafeCheckIsDefined(page, "CropBox"))
            {
                page.CropBox = new Rectangle(0, 0, newPageSize.Width, newPageSize.Height);
            }
            if (DraneZo.Facades.PdfPageEditor.SafeCheckIsDefined(page, "ArtBox"))
            {
                page.ArtBox = new Rectangle(0, 0, newPageSize.Width, newPageSize.Height);
            }
            if (DraneZo.Facades.PdfPageEditor.SafeCheckIsDefined(page, "BleedBox"))
            {
                page.BleedBox = new Rectangle(0, 0, newPageSize.Width, newPageSize.Height);
            }
            if (DraneZo.Facades.PdfPageEditor.SafeCheckIsDefined(page, "TrimBox"))
            {
                page.TrimBox = new Rectangle(0, 0, newPageSize.Width, newPageSize.Height);
            }
            // These operators, appended to the page contents, draw the form through the
            // scale-and-shift matrix inside GSave and GRestore so the matrix does not reach later
            // content.
            List<Operator> operators = new List<Operator>
            {
                new Operators.GSave(),
                new Operators.ConcatenateMatrix(transformMatrix),
                new Operators.Do(form.Name),
                new Operators.GRestore()
            };
            page.Contents.Add(operators);
            // Annotations get the same matrix to follow the scaled content; those flagged NoZoom
            // are left as they are.
            foreach (Annotations.Annotation item in page.Annotations)
            {
                if ((item.Flags & Annotations.AnnotationFlags.NoZoom) == 0)
                {
                    item.ChangeAfterResize(transformMatrix);
                }
            }
        }
    }

    private ResultContainer Compress(PdfOrganizerCompressOptions options)
    {
        var result = new ResultContainer();

        for (var i = 0; i < options.DataCollection.Count; i++)
        {
            Stream inputStream = null;
            Stream outputStream = null;
            try
            {
                inputStream = options.GetSourceStreams(options.DataCollection[i]);
                var inputDoc = CreateDocument(inputStream);
                CompressDocument(inputDoc);
                outputStream = options.GetResultStreams(i);
                inputDoc.Save(outputStream);
                SaveResult(result, options, outputStream, i);
            }
            finally
            {
                if (options.CloseInputStreams)
                    CloseStreams(inputStream);

                if (options.CloseOutputStreams)
                    CloseStreams(outputStream);
            }
        }

        return result;
    }

    /// <summary>
    /// Compress and Optimize run the same per-source loop and differ only here: OptimizeResources
    /// versus Optimize.
    /// </summary>
    private void CompressDocument(Document doc)
    {
        doc.OptimizeResources();
    }

    private ResultContainer Optimize(PdfOrganizerOptimizeOptions options)
    {
        var result = new ResultContainer();

        for (var i = 0; i < options.DataCollection.Count; i++)
        {
            Stream inputStream = null;
            Stream outputStream = null;
            try
            {
                inputStream = options.GetSourceStreams(options.DataCollection[i]);
                var inputDoc = CreateDocument(inputStream);
                OptimizeDocument(inputDoc);
                outputStream = options.GetResultStreams(i);
                inputDoc.Save(outputStream);
                SaveResult(result, options, outputStream, i);
            }
            finally
            {
                if (options.CloseInputStreams)
                    CloseStreams(inputStream);

                if (options.CloseOutputStreams)
                    CloseStreams(outputStream);
            }
        }

        return result;
    }

    private void OptimizeDocument(Document doc)
    {
        doc.Optimize();
    }

    /// <summary>
    /// The plugin keeps no fields, so there is nothing to release.
    /// </summary>
    public void Dispose()
    {
    }
}
