/*
 * Renders a GarmenixPage into an EMF image and saves it to a stream.
 */
using Aspose.Cells.Internal.Rendering.Emf;
using Aspose.Cells.Rendering;
using System;
using System.Drawing;
using System.IO;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Renderer for GarmenixPage.
	/// </summary>
	internal class GarmenixEmfRender : GdiRenderer
	{
		/// <summary>
		/// Read once, when the type is first used; every render converts at this DPI.
		/// </summary>
		static float gDpi = DPIUtil.GetDPI();
		internal GarmenixEmfRender(TextHandler textHandler) : base(textHandler)
		{

		}

		public void Render(GarmenixPage page, MemoryStream stream)
		{
			// Math.Ceiling rounds a fractional pixel size up, so a page of 100.2 pixels gets 101
			// and its edge is not cut off.
			Rectangle renderBounds = new Rectangle(0, 0, (int)Math.Ceiling(ConvertUtilCore.PointToPixel(page.Width, gDpi)), (int)Math.Ceiling(ConvertUtilCore.PointToPixel(page.Height, gDpi)));
			EmfImage image = GarmenixGraphics.InitEmfImage(renderBounds.Width, renderBounds.Height, (int)gDpi, (int)gDpi);
			IRendererGraphics g = RendererEmfGraphics.FromImage(image, renderBounds);
			// The clip is set to the page bounds before anything is drawn, then the page is filled
			// with Color.Empty, which is fully transparent, and only after that is the page
			// content rendered and saved.
			g.SetClip(new RectangleF(renderBounds.X, renderBounds.Y, renderBounds.Width, renderBounds.Height), System.Drawing.Drawing2D.CombineMode.Replace);
			using (SolidBrush brush = new SolidBrush(Color.Empty))
			{
				g.FillRectangle(brush, renderBounds);
			}
			Render(page, g);
			image.save(stream);
		}
	}
}
