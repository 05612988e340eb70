/*
 * Applies one PDF operation to each file of a task and returns the list of written outputs. Build
 * picks a handler by the task's runtime type. Each handler loops over the task's files: it opens
 * the source, loads the document, applies its change (rotation, page resize, document or resource
 * optimization), saves to a stream created for that file's index and records a report entry.
 * Streams are closed in a finally block only when the task asks for it. An exception from any file
 * ends the loop and propagates out of Build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Operators;

internal sealed class PdfProcessor : IPathBuilder5
{
    public OutputFileList Build(ConversionBase source)
    {
        if (source == null)
        {
            throw new ArgumentException("Source is not defined", StringTable.bjbg(390542190));
        }
        // The type checks run in this order and the first match wins, so a task matching more than
        // one check takes the earlier branch. Any other type raises InvalidOperationException.
        if (source is RotateTask)
        {
            return _GenerateFrame(source as RotateTask);
        }
        if (source is ResizeTask)
        {
            return _GenerateFrame(source as ResizeTask);
        }
        if (source is OptimizeResourcesTask)
        {
            return _GenerateFrame(source as OptimizeResourcesTask);
        }
        if (source is OptimizeTask)
        {
            return _GenerateFrame(source as OptimizeTask);
        }
        throw new InvalidOperationException("Unexpected source");
    }

    private OutputFileList _GenerateFrame(OptimizeTask source)
    {
        var result = new OutputFileList();
        // GetAllPdfFiles is called again on every pass, for both the count and the i-th entry. The
        // index i is also passed to CreateStreamWithContent and AddReportInformation, which ties
        // each output and report entry to its position in that list.
        for (int i = 0; i < source.GetAllPdfFiles().Count; i++)
        {
            Stream streamPdf = null;
            Stream currentOutputFile = null;
            try
            {
                streamPdf = source.GetSourceStreamToProcess(source.GetAllPdfFiles()[i]);
                var currentDocument = source.GetSourcePdfDocument(streamPdf, HashAlgorithmKind2.Auto, null);

                _OptimizePdfDocument(currentDocument);

                currentOutputFile = source.CreateStreamWithContent(i);
                currentDocument.Save(currentOutputFile);

                source.AddReportInformation(result, source, currentOutputFile, i);
            }
            finally
            {
                // Closing follows the task's own flags, so streams the task keeps open stay open.
                // Both checks run even when the body threw.
                if (source.CheckIfCloseRequired())
                {
                    source.CloseStream(streamPdf);
                }

                if (source.CheckIfCloseOutputFileRequired())
                {
                    source.CloseStream(currentOutputFile);
                }
            }
        }

        return result;
    }

    private void _OptimizePdfDocument(Document doc)
    {
        doc.Optimize();
    }

    private OutputFileList _GenerateFrame(RotateTask source)
    {
        OutputFileList result = new OutputFileList();
        for (int i = 0; i < source.GetAllPdfFiles().Count; i++)
        {
            Stream streamPdf = null;
            Stream currentOutputFile = null;

            try
            {
                streamPdf = source.GetSourceStreamToProcess(source.GetAllPdfFiles()[i]);
                var document = (Document)source.GetSourcePdfDocument(streamPdf, HashAlgorithmKind2.Auto, null);

                _RotatePdfDocument(document, source);

                currentOutputFile = source.CreateStreamWithContent(i);
                document.Save(currentOutputFile);

                source.AddReportInformation(result, source, currentOutputFile, i);

            }
            finally
            {
                if (source.CheckIfCloseRequired())
                {
                    source.CloseStream(streamPdf);
                }

                if (source.CheckIfCloseOutputFileRequired())
                {
                    source.CloseStream(currentOutputFile);
                }
            }
        }

        return result;
    }

    private void _RotatePdfDocument(Document doc, RotateTask par)
    {
        foreach (DraneZo.Page page in doc.Pages)
        {
            // Assignment replaces each page's rotation rather than adding to it, so all pages end
            // with the same value.
            page.Rotate = par.GetRotation();
        }
    }

    private OutputFileList _GenerateFrame(ResizeTask source)
    {
        OutputFileList result = new OutputFileList();
        for (int i = 0; i < source.GetAllPdfFiles().Count; i++)
        {
            Stream streamPdf = null;
            Stream currentOutputFile = null;

            try
            {
                streamPdf = source.GetSourceStreamToProcess(source.GetAllPdfFiles()[i]);
                var currentDocument = (Document)source.GetSourcePdfDocument(streamPdf, HashAlgorithmKind2.Auto, null);

                _ResizePdfDocument(currentDocument, source);

                currentOutputFile = source.CreateStreamWithContent(i);
                currentDocument.Save(currentOutputFile);

                source.AddReportInformation(result, source, currentOutputFile, i);

            }
            finally
            {
                if (source.CheckIfCloseRequired())
                {
                    source.CloseStream(streamPdf);
                }

                if (source.CheckIfCloseOutputFileRequired())
                {
                    source.CloseStream(currentOutputFile);
                }
            }
        }

        return result;
    }

    private void _ResizePdfDocument(Document doc, ResizeTask par)
    {
        //calc koeff for each page (from current to need page size)
        foreach (Page page in doc.Pages)
        {
            // A fresh target size is built for each page so that the swap below does not carry
            // over to the next page.
            DraneZo.PageSize resultPageSize = new DraneZo.PageSize(par.GetPageSize().Width, par.GetPageSize().Height);
            //rotated pages: change result page mediabox
            if (page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90)
            {
                // On a page turned by 90 or 270 degrees, width and height are swapped, so a 595 by
                // 842 target becomes 842 by 595 and the page shows at the requested size once
                // rotated.
                resultPageSize = new DraneZo.PageSize(resultPageSize.Height, resultPageSize.Width);
            }
            // A 612 by 792 media box resized to 595 by 842 gives x ≈ 0.972 and y ≈ 1.063. The two
            // axes scale separately, so the aspect ratio changes when the shapes differ.
            double xResizeKoeff = resultPageSize.Width / page.MediaBox.Width;
            double yResizeKoeff = resultPageSize.Height / page.MediaBox.Height;
            // The existing content becomes a form bounded by the old media box. It gets a save
            // inserted at position 1 and a restore at the end, and is registered in the page
            // resources. The old content is then removed, so the page draws only through this
            // form.
            XForm formDocPage = XForm.CreateNewForm(page, doc);
            formDocPage.Contents.Insert(1, new GSave());
            formDocPage.Contents.Add(new GRestore());
            formDocPage.BBox = page.MediaBox;
            page.Resources.Forms.Add(formDocPage);
            page.RemoveOldContents();
            Matrix matrixCM = new Matrix(new[] { xResizeKoeff, 0, 0, yResizeKoeff, 0, 0 });
            //form CropBox by old size
            DraneZo.Rectangle cropBoxOldCM = PdfPageEditor.GetCropBox(page);
            DraneZo.Rectangle cropBoxNewFinalCM;
#pragma warning disable CS0612 // Type or member is obsolete
            DraneZo.Rectangle cropBoxOldCMInvert = new DraneZo.Rectangle(cropBoxOldCM.LowerLeftX, cropBoxOldCM.LowerLeftY, cropBoxOldCM.UpperRightX, cropBoxOldCM.UpperRightY, true);
#pragma warning restore CS0612 // Type or member is obsolete
            // The crop box is scaled while the translation is still zero. E and F are then set to
            // its scaled lower-left corner with the sign flipped, which moves the visible region
            // to the origin: a crop box starting at (10, 20) scaled by 2 lands at (20, 40), giving
            // E = -20 and F = -40.
            cropBoxNewFinalCM = matrixCM.Transform(cropBoxOldCMInvert);
            matrixCM.E = -cropBoxNewFinalCM.LowerLeftX;
            matrixCM.F = -cropBoxNewFinalCM.LowerLeftY;
            //set 4 main boxes
            page.MediaBox = new DraneZo.Rectangle(0, 0, resultPageSize.Width, resultPageSize.Height);
            // Each remaining box gets the new origin-based rectangle only when DeleteBox returns
            // true for it.
            if (PdfPageEditor.DeleteBox(page, "CropBox"))
            {
                page.CropBox = new DraneZo.Rectangle(0, 0, resultPageSize.Width, resultPageSize.Height);
            }

            if (PdfPageEditor.DeleteBox(page, "ArtBox"))
            {
                page.ArtBox = new DraneZo.Rectangle(0, 0, resultPageSize.Width, resultPageSize.Height);
            }

            if (PdfPageEditor.DeleteBox(page, "BleedBox"))
            {
                page.BleedBox = new DraneZo.Rectangle(0, 0, resultPageSize.Width, resultPageSize.Height);
            }

            if (PdfPageEditor.DeleteBox(page, "TrimBox"))
            {
                page.TrimBox = new DraneZo.Rectangle(0, 0, resultPageSize.Width, resultPageSize.Height);
            }

            //add content to page body
            List<Operator> operatorsToAdd = new List<Operator>
            {
                //set graphic state
                new GSave(),
                //invoke our matrix
                new ConcatenateMatrix(matrixCM),
                //callback our document content
                new Do(formDocPage.Name),
                //restore state
                new GRestore()
            };
            // The form is drawn once under the full matrix, inside its own save and restore, so
            // the matrix does not affect anything drawn later.
            page.Contents.Add(operatorsToAdd);

            // Annotations are moved and resized with the same matrix so they stay over the scaled
            // content. Those flagged NoZoom keep their position and size.
            foreach (Annotation annot in page.Annotations)
            {
                //change pos and size of annots and pdf formFields
                if ((annot.Flags & DraneZo.Annotations.AnnotationFlags.NoZoom) == 0)
                {
                    annot.ChangeAfterResize(matrixCM);
                }
            }
        }
    }

    private OutputFileList _GenerateFrame(OptimizeResourcesTask source)
    {
        OutputFileList result = new OutputFileList();
        for (int i = 0; i < source.GetAllPdfFiles().Count; i++)
        {
            Stream streamPdf = null;
            Stream currentOutputFile = null;

            try
            {
                streamPdf = source.GetSourceStreamToProcess(source.GetAllPdfFiles()[i]);
                var document = (Document)source.GetSourcePdfDocument(streamPdf, HashAlgorithmKind2.Auto, null);

                // Unlike resize, this handler and the plain optimize handler change nothing per
                // page; one library call acts on the whole document.
                _OptimizePdfResources(document);

                currentOutputFile = source.CreateStreamWithContent(i);
                document.Save(currentOutputFile);

                source.AddReportInformation(result, source, currentOutputFile, i);

            }
            finally
            {

                if (source.CheckIfCloseRequired())
                {
                    source.CloseStream(streamPdf);
                }

                if (source.CheckIfCloseOutputFileRequired())
                {
                    source.CloseStream(currentOutputFile);
                }
            }
        }

        return result;
    }

    private void _OptimizePdfResources(Document doc)
    {
        doc.OptimizeResources();
    }
}
