/*
 * Runs one of four per-document edits over a batch of PDF inputs: optimizing, rotating every page,
 * resizing every page to a target size, or optimizing resources. Process picks the edit from the
 * runtime type of the options object. Each edit then runs the same loop, which opens input i,
 * builds a Document with RemoveInvalidCharacters, applies the edit, saves to output i and records
 * a result. The options object supplies the shared helpers for opening streams, creating
 * documents, recording results and disposing streams, and its CloseInputStreams and
 * CloseOutputStreams flags decide which streams are closed after each input.
 */
using System.Collections.Generic;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Operators;

namespace DraneZo.LowCode
{
    public sealed class Optimizer : IPlugin
    {
        /// <summary>
        /// Dispatches on the runtime type of the options, testing rotate, resize, compress and
        /// optimize in that order and returning the first matching handler's results.
        /// </summary>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is reported as ArgumentException naming "options", not as
            // ArgumentNullException.
            if (options == null)
                throw new System.ArgumentException("Parameter cannot be null.", "options");

            if (options is RotateOptions)
                return ProcessRotateOptions(options as RotateOptions);

            if (options is ResizeOptions)
                return ProcessResizeOptions(options as ResizeOptions);

            if (options is CompressOptions)
                return ProcessCompressOptions(options as CompressOptions);

            if (options is OptimizeOptions)
                return ProcessOptimizeOptions(options as OptimizeOptions);

            // Any options type other than the four handled ones is rejected here, so no input is
            // touched.
            throw new System.InvalidOperationException("Wrong options");
        }

        /// <summary>
        /// Inputs[i] is paired with output i, so Outputs needs at least as many entries as Inputs.
        /// An exception on any input stops the batch, and results recorded for earlier inputs are
        /// lost with the discarded container.
        /// </summary>
        private ResultContainer ProcessOptimizeOptions(OptimizeOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                try
                {
                    inputStream = options.OpenInputStream(options.Inputs[i]);
                    using Document document = options.CreateDocument(inputStream, ProcessingFlags.RemoveInvalidCharacters, null);
                    // The using declaration disposes the document when the try block ends, which
                    // happens before the finally block closes the streams.
                    OptimizeDocument(document);
                    // The output stream is opened only after the edit succeeds. If loading or
                    // editing throws, outputStream is still null and the finally block's
                    // DisposeStream call skips it.
                    outputStream = options.CreateOutputStream(i);
                    document.Save(outputStream);
                    // The result is built from Outputs[i]: a file path for file outputs, or this
                    // same stream object for stream outputs.
                    options.RecordOutputResult(resultContainer, options, outputStream, i);
                }
                finally
                {
                    // Both flags default to true. When they are cleared, the caller keeps
                    // ownership of the streams, including streams opened here from file paths.
                    if (options.CloseInputStreams)
                    {
                        options.DisposeStream(inputStream);
                    }

                    if (options.CloseOutputStreams)
                    {
                        options.DisposeStream(outputStream);
                    }
                }
            }

            return resultContainer;
        }

        private void OptimizeDocument(Document document)
        {
            document.Optimize();
        }

        /// <summary>
        /// Same per-input loop as ProcessOptimizeOptions; only the edit step differs.
        /// </summary>
        private ResultContainer ProcessRotateOptions(RotateOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                try
                {
                    inputStream = options.OpenInputStream(options.Inputs[i]);
                    using Document document = options.CreateDocument(inputStream, ProcessingFlags.RemoveInvalidCharacters, null);
                    RotateDocument(document, options);
                    outputStream = options.CreateOutputStream(i);
                    document.Save(outputStream);
                    options.RecordOutputResult(resultContainer, options, outputStream, i);
                }
                finally
                {
                    if (options.CloseInputStreams)
                    {
                        options.DisposeStream(inputStream);
                    }

                    if (options.CloseOutputStreams)
                    {
                        options.DisposeStream(outputStream);
                    }
                }
            }

            return resultContainer;
        }

        /// <summary>
        /// Assigns the same absolute rotation to every page, replacing each page's existing value
        /// rather than adding to it.
        /// </summary>
        private void RotateDocument(Document document, RotateOptions options)
        {
            foreach (var page in document.Pages)
            {
                page.Rotate = options.Rotation;
            }
        }

        /// <summary>
        /// Same per-input loop as ProcessOptimizeOptions, with ResizeDocument as the edit step.
        /// </summary>
        private ResultContainer ProcessResizeOptions(ResizeOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                try
                {
                    inputStream = options.OpenInputStream(options.Inputs[i]);
                    using Document document = options.CreateDocument(inputStream, ProcessingFlags.RemoveInvalidCharacters, null);
                    ResizeDocument(document, options);
                    outputStream = options.CreateOutputStream(i);
                    document.Save(outputStream);
                    options.RecordOutputResult(resultContainer, options, outputStream, i);
                }
                finally
                {
                    if (options.CloseInputStreams)
                    {
                        options.DisposeStream(inputStream);
                    }

                    if (options.CloseOutputStreams)
                    {
                        options.DisposeStream(outputStream);
                    }
                }
            }

            return resultContainer;
        }

        /// <summary>
        /// Wraps each page's content in a form XObject, redraws that form through a scaling and
        /// translating matrix, and sets every existing page box to the target size.
        /// </summary>
        private void ResizeDocument(Document document, ResizeOptions options)
        {
            foreach (Page page in document.Pages)
            {
                // Rebuilt from options on every page, so the swap applied further down for a
                // rotated page does not affect the next page.
                PageSize pageSize = new PageSize(options.PageSize.Width, options.PageSize.Height);
                // For pages rotated 90 or 270 the target width and height are exchanged. Example:
                // target 595x842 on a 612x792 MediaBox with Rotate 90 gives scaleWidth 842/612 ≈
                // 1.376 and scaleHeight 595/792 ≈ 0.751. With Rotate 0 the scales are 595/612 ≈
                // 0.972 and 842/792 ≈ 1.063.
                bool swapped = page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90;
                double scaleWidth = (swapped ? pageSize.Height : pageSize.Width) / page.MediaBox.Width;
                double scaleHeight = (swapped ? pageSize.Width : pageSize.Height) / page.MediaBox.Height;
                XForm xForm = XForm.CreateNewForm(page, document);
                // The added GSave and GRestore bracket the form's content, so graphics-state
                // changes made inside it do not leak into the operators that follow it.
                xForm.Contents.Insert(1, new GSave());
                xForm.Contents.Add(new GRestore());
                // The form's BBox is taken from the old MediaBox here, before the MediaBox is
                // overwritten further down.
                xForm.BBox = page.MediaBox;
                page.Resources.Forms.Add(xForm);
                page.FixResourceForResize();

                // Pure scaling with no translation yet; E and F are filled in once the scaled box
                // is known.
                Matrix matrix = new Matrix(new[] { scaleWidth, 0, 0, scaleHeight, 0, 0 });
                Rectangle bbox = PdfPageEditor.GetCorrectedBoundingBox(page);
                Rectangle bb = new Rectangle(bbox.LLX, bbox.LLY, bbox.URX, bbox.URY, true);
                Rectangle tbbox = matrix.Transform(bb);
                // Shifts the scaled content so the lower-left corner of its transformed bounding
                // box lands at the origin. Example: corrected box lower-left (10, 20) at scale 0.5
                // transforms to (5, 10), giving E = -5 and F = -10.
                matrix.E = -tbbox.LLX;
                matrix.F = -tbbox.LLY;
                // After this swap the MediaBox gets unrotated dimensions. Example: a 595x842
                // target on a page with Rotate 90 gets an 842x595 MediaBox.
                if (page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90)
                {
                    pageSize = new PageSize(pageSize.Height, pageSize.Width);
                }

                /* Update size of page */
                page.MediaBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
                // Only boxes the page already has are reset; missing optional boxes are not
                // created.
                if (PdfPageEditor.BoxExists(page, "CropBox"))
                {
                    page.CropBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
                }

                if (PdfPageEditor.BoxExists(page, "ArtBox"))
                {
                    page.ArtBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
                }

                if (PdfPageEditor.BoxExists(page, "BleedBox"))
                {
                    page.BleedBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
                }

                if (PdfPageEditor.BoxExists(page, "TrimBox"))
                {
                    page.TrimBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
                }

                /* add scaling to page content */
                List<Operator> operators = new List<Operator>
                    { new GSave(), new ConcatenateMatrix(matrix), new Do(xForm.Name), new GRestore() };
                // Appends the sequence save state, apply the matrix, draw the wrapped form,
                // restore state.
                page.Contents.Add(operators);
                // Annotations flagged NoZoom keep their size. Every other annotation is moved by
                // the same matrix as the content, so it stays over what it marks.
                foreach (Annotation annotation in page.Annotations)
                {
                    if ((annotation.Flags & AnnotationFlags.NoZoom) == 0)
                        annotation.ChangeAfterResize(matrix);
                }
            }
        }

        /// <summary>
        /// Same per-input loop as ProcessOptimizeOptions, with CompressDocument as the edit step.
        /// </summary>
        private ResultContainer ProcessCompressOptions(CompressOptions options)
        {
            ResultContainer resultContainer = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null;
                System.IO.Stream outputStream = null;
                try
                {
                    inputStream = options.OpenInputStream(options.Inputs[i]);
                    using Document document = options.CreateDocument(inputStream, ProcessingFlags.RemoveInvalidCharacters, null);
                    CompressDocument(document);
                    outputStream = options.CreateOutputStream(i);
                    document.Save(outputStream);
                    options.RecordOutputResult(resultContainer, options, outputStream, i);
                }
                finally
                {
                    if (options.CloseInputStreams)
                    {
                        options.DisposeStream(inputStream);
                    }

                    if (options.CloseOutputStreams)
                    {
                        options.DisposeStream(outputStream);
                    }
                }
            }

            return resultContainer;
        }

        /// <summary>
        /// Calls OptimizeResources, where the optimize path calls Optimize.
        /// </summary>
        private void CompressDocument(Document document)
        {
            document.OptimizeResources();
        }
    }
}
