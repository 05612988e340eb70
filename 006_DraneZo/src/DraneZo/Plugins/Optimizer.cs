/*
 * Applies one of four in-place edits to each input PDF: page rotation, page resizing, resource
 * compression or general optimisation. Process picks the edit from the runtime type of the
 * options, checked in the order rotate, resize, compress, optimise. Each Do method loops over
 * Inputs. For input i it loads the document in Editing mode, applies its edit, saves to output i
 * and records the result, then closes streams as the options' close flags allow. Resize redraws
 * each page as a scaled form XObject and then adjusts the page boxes and annotations.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public sealed class Optimizer : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(
                    string.Format(ExceptionMessages.ArgumentIsNotAvailableMessage, typeof(IPluginOptions)),
                    $"{nameof(options)}");

            // The first matching type check wins; an options object that matches none of them ends
            // in InvalidOperationException.
            if (options is RotateOptions)
                return DoRotate(options as RotateOptions);

            if (options is ResizeOptions)
                return DoResize(options as ResizeOptions);

            if (options is CompressOptions)
                return DoCompress(options as CompressOptions);

            if (options is OptimizeOptions)
                return DoOptimize(options as OptimizeOptions);

            throw new InvalidOperationException(ExceptionMessages.BadOptionsTypeMessage);
        }

        private ResultContainer DoOptimize(OptimizeOptions options)
        {
            var res = new ResultContainer();

            // Output i pairs with input i, so Outputs needs at least Inputs.Count entries;
            // otherwise GetOutputStream fails on the List indexer when it reaches a missing index.
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null, output = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    using (var document = options.GetDocument(inputStream, DocumentOpenMode.Editing))
                    {
                        Optimize(document);
                        // The output stream is opened only after the edit succeeds. A failure
                        // while loading or editing therefore leaves output null, CloseStream skips
                        // it, and no output file is created.
                        output = options.GetOutputStream(i);
                        document.Save(output);
                        options.SetOutput(res, options, output, i);
                    }
                }
                finally
                {
                    // With the default close flags, both file streams and caller-supplied streams
                    // are disposed here, after the result has been recorded.
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }

            return res;
        }

        private void Optimize(Document document) => document.Optimize();

        private ResultContainer DoRotate(RotateOptions options)
        {
            var res = new ResultContainer();
            
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null, output = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    using (var document = options.GetDocument(inputStream, DocumentOpenMode.Editing))
                    {
                        Rotate(document, options);
                        output = options.GetOutputStream(i);
                        document.Save(output);
                        options.SetOutput(res, options, output, i);
                    }
                }
                finally
                {
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }

            return res;
        }

        private void Rotate(Document document, RotateOptions options)
        {
            // Every page receives the same Rotation value, which replaces its previous one rather
            // than adding to it.
            foreach (var page in document.Pages)
                page.Rotate = options.Rotation;
        }

        private ResultContainer DoResize(ResizeOptions options)
        {
            var res = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null, output = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    using (var document = options.GetDocument(inputStream, DocumentOpenMode.Editing))
                    {
                        Resize(document, options);
                        output = options.GetOutputStream(i);
                        document.Save(output);
                        options.SetOutput(res, options, output, i);
                    }
                }
                finally
                {
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }
            return res;
        }

        private void Resize(Document document, ResizeOptions options)
        {
            // pageNewSize is rebuilt for each page because the rotation branch below swaps it in
            // place, and that swap must not carry over to the next page.
            foreach (var page in document.Pages) {
                PageSize pageNewSize = new PageSize(options.PageSize.Width, options.PageSize.Height);
                // For pages rotated by 90 or 270 degrees, the target width and height are
                // exchanged when the scale factors are computed. Example: with MediaBox 612x792
                // and target 595x842, an unrotated page gives X 595/612 ≈ 0.972 and Y 842/792 ≈
                // 1.063, while an on90 page gives X 842/612 ≈ 1.376 and Y 595/792 ≈ 0.751.
                bool swapped = page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90;
                double factoryX = (swapped ? pageNewSize.Height : pageNewSize.Width) / page.MediaBox.Width;
                double factoryY = (swapped ? pageNewSize.Width : pageNewSize.Height) / page.MediaBox.Height;
                // The XForm built from the page is later drawn back by the Do operator added
                // below, under the scaling matrix.
                XForm xf = XForm.CreateNewForm(page, document);
                // insert GSave operator at pos. index 1
                xf.Contents.Insert(1, new DraneZo.Operators.GSave());
                // add GRestore operator at the end
                xf.Contents.Add(new DraneZo.Operators.GRestore());

                // Copy Bbox
                xf.BBox = page.MediaBox;
                // Add Xform to Form resources
                // Adding Form in Forms resources, while will be added to /Do operator
                page.Resources.Forms.Add(xf);


                // Clear all page contents to avoid faling validation with notdef gliphs when required fonts are missed
                page.ClearContents();

                // Define Matrix
                Matrix matrix = new Matrix(new double[] { factoryX, 0.0, 0.0, factoryY, 0, 0 });

                // The translation cancels the offset at which the scaled page rectangle would
                // start, so the drawn content begins at the origin of the new MediaBox. Example: a
                // rectangle starting at (10, 20), scaled by 0.972 and 1.063, starts at about
                // (9.72, 21.26), so E becomes -9.72 and F becomes -21.26.
                Rectangle bounds = Facades.PdfPageEditor.GetPageRect(page);
                Rectangle dest = new Rectangle(bounds.LLX, bounds.LLY, bounds.URX, bounds.URY);
                var offset = matrix.Transform(dest);
                matrix.E = -offset.LLX;
                matrix.F = -offset.LLY;
                
                // Dealing with Rotate
                if (page.Rotate == Rotation.on270 || page.Rotate == Rotation.on90)
                {
                    // The swap happens after the factors were taken, so the unrotated box gets the
                    // exchanged dimensions and the rotated page shows the requested width and
                    // height. For example, an on90 page targeting 595x842 gets an 842x595
                    // MediaBox.
                    pageNewSize = new PageSize(pageNewSize.Height, pageNewSize.Width);
                }

                // Update MediaBox to pageNewSize value
                page.MediaBox = new Rectangle(0, 0, pageNewSize.Width, pageNewSize.Height);
                // Update Other Boxes, if they are available
                if (Facades.PdfPageEditor.HasPageBox(page, "CropBox"))
                    page.CropBox = new Rectangle(0, 0, pageNewSize.Width, pageNewSize.Height);
                // Each optional box is reset to the same origin-based rectangle only if the page
                // already defines it, so no new boxes are introduced.
                if (Facades.PdfPageEditor.HasPageBox(page, "ArtBox"))
                    page.ArtBox = new Rectangle(0, 0, pageNewSize.Width, pageNewSize.Height);
                if (Facades.PdfPageEditor.HasPageBox(page, "BleedBox"))
                    page.BleedBox = new Rectangle(0, 0, pageNewSize.Width, pageNewSize.Height);
                if (Facades.PdfPageEditor.HasPageBox(page, "TrimBox"))
                    page.TrimBox = new Rectangle(0, 0, pageNewSize.Width, pageNewSize.Height);

                // Process matrix to convert FormXobject
                var contentOperator = new List<Operator>() { new DraneZo.Operators.GSave(), new DraneZo.Operators.ConcatenateMatrix(matrix), new DraneZo.Operators.Do(xf.Name),  new DraneZo.Operators.GRestore() };

                // These operators are added after ClearContents, so the page draws only the saved
                // form. The form is wrapped in its own GSave and GRestore so that the matrix stays
                // confined to it.
                page.Contents.Add(contentOperator);

                // Annotations are transformed with the same matrix, including its translation,
                // unless their flags contain NoZoom.
                foreach (DraneZo.Annotations.Annotation annotation in page.Annotations)
                {
                    // Check if Annotation has NoZoom flag then don't need to process changing annotation
                    if ((annotation.Flags & DraneZo.Annotations.AnnotationFlags.NoZoom) != DraneZo.Annotations.AnnotationFlags.NoZoom)
                        annotation.ChangeAfterResize(matrix);
                }
            }
        }

        private ResultContainer DoCompress(CompressOptions options)
        {
            var res = new ResultContainer();
            for (int i = 0; i < options.Inputs.Count; i++)
            {
                System.IO.Stream inputStream = null, output = null;
                try
                {
                    inputStream = options.GetInputStream(options.Inputs[i]);
                    using (var document = options.GetDocument(inputStream, DocumentOpenMode.Editing))
                    {
                        // Compression calls OptimizeResources on the document, whereas DoOptimize
                        // calls Optimize; the loop and stream handling are otherwise the same as
                        // in the other Do methods.
                        Compress(document);
                        output = options.GetOutputStream(i);
                        document.Save(output);
                        options.SetOutput(res, options, output, i);
                    }
                }
                finally
                {
                    if (options.CloseInputStreams)
                        options.CloseStream(inputStream);
                    if (options.CloseOutputStreams)
                        options.CloseStream(output);
                }
            }

            return res;
        }

        private void Compress(Document document) => document.OptimizeResources();
    }
}
