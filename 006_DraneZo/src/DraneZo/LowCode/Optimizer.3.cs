/*
 * Applies one of four whole-document edits (page rotation, page resizing, resource compression or
 * general optimization) to each input PDF and writes each result to the output at the same index.
 * Process picks the edit from the runtime type of the options. Each Process* method then runs the
 * same loop: get input i through the options object, open it as a Document, apply the edit, save
 * to output stream i and record a result entry. The options object does all stream handling, and
 * its CloseInputStreams and CloseOutputStreams flags decide whether streams are disposed after
 * each input.
 */
using DraneZo.Facades;
using DraneZo.Operators;
using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Page operations like rotate, resize, optimize and compress pdf
    /// </summary>
    public sealed class Optimizer : IPlugin
    {
        /// <summary>
        /// Process operation
        /// </summary>
        /// <param name="options">The processing options</param>
        /// <returns>Operation result container</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException("options", "options");

            // Type tests run in this order and the first match wins, so an options object that is
            // an instance of more than one of these types is handled by the earliest listed
            // branch. Any other type throws InvalidOperationException.
            if(options is RotateOptions)
                return ProcessRotate(options as RotateOptions);
            else if (options is ResizeOptions)
                return ProcessResize(options as ResizeOptions);
            else if (options is CompressOptions)
                return ProcessCompress(options as CompressOptions);
            else if (options is OptimizeOptions)
                return ProcessOptimize(options as OptimizeOptions);
            else
                throw new InvalidOperationException("Wrong options type");
        }

        /// <summary>
        /// Input i is written to Outputs[i], so Outputs needs at least as many entries as Inputs;
        /// otherwise indexing the output list throws after that document was already edited. Any
        /// exception ends the loop and propagates, so results collected so far are not returned,
        /// and outputs saved for earlier inputs are not undone.
        /// </summary>
        private ResultContainer ProcessOptimize(OptimizeOptions options)
        {
            var result = new ResultContainer();

            // process each input
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                // Declared outside the try so the finally block can reach them. Either may still
                // be null there if an earlier step threw, which CloseStream tolerates.
                Stream input = null, output = null;
                try
                {
                    input = options.GetInputStream(options.Inputs[i]);

                    // The using declaration disposes the document at the end of the try block, so
                    // it is released before the finally block closes the streams it was read from
                    // and saved to.
                    using var document = options.OpenDocument(input, ProcessingFlags.Organizer, null);

                    OptimizePdf(document);

                    // The output stream is opened only after the edit succeeds, so a failing edit
                    // does not create or truncate an output file.
                    output = options.GetOutputStream(i);
                    document.Save(output);
                    // Records a FileResult or StreamResult according to the type of Outputs[i], so
                    // result entries follow input order.
                    options.AddResult(result, options, output, i);
                }
                finally
                {
                    // Runs on success and on failure. With CloseInputStreams true, a
                    // caller-supplied input stream is disposed too, not only files opened here.
                    if (options.CloseInputStreams)
                        options.CloseStream(input);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }
            return result;
        }

        private void OptimizePdf(Document document)
        {
            // Uses Document.Optimize, whereas CompressPdf uses the separate OptimizeResources
            // call.
            document.Optimize();
        }

        /// <summary>
        /// Same per-input loop as ProcessOptimize, with RotatePdf as the edit step.
        /// </summary>
        private ResultContainer ProcessRotate(RotateOptions options)
        {
            var result = new ResultContainer();

            // process each input
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream input = null, output = null;
                try
                {
                    input = options.GetInputStream(options.Inputs[i]);

                    using var document = options.OpenDocument(input, ProcessingFlags.Organizer, null);

                    RotatePdf(document, options);

                    output = options.GetOutputStream(i);
                    document.Save(output);
                    options.AddResult(result, options, output, i);
                }
                finally
                {
                    if (options.CloseInputStreams)
                        options.CloseStream(input);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }

            return result;
        }

        private void RotatePdf(Document document, RotateOptions options)
        {
            foreach (Page page in document.Pages)
            {
                // Assigns the same absolute rotation to every page, replacing any rotation a page
                // already had rather than adding to it.
                page.Rotate = options.Rotation;
            }
        }

        /// <summary>
        /// Same per-input loop as ProcessOptimize; only the edit step differs.
        /// </summary>
        private ResultContainer ProcessResize(ResizeOptions options)
        {
            var result = new ResultContainer();

            // process each input
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream input = null, output = null;
                try
                {
                    input = options.GetInputStream(options.Inputs[i]);

                    using var document = options.OpenDocument(input, ProcessingFlags.Organizer, null);

                    ResizePdf(document, options);

                    output = options.GetOutputStream(i);
                    document.Save(output);
                    options.AddResult(result, options, output, i);
                }
                finally
                {
                    if (options.CloseInputStreams)
                        options.CloseStream(input);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }

            return result;
        }

        /// <summary>
        /// Rescales every page so its visible content fills options.PageSize. The old content is
        /// wrapped in a form XObject, the page boxes are replaced by the target size, and the form
        /// is drawn back through a scale-and-shift matrix. Pages rotated by 90 or 270 degrees are
        /// handled by swapping the target width and height.
        /// </summary>
        private void ResizePdf(Document document, ResizeOptions options)
        {
            foreach (Page page in document.Pages)
            {
                PageSize newSize = new PageSize(options.PageSize.Width, options.PageSize.Height);
                bool swapped = page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90;
                // For a 612 x 792 MediaBox and a 595 x 842 target, an unrotated page gets scaleX =
                // 595/612 ≈ 0.972 and scaleY = 842/792 ≈ 1.063. With rotation on90 the target
                // sides are swapped first, giving scaleX = 842/612 ≈ 1.376 and scaleY = 595/792 ≈
                // 0.751, because the MediaBox is measured before rotation.
                double scaleX = (swapped ? newSize.Height : newSize.Width) / page.MediaBox.Width;
                double scaleY = (swapped ? newSize.Width : newSize.Height) / page.MediaBox.Height;

                XForm xForm = DraneZo.XForm.CreateNewForm(page, document);
                // Brackets the form's content with a GSave inserted after its first operator and a
                // GRestore at its end, so graphics-state changes inside the form do not carry over
                // to what is drawn after it.
                xForm.Contents.Insert(1, new GSave());
                xForm.Contents.Add(new GRestore());
                // The form's bounding box is the old MediaBox, read before the page boxes are
                // replaced below.
                xForm.BBox = page.MediaBox;
                page.Resources.Forms.Add(xForm);

                page.ContentsResized();

                // Pure scaling at first; the translation is filled in once the scaled crop box is
                // known.
                Matrix m = new Matrix(new double[] { scaleX, 0.0, 0.0, scaleY, 0.0, 0.0 });
                Rectangle cropBox = PdfPageEditor.GetTransformedCropBox(page);
                Rectangle transformedCropBox = m.Transform(
                    new Rectangle(
                        cropBox.LLX, 
                        cropBox.LLY, 
                        cropBox.URX, 
                        cropBox.URY,
                        true)
                    );

                // Moves the scaled crop box's lower-left corner to the origin, so the formerly
                // visible area starts at (0,0) of the new MediaBox. For example, a crop box
                // starting at (36, 36) scaled by 0.972 and 1.063 is shifted by about (-35.0,
                // -38.3).
                m.E = -transformedCropBox.LLX;
                m.F = -transformedCropBox.LLY;

                // rotate new pagesize
                if (page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90)
                    newSize = new PageSize(newSize.Height, newSize.Width);

                // The target is swapped for rotated pages only at this point, so the new MediaBox
                // is stated in unrotated page space, matching the swapped scale factors above.
                page.MediaBox = new Rectangle(0.0, 0.0, newSize.Width, newSize.Height, true);

                // Optional boxes are reset only when the page already defines them; the MediaBox
                // is always replaced.
                if (PdfPageEditor.HasBoxVars(page, "CropBox"))
                    page.CropBox = new Rectangle(0.0, 0.0, newSize.Width, newSize.Height, true);
                if (PdfPageEditor.HasBoxVars(page, "ArtBox"))
                    page.ArtBox = new Rectangle(0.0, 0.0, newSize.Width, newSize.Height, true);
                if (PdfPageEditor.HasBoxVars(page, "BleedBox"))
                    page.BleedBox = new Rectangle(0.0, 0.0, newSize.Width, newSize.Height, true);
                if (PdfPageEditor.HasBoxVars(page, "TrimBox"))
                    page.TrimBox = new Rectangle(0.0, 0.0, newSize.Width, newSize.Height, true);

                OperatorCollection pageContents = page.Contents;
                // Appends a drawing of the saved form through matrix m, wrapped in its own
                // GSave/GRestore pair so the matrix applies only to this drawing.
                pageContents.Add(new Operator[] { new GSave(), new ConcatenateMatrix(m), new Do(xForm.Name), new GRestore() });
                foreach (DraneZo.Annotations.Annotation annot in page.Annotations)
                {
                    // Annotations flagged NoZoom keep their position and size; all others are
                    // moved and scaled with the same matrix as the content.
                    if ((annot.Flags & DraneZo.Annotations.AnnotationFlags.NoZoom) == DraneZo.Annotations.AnnotationFlags.NoZoom)
                        continue;
                    annot.ChangeAfterResize(m);
                }
            }
        }

        /// <summary>
        /// Same per-input loop as ProcessOptimize, with CompressPdf as the edit step.
        /// </summary>
        private ResultContainer ProcessCompress(CompressOptions options)
        {
            var result = new ResultContainer();

            // process each input
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                Stream input = null, output = null;
                try
                {
                    input = options.GetInputStream(options.Inputs[i]);

                    using var document = options.OpenDocument(input, ProcessingFlags.Organizer, null);

                    CompressPdf(document);

                    output = options.GetOutputStream(i);
                    document.Save(output);
                    options.AddResult(result, options, output, i);
                }
                finally
                {
                    if (options.CloseInputStreams)
                        options.CloseStream(input);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }

            return result;
        }

        /// <summary>
        /// Uses OptimizeResources, unlike OptimizePdf, which calls Optimize.
        /// </summary>
        private void CompressPdf(Document document)
        {
            // compress
            document.OptimizeResources();
        }

    }
}
