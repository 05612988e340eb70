/// <summary>
/// Renders one shape onto a single page through a device built from the PdfSaveOptions, with
/// content only when the shape is a chart. Render wraps the stream, creates the device and, when
/// security options exist, attaches an encryption handler. It sizes the page to the shape plus any
/// chart-area border, or to the given page size with an alignment offset. It nests the chart
/// element under a content element, then passes the page to the device before flushing and closing
/// the wrapper.
/// </summary>
internal sealed class ShapeRenderer11
{
    [FieldFlag]
	private Aspose.Cells.Drawing.Shape shape;

	internal ShapeRenderer11(Aspose.Cells.Drawing.Shape shape)
	{
		this.shape = shape;
	}
	internal void Render(System.IO.Stream stream, Aspose.Cells.PdfSaveOptions options, float pageWidth, float pageHeight, Aspose.Cells.PageLayoutAlignmentType horizontalAlignment, Aspose.Cells.PageLayoutAlignmentType verticalAlignment)
	{
		float x;
		float y;
		double borderWidth;
		PdfOptions pdfOptions = options.cgge;
		BufferedMemoryStream output = new BufferedMemoryStream(stream);
		// The same callback also reaches the chart element built in CreateChartElement.
		options.cgfa.WarningCallback = options.WarningCallback;
		FontFormatting device = new FontFormatting(new DefaultRenderHandler(), output, pdfOptions);
		device.bsng(options.cgfa.EmfRenderSetting == Aspose.Cells.EmfRenderSetting.EmfPlusPrefer);
		if (pdfOptions.GetSecurityOptions() != null)
		{
			pdfOptions.asdp(new PdfEncryptionHandler(device.adqr(), pdfOptions.GetSecurityOptions()));
			pdfOptions.GetEncryption().kyg();
		}
		// Only a visible chart-area border adds size. Automatic formatting with cdtq() false uses
		// 0.75 whatever WeightPt says; otherwise weights below 0.25 become 0.25, so a 200-pt chart
		// with a 0.1-pt border gets a 200.25-pt box.
		borderWidth = 0.0;
		Aspose.Cells.Charts.Chart chart;
		if (this.shape is Aspose.Cells.Drawing.ChartShape)
		{
			chart = ((Aspose.Cells.Drawing.ChartShape)this.shape).Chart;
			if (chart.ChartArea.Border.IsVisible)
			{
				borderWidth = chart.ChartArea.Border.WeightPt;
				if (!chart.ChartArea.Border.cdtq() && chart.ChartArea.Border.FormattingType == Aspose.Cells.Drawing.FormattingType.Automatic)
				{
					borderWidth = 0.75;
				}
				else if (borderWidth < 0.25)
				{
					borderWidth = 0.25;
				}
			}
		}
		SizedElement page;
		float width = (float)(this.shape.WidthPt + borderWidth);
		float height = (float)(this.shape.HeightPt + borderWidth);
		DrawingElement content = new DrawingElement();
		// Both dimensions must be positive to use the given page; otherwise the page takes the
		// shape's own size and content gets no offset.
		if (pageWidth > 0f && pageHeight > 0f)
		{
			page = new SizedElement(pageWidth, pageHeight);
			switch (horizontalAlignment)
			{
			case Aspose.Cells.PageLayoutAlignmentType.Left:
				x = 0f;
				break;
			case Aspose.Cells.PageLayoutAlignmentType.Right:
				x = pageWidth - width;
				break;
			case Aspose.Cells.PageLayoutAlignmentType.Center:
				x = (pageWidth - width) / 2f;
				break;
			default:
				x = 0f;
				break;
			}
			// On a 600-pt page a 200.25-pt centred shape gets x = 199.875. A shape wider than the
			// page gives a negative x, clamped here so it starts at the left edge.
			x = ((x < 0f) ? 0f : x);
			switch (verticalAlignment)
			{
			case Aspose.Cells.PageLayoutAlignmentType.Top:
				y = 0f;
				break;
			case Aspose.Cells.PageLayoutAlignmentType.Bottom:
				y = pageHeight - height;
				break;
			case Aspose.Cells.PageLayoutAlignmentType.Center:
				y = (pageHeight - height) / 2f;
				break;
			default:
				y = 0f;
				break;
			}
			y = ((y < 0f) ? 0f : y);
			content.SetTransform(new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, x, y));
		}
		else
		{
			page = new SizedElement(width, height);
		}
		page.ahqk(content);
		content.ahqk(this.CreateChartElement(options.WarningCallback));
		// The device gets the page, then a second psc call with no argument; output is closed only
		// after both have been flushed.
		device.psc(page);
		output.Flush();
		page = null;
		device.psc();
		output.Flush();
		output.Close();
		output = null;
		device = null;
	}
	private DrawingElement CreateChartElement(Aspose.Cells.IWarningCallback callback)
	{
		DrawingElement container = new DrawingElement();
		if (this.shape is Aspose.Cells.Drawing.ChartShape)
		{
			Aspose.Cells.Charts.Chart chart = ((Aspose.Cells.Drawing.ChartShape)this.shape).cdim();
			Aspose.Cells.Rendering.ImageOrPrintOptions imageOptions = new Aspose.Cells.Rendering.ImageOrPrintOptions();
			imageOptions.WarningCallback = callback;
			DrawingElement chartElement = chart.cbvu(false, imageOptions);
			// A null chart element leaves the container empty, so the page still renders, just
			// with no chart.
			if (chartElement != null)
			{
				container.ahqk(chartElement);
			}
		}
		return container;
	}
}
