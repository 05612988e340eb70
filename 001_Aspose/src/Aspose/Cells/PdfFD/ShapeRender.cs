/*
 * Writes one shape to a PDF stream as a single-page document, through a PdfRenderer that wraps the
 * output stream; encryption is prepared first when security options are set. The page is either
 * the shape's size plus its chart border width, or the requested size, in which case the shape's
 * canvas is shifted by alignment margins. Drawing content comes from GetShapeCanvas, which
 * produces it for chart shapes only. The page is rendered, then the document is ended, and the
 * buffered stream is flushed and closed in that order.
 */
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Internal.Rendering.PdfSecurity;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.PdfFD {
    internal class ShapeRender {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        private Aspose.Cells.Drawing.Shape shape;

        internal ShapeRender(Aspose.Cells.Drawing.Shape shape) {
            this.shape = shape;
        }

        /// <summary>
        /// A page of the requested size is used only when both desired dimensions are greater than
        /// zero; otherwise the page takes the shape's own size.
        /// </summary>
        internal void SaveToPdf(System.IO.Stream stream, PdfSaveOptions options, float desiredPageWidthPt,
            float desiredPageHeightPt,
            PageLayoutAlignmentType hAlignment, PageLayoutAlignmentType vAlignmentType) {
            PdfOptions pdfOptions = options.PdfOptions;
            PdfMemoryStream pdfMemory = new PdfMemoryStream(stream);
            ImageOrPrintOptions iopOptions = options.ImgOptions;
            iopOptions.WarningCallback = options.WarningCallback;
            TextHandler txtHandle = new CellsTextHandler();
            PdfRenderer renderer = new PdfRenderer(txtHandle, pdfMemory, pdfOptions);
            renderer.IsEmfPlusPrefer = options.ImgOptions.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer;
            if (pdfOptions.SecurityOptions != null) {
                // The security handler is attached and PrepareEncryption is called before any
                // content is rendered.
                pdfOptions.SecurityHandler = new PdfSecurityHandler(renderer.PdfDocument, pdfOptions.SecurityOptions);
                pdfOptions.SecurityHandler.PrepareEncryption();
            }

            // build shape (chart) canvas

            double borderWidth = 0.0;

            // A visible chart border with automatic formatting and an unchanged weight counts as
            // 0.75 pt; any other visible border uses its weight, raised to at least 0.25 pt. A
            // hidden border or a non-chart shape adds nothing.
            if (shape is ChartShape) {
                Chart chart = ((ChartShape)shape).Chart;
                if (chart.ChartArea.Border.IsVisible) {
                    borderWidth = chart.ChartArea.Border.WeightPt;
                    if (!chart.ChartArea.Border.IsWeightChanged &&
                        chart.ChartArea.Border.FormattingType == ChartLineFormattingType.Automatic) {
                        borderWidth = 0.75;
                    }
                    else {
                        if (borderWidth < 0.25) borderWidth = 0.25;
                    }
                }
            }

            // The border width is added once to each dimension.
            float width = (float)(shape.WidthPt + borderWidth);
            float height = (float)(shape.HeightPt + borderWidth);

            GarmenixCanvas sheetCanvas = new GarmenixCanvas();
            GarmenixPage page;

            if (desiredPageWidthPt > 0 && desiredPageHeightPt > 0) {
                page = new GarmenixPage(desiredPageWidthPt, desiredPageHeightPt);
                float marginX;

                // For example, with a 600 pt page and a 400 pt shape, Center gives a left margin
                // of 100 and Right gives 200.
                switch (hAlignment) {
                    case PageLayoutAlignmentType.Left:
                        marginX = 0;
                        break;
                    case PageLayoutAlignmentType.Right:
                        marginX = (desiredPageWidthPt - width);
                        break;
                    case PageLayoutAlignmentType.Center:
                        marginX = (desiredPageWidthPt - width) / 2.0f;
                        break;
                    default:
                        marginX = 0;
                        break;
                }

                // When the shape is larger than the page, a negative margin is clamped to 0, so
                // the shape stays anchored at the top-left edge.
                marginX = marginX < 0 ? 0 : marginX;

                float marginY;

                switch (vAlignmentType) {
                    case PageLayoutAlignmentType.Top:
                        marginY = 0;
                        break;
                    case PageLayoutAlignmentType.Bottom:
                        marginY = (desiredPageHeightPt - height);
                        break;
                    case PageLayoutAlignmentType.Center:
                        marginY = (desiredPageHeightPt - height) / 2.0f;
                        break;
                    default:
                        marginY = 0;
                        break;
                }

                marginY = marginY < 0 ? 0 : marginY;


                // The margins take effect only as a translation of sheetCanvas, which holds the
                // shape canvas.
                sheetCanvas.RenderTransform = new Matrix(1, 0, 0, 1, marginX, marginY);
            }
            else {
                page = new GarmenixPage(width, height);
            }

            // The nesting is page, then sheetCanvas, then the shape canvas, so the alignment
            // transform applies to everything drawn for the shape.
            page.Add(sheetCanvas);
            sheetCanvas.Add(GetShapeCanvas(options.WarningCallback));
            renderer.Render(page);
            pdfMemory.Flush();
            page = null;
            // The document is ended only after the page has rendered and the stream has been
            // flushed.
            renderer.EndDocument();
            pdfMemory.Flush();
            pdfMemory.Close();
            pdfMemory = null;
            renderer = null;
        }

        /// <summary>
        /// Non-chart shapes return an empty canvas, and a null chart canvas is skipped.
        /// </summary>
        private GarmenixCanvas GetShapeCanvas(IWarningCallback warningCallback) {
            GarmenixCanvas canvas = new GarmenixCanvas();

            if (shape is ChartShape) {
                // Drawing uses the same Chart whose border sized the page above.
                Chart chart = ((ChartShape)shape).Chart;
                // A fresh options object carries only the warning callback, so the caller's other
                // image options do not reach the chart drawing.
                ImageOrPrintOptions iop = new ImageOrPrintOptions();
                iop.WarningCallback = warningCallback;
                GarmenixCanvas node = chart.ToGarmenixCanvas(false, iop);
                if (node != null) {
                    canvas.Add(node);
                }
            }

            return canvas;
        }
    }
}
