/*
 * Walks a tree of Garmenix nodes as a visitor and turns each node into calls on a PdfDocument that
 * writes to the stream given at construction. Render starts double dispatch, and the start/end
 * pairs for pages, canvases, paths and path figures become matching begin/end calls, so their
 * nesting follows the tree. Glyphs, segments, links, attachments, bookmarks, outline items, lines
 * and watermarks go to mPdfDoc.Page as they are. Raster images may be downsampled to the options'
 * desired resolution before drawing, and EndDocument finishes the PDF.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Aspose.Cells.Rendering;
namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfRenderer : GarmenixDocumentVisitor
	{
		private PdfDocument mPdfDoc;

		/// <summary>
		/// The PdfDocument is created here, before any visit, because every Visit override reaches
		/// through mPdfDoc.
		/// </summary>
		public PdfRenderer(TextHandler textHandler, System.IO.Stream stream, PdfOptions options)
			: base( textHandler)
		{
			mPdfDoc = new PdfDocument(stream, options);
			this.IsPaintLineForSingleUnderLineFontStyle=true;
		}

		public override void Render(GarmenixNode node)
		{
			// The node calls back whichever Visit override matches its own type.
			node.Accept(this);
		}

		public override void EndDocument()
		{
			mPdfDoc.EndDocument();
		}

		public override void VisitPageStart(GarmenixPage page)
		{
			mPdfDoc.StartPage(page.Size, page.IsBlackWhite);
		}

		public override void VisitPageEnd(GarmenixPage page)
		{
			mPdfDoc.EndPage();
		}

		public override void VisitCanvasStart(GarmenixCanvas canvas)
		{
			mPdfDoc.Page.BeginCanvas(canvas);
		}

		public override void VisitCanvasEnd(GarmenixCanvas canvas)
		{
			mPdfDoc.Page.EndCanvas(canvas);
		}

		public override void VisitGlyphs(GarmenixGlyphs glyphs)
		{
			mPdfDoc.Page.DrawGlyphs(glyphs);
		}

		public override void VisitPathStart(GarmenixPath path)
		{
			mPdfDoc.Page.BeginPath(path);
		}

		public override void VisitPathEnd(GarmenixPath path)
		{
			mPdfDoc.Page.EndPath(path);
		}

		public override void VisitPathFigureStart(GarmenixPathFigure pathFigure)
		{
			mPdfDoc.Page.BeginPathFigure(pathFigure);
		}

		public override void VisitPathFigureEnd(GarmenixPathFigure pathFigure)
		{
			mPdfDoc.Page.EndPathFigure(pathFigure);
		}

		public override void VisitPolyLineSegment(GarmenixPolyLineSegment segment)
		{
			mPdfDoc.Page.DrawPolyLineSegment(segment);
		}

		public override void VisitBezierSegment(GarmenixBezierSegment segment)
		{
			mPdfDoc.Page.DrawPolyBezierSegment(segment);
		}

		public override void VisitArcSegment(GarmenixArcSegment segment)
		{
			mPdfDoc.Page.DrawArcSegment(segment);
		}

		public override void VisitHyperLink(GarmenixHyperlink hyperLink)
		{
			mPdfDoc.Page.AddHyperlink(hyperLink);
		}

		public override void VisitFileAttachment(GarmenixFileAttachment fileAttachment)
		{
			mPdfDoc.Page.AddFileAttachment(fileAttachment);
		}

		public override void VisitImage(GarmenixImage image)
		{
			// The hyperlink is added before the switch, so it is registered even for Pict and
			// unlisted types that draw nothing.
			if (image.Hyperlink != null) VisitHyperLink(image.Hyperlink);
			switch(image.ImageType)
			{
				case Aspose.Cells.Drawing.ImageType.Jpeg:
				case Aspose.Cells.Drawing.ImageType.Png:
				case Aspose.Cells.Drawing.ImageType.Bmp:
				case Aspose.Cells.Drawing.ImageType.Gif:
				case Aspose.Cells.Drawing.ImageType.Tiff:
				case Aspose.Cells.Drawing.ImageType.Unknown:
				{
					// A DesiredImagePPI of zero or less skips resampling, and the original bytes
					// are drawn.
					int ppi = mPdfDoc.Options.DesiredImagePPI;
					if (ppi > 0)
					{
						try
						{
							using(Bitmap bitmap = new Bitmap(new MemoryStream(image.ImageBytes)))
							{
								// Image size is in points; converting it to inches lets pixels
								// divided by inches give the current resolution.
								double width = ConvertUtilCore.PointToInch(image.Size.Width);
								double height = ConvertUtilCore.PointToInch(image.Size.Height);
								
								// Example: a 600-pixel-wide bitmap drawn 144 points (2 inches)
								// wide gives 300 ppi. Once decoding succeeds, the shared
								// Options.ImageCompression is set to Jpeg for the rest of the
								// document, whether or not this image is resized.
								double curppix = bitmap.Width / width;
								double curppiy = bitmap.Height / height;
								
								//Set Image Compression to Jpeg first
								mPdfDoc.Options.ImageCompression = PdfImageCompressionCore.Jpeg;

								//Only resize when the current resolution exceeds the desired ppi
								if (curppix > ppi && curppiy > ppi)
								{
									// Both axes must exceed the target; with ppi 150 the 2-inch
									// example becomes 300 pixels wide. The int cast truncates, so
									// a fractional target loses its remainder.
									int newwidth = (int)(width * ppi);
									int newheight = (int)(height * ppi);
									using (Bitmap newbitmap = new Bitmap(bitmap, newwidth, newheight))
									{
										using(MemoryStream stream = new MemoryStream())
										{
											// Re-encodes in the source bitmap's format and
											// replaces image.ImageBytes, so the draw call below
											// uses the smaller bytes. Any exception in decoding or
											// resizing is swallowed and the bytes stay as they
											// were.
											newbitmap.Save(stream,bitmap.RawFormat);
											image.ImageBytes = stream.ToArray();
										}
									}
								}
							}
						}
						catch{}
					}
					mPdfDoc.Page.DrawImage(image, this.TextHandler, IsEmfPlusPrefer);
					break;
				}
				// Metafiles skip resampling and go straight to the page.
				case Aspose.Cells.Drawing.ImageType.Emf:
				case Aspose.Cells.Drawing.ImageType.Wmf:
				{
					mPdfDoc.Page.DrawImage(image, this.TextHandler, IsEmfPlusPrefer);
					break;
				}
				case Aspose.Cells.Drawing.ImageType.Pict:
				default: 
				{
					// Pict and any unlisted type draw nothing; the assertion only fires in debug
					// builds.
					Debug.Assert(false);
					break;
				}
			}
		}

		public override void VisitBookmark(GarmenixBookmark bookmark)
		{
			mPdfDoc.Page.AddBookmark(bookmark);
		}

		public override void VisitOutlineItem(GarmenixOutlineItem outlineItem)
		{
			mPdfDoc.Page.AddOutlineItem(outlineItem);
		}

		public override void VisitLine(GarmenixLine line)
		{
            mPdfDoc.Page.AddLine(line);
		}

		public override void VisitWatermark(GarmenixWatermark watermark)
		{
			mPdfDoc.Page.AddWatermark(watermark, this.TextHandler);
		}

		public PdfDocument PdfDocument
		{
			get
			{
				return mPdfDoc;
			}
		}
	}
}
