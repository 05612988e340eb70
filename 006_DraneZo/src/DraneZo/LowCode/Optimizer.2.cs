/*
 * Applies one of four edits (page rotation, page resizing, resource compression or whole-document
 * optimization) to each input PDF and saves the result to the matching output. Process picks the
 * pipeline from the runtime type of the options. Each Process* method then runs the same loop:
 * open input i, edit the document, create output i, save, and record a result. The options object
 * supplies the streams, documents and results. Its CloseInputStreams and CloseOutputStreams flags
 * decide whether the finally block disposes both streams, even when a step throws.
 */
using System;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Optimizes content of document.
	/// </summary>
	public sealed class Optimizer : IPlugin
	{
		/// <summary>
		/// Uses <see cref="OrganizerBaseOptions.CloseInputStreams" /> and <see cref="OrganizerBaseOptions.CloseOutputStreams" /> properties to dispose the streams.
		/// </summary>
		/// <param name="options"> The transform options. </param>
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
				throw new ArgumentException("The options parameter cannot be null.", "options");

			// Type checks run in this order, and options of any other type fall through to the
			// exception below.
			if (options is RotateOptions)
				return ProcessRotation(options as RotateOptions);

			if (options is ResizeOptions)
				return ProcessResize(options as ResizeOptions);

			if (options is CompressOptions)
				return ProcessCompress(options as CompressOptions);

			if (options is OptimizeOptions)
				return ProcessOptimize(options as OptimizeOptions);

			throw new InvalidOperationException("Only values of type 'RotateOption', 'ResizeOption' and 'CompressOption' are supported.");
		}

		private ResultContainer ProcessOptimize(OptimizeOptions options)
		{
			var res = new ResultContainer();

			// Inputs and Outputs are paired by index, so Outputs needs at least as many entries as
			// Inputs or CreateOutputStream fails on the list index.
			for (int i = 0; i < options.Inputs.Count; i++)
			{
				// Declared outside the try so the finally block can dispose whatever was opened; a
				// stream that is still null there is skipped by DisposeStream.
				System.IO.Stream inputStream = null;
				System.IO.Stream outputStream = null;
				try
				{
					inputStream = options.GetInputStream(options.Inputs[i]);
					// The document is disposed when the try block ends, before the finally block
					// disposes the streams it read from.
					using var doc = options.OpenDocument(inputStream, DocumentFlags.Fast);
					OptimizeDocument(doc);

					// The output is created only after the edit succeeds, so a failing edit leaves
					// no new output for this index.
					outputStream = options.CreateOutputStream(i);

					doc.Save(outputStream);

					options.AddResult(res, options, outputStream, i);
				}
				finally
				{
					// When the flag is set, streams supplied through a StreamDataSource are
					// disposed as well, not only files opened here.
					if (options.CloseInputStreams) options.DisposeStream(inputStream);
					if (options.CloseOutputStreams) options.DisposeStream(outputStream);
				}
			}

			return res;
		}
		private void OptimizeDocument(Document pdfDocument)
		{
			var doc = pdfDocument;
			doc.Optimize();
		}

		/// <summary>
		/// Uses <see cref="OrganizerBaseOptions.CloseInputStreams"/> and <see cref="OrganizerBaseOptions.CloseOutputStreams"/> properties to dispose the streams.
		/// </summary>
		/// <param name="options"> The transform options. </param>
		private ResultContainer ProcessRotation(RotateOptions options)
		{
			var res = new ResultContainer();

			for (int i = 0; i < options.Inputs.Count; i++)
			{
				System.IO.Stream inputStream = null;
				System.IO.Stream outputStream = null;
				try
				{
					inputStream = options.GetInputStream(options.Inputs[i]);
					using var doc = options.OpenDocument(inputStream, DocumentFlags.Fast);
					RotateDocument(doc, options);
					outputStream = options.CreateOutputStream(i);

					doc.Save(outputStream);

					options.AddResult(res, options, outputStream, i);
				}
				finally
				{
					if (options.CloseInputStreams) options.DisposeStream(inputStream);
					if (options.CloseOutputStreams) options.DisposeStream(outputStream);
				}
			}

			return res;
		}

		private void RotateDocument(Document pdfDocument, RotateOptions options)
		{
			foreach (var page in pdfDocument.Pages)
			{
				// Assigns the same absolute rotation to every page, replacing any existing value
				// instead of adding to it.
				page.Rotate = options.Rotation;
			}
		}

		/// <summary>
		/// Uses <see cref="OrganizerBaseOptions.CloseInputStreams"/> and <see cref="OrganizerBaseOptions.CloseOutputStreams"/> properties to dispose the streams.
		/// </summary>
		/// <param name="options"> The transform options. </param>
		private ResultContainer ProcessResize(ResizeOptions options)
		{
			var res = new ResultContainer();

			for (int i = 0; i < options.Inputs.Count; i++)
			{
				System.IO.Stream inputStream = null;
				System.IO.Stream outputStream = null;
				try
				{
					inputStream = options.GetInputStream(options.Inputs[i]);
					using var doc = options.OpenDocument(inputStream, DocumentFlags.Fast);
					ResizeDocument(doc, options);

					outputStream = options.CreateOutputStream(i);

					doc.Save(outputStream);

					options.AddResult(res, options, outputStream, i);
				}
				finally
				{
					if (options.CloseInputStreams) options.DisposeStream(inputStream);
					if (options.CloseOutputStreams) options.DisposeStream(outputStream);
				}
			}

			return res;
		}

		private void ResizeDocument(Document pdfDocument, ResizeOptions options)
		{
			foreach (var page in pdfDocument.Pages)
			{
				var pageSize = new PageSize(options.PageSize.Width, options.PageSize.Height);

				// Under a 90 or 270 degree rotation the visible width is the box's height, so the
				// target sides are swapped when computing scales. Example: target 595 x 842 and
				// MediaBox 612 x 792 rotated 90 give scaleX = 842 / 612 ≈ 1.376 and scaleY = 595 /
				// 792 ≈ 0.751; unrotated they are 595 / 612 ≈ 0.972 and 842 / 792 ≈ 1.063.
				var swapped = page.Rotate == DraneZo.Rotation.on270 || page.Rotate == DraneZo.Rotation.on90;
				var scaleX = (swapped ? pageSize.Height : pageSize.Width) / page.MediaBox.Width;
				var scaleY = (swapped ? pageSize.Width : pageSize.Height) / page.MediaBox.Height;

				// A form XObject built from the page is bracketed by GSave and GRestore, keeps the
				// old MediaBox as its bounding box, and is registered in the page resources so it
				// can be redrawn under a scaling matrix.
				var form = XForm.CreateNewForm(page, pdfDocument);
				form.Contents.Insert(1, new DraneZo.Operators.GSave());
				form.Contents.Add(new DraneZo.Operators.GRestore());
				form.BBox = page.MediaBox;
				page.Resources.Forms.Add(form);
				page.DropContentsCache();

				// Starts as a scale-only matrix; its translation is set below, once the scaled box
				// is known.
				var matrix = new Matrix(new double[] { scaleX, 0, 0, scaleY, 0, 0 });

				var resizedMediaBox = PdfPageEditor.GetRotatedBox(page);

				var newMediaBox = new Rectangle(resizedMediaBox.LowerLeftX, resizedMediaBox.LowerLeftY, resizedMediaBox.UpperRightX, resizedMediaBox.UpperRightY, true);

				var pageMediabox = matrix.Transform(newMediaBox);
				// Shifts the scaled box so its lower-left corner lands on the origin. For example,
				// a box starting at (10, 20) scaled by 0.5 starts at (5, 10), giving E = -5 and F
				// = -10.
				matrix.E = -pageMediabox.LowerLeftX;
				matrix.F = -pageMediabox.LowerLeftY;

				// The new boxes are in unrotated page space, so width and height are swapped back
				// for 90 and 270 degree pages to show the requested size once Rotate is applied.
				if (page.Rotate == DraneZo.Rotation.on270 || page.Rotate == DraneZo.Rotation.on90)
				{
					pageSize = new PageSize(pageSize.Height, pageSize.Width);
				}

				page.MediaBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);

				// Other boxes are reset only if the page already defines them, and each gets the
				// same new full-page rectangle.
				if (PdfPageEditor.HasPageResource(page, "CropBox"))
				{
					page.CropBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
				}

				if (PdfPageEditor.HasPageResource(page, "ArtBox"))
				{
					page.ArtBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
				}

				if (PdfPageEditor.HasPageResource(page, "BleedBox"))
				{
					page.BleedBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
				}

				if (PdfPageEditor.HasPageResource(page, "TrimBox"))
				{
					page.TrimBox = new Rectangle(0, 0, pageSize.Width, pageSize.Height, true);
				}

				// Draws the form under the computed matrix inside its own save/restore pair, so
				// the transform does not affect content added later.
				var ops = new System.Collections.Generic.List<Operator>
				{
					new DraneZo.Operators.GSave(),
					new DraneZo.Operators.ConcatenateMatrix(matrix),
					new DraneZo.Operators.Do(form.Name),
					new DraneZo.Operators.GRestore()
				};
				page.Contents.Add(ops);

				//move all annotations
				foreach (var annotation in page.Annotations)
				{
					// Annotations flagged NoZoom keep their size and position; all others get the
					// same matrix as the page content.
					if ((annotation.Flags & DraneZo.Annotations.AnnotationFlags.NoZoom) == 0)
					{
						annotation.ChangeAfterResize(matrix);
					}
				}
			}
		}
		/// <summary>
		/// Uses <see cref="OrganizerBaseOptions.CloseInputStreams"/> and <see cref="OrganizerBaseOptions.CloseOutputStreams"/> properties to dispose the streams.
		/// </summary>
		/// <param name="options"> The transform options. </param>
		private ResultContainer ProcessCompress(CompressOptions options)
		{
			var res = new ResultContainer();

			for (int i = 0; i < options.Inputs.Count; i++)
			{
				System.IO.Stream inputStream = null;
				System.IO.Stream outputStream = null;
				try
				{
					inputStream = options.GetInputStream(options.Inputs[i]);
					using var doc = options.OpenDocument(inputStream, DocumentFlags.Fast);
					CompressDocument(doc);

					outputStream = options.CreateOutputStream(i);

					doc.Save(outputStream);

					options.AddResult(res, options, outputStream, i);
				}
				finally
				{
					if (options.CloseInputStreams) options.DisposeStream(inputStream);
					if (options.CloseOutputStreams) options.DisposeStream(outputStream);
				}
			}

			return res;
		}

		private void CompressDocument(Document pdfDocument)
		{
			var doc = pdfDocument;
			// Compression here means Document.OptimizeResources, unlike ProcessOptimize, which
			// calls Document.Optimize.
			doc.OptimizeResources();
		}
	}
}
