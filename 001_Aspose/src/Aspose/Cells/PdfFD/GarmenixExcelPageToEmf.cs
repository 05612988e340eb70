/*
 * Renders a GarmenixExcelPage or a GarmenixNode onto an EMF surface sized for the requested
 * resolution, then writes it to a stream rewound to the start. Both paths size the surface in
 * pixels, create renderer graphics and apply the smoothing and text hints. They then fill the
 * background and scale by resolution over the static gDpi, so content laid out at that DPI lands
 * at the target resolution. The page path draws through the caller's visitor, while the node path
 * builds its own GdiRenderer with a CellsTextHandler.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Cells.Rendering;
using Aspose.Cells.Converter;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.Emf;

namespace Aspose.Cells.PdfFD
{
	/// <summary>
	///将Aps信息写入流中
	/// </summary>
	internal class GarmenixExcelPageToEmf
	{
		//保存为的指定形状文件，此文件由新的渲染引擎所生成
		internal static void SaveGarmenixToEmfStream(GarmenixExcelPage page, Stream emfStream, VisitorWrapper visitor, ImageOrPrintOptions imageOrPrintOptions)
		{

			// Page size times resolution, rounded up: a base width of 8.5 at 96 gives 816 pixels,
			// and 8.27 gives 793.92, which rounds up to 794.
			int pageWidth = (int)(Math.Ceiling(page.pageWidthBase * imageOrPrintOptions.HorizontalResolution));
			int pageHeight = (int)(Math.Ceiling(page.pageHeightBase * imageOrPrintOptions.VerticalResolution));
			Rectangle renderBounds = new Rectangle(0, 0, pageWidth, pageHeight);

			EmfImage emfSurface = GarmenixGraphics.InitEmfImage(pageWidth, pageHeight, imageOrPrintOptions.HorizontalResolution, imageOrPrintOptions.VerticalResolution);
			IRendererGraphics g;

			g = RendererEmfGraphics.FromImage(emfSurface, renderBounds);
			g.SmoothingMode = imageOrPrintOptions.SmoothingMode;
			g.TextRenderingHint = imageOrPrintOptions.TextRenderingHint;
			if (!imageOrPrintOptions.Transparent)
			{
				// The fill runs before ScaleTransform, so the white background covers the whole
				// surface in unscaled pixels; when Transparent is set, the surface is left
				// unfilled.
				using (SolidBrush brush = new SolidBrush(Color.White))
				{
					g.FillRectangle(brush, renderBounds);
				}
			}

            g.ScaleTransform(imageOrPrintOptions.HorizontalResolution / gDpi, imageOrPrintOptions.VerticalResolution / gDpi);

			visitor.Render(page, g);
			visitor.EndDocument();

            emfSurface.save(emfStream);
			// Rewinds so the caller can read the EMF from its start; the stream must support
			// seeking.
			emfStream.Seek(0, SeekOrigin.Begin);
			
		}

		internal static void SaveGarmenixToEmfStreamForShapeUpdate(GarmenixExcelPage page, Stream EmfStream, VisitorWrapper visitor, ImageOrPrintOptions imageOrPrintOptions)
		{
			SaveGarmenixToEmfStream(page, EmfStream, visitor, imageOrPrintOptions);
		}

		public GarmenixExcelPageToEmf()
        {
        }
        internal static void SaveGarmenixToEmfStream(GarmenixNode garmenixNode, Stream emfStream, ImageOrPrintOptions options, int widthPx, int heightPx)
        {
            float scaleX = options.HorizontalResolution / gDpi;
            float scaleY = options.VerticalResolution / gDpi;

            // widthPx is in gDpi pixels: 100 at a resolution of 192 with gDpi 96 gives a scale of
            // 2 and a 200-pixel surface, and drawing is then scaled by the same 2.
            int width = (int)Math.Ceiling(widthPx * scaleX);
            int height = (int)Math.Ceiling(heightPx * scaleY);
            Rectangle renderBounds = new Rectangle(0, 0, width, height);

            EmfImage emfImage = GarmenixGraphics.InitEmfImage(width, height, options.HorizontalResolution, options.VerticalResolution);
            IRendererGraphics g = RendererEmfGraphics.FromImage(emfImage, renderBounds);
            g.SmoothingMode = options.SmoothingMode;
            g.TextRenderingHint = options.TextRenderingHint;
            using (SolidBrush brush = new SolidBrush(Color.Empty))
            {
                g.FillRectangle(brush, renderBounds);
            }

            g.ScaleTransform(scaleX, scaleY);
            TextHandler textHandler = new CellsTextHandler();
            GdiRenderer renderer = new GdiRenderer(textHandler);
            renderer.Render(garmenixNode, g);
            renderer.EndDocument();

            emfImage.save(emfStream);
            emfStream.Seek(0, SeekOrigin.Begin);
        }

        static float gDpi = DPIUtil.GetDPI();
    }
}
