/*
 * Routes page rendering either to a real renderer or to a shadow visitor built around that same
 * renderer: pages whose index is below PageIndexSet go to the shadow visitor, and the rest go to
 * the renderer. Create builds the renderer from image options and wraps it, choosing an SVG
 * renderer for SVG output and a GDI renderer for any other type.
 */
using System.Drawing;
using System.IO;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.PdfFD {
    internal class VisitorWrapper {
        private GarmenixDocumentVisitor mVisitor;
        private ShadowDocumentVisitor mShadowVisitor;
        /// <summary>
        /// Starts at 0, so every page goes to the real renderer until PageIndexSet is raised.
        /// </summary>
        private int mPageIndexSet;

        internal VisitorWrapper(GarmenixDocumentVisitor visitor) {
            mVisitor = visitor;
            mShadowVisitor = new ShadowDocumentVisitor(visitor);
            mPageIndexSet = 0;
        }

        internal GarmenixDocumentVisitor Visitor {
            get { return mVisitor; }
        }

        internal void ClearRenderingLeft() {
            mVisitor.ClearRenderingLeft();
        }

        internal void EndDocument() {
            mVisitor.EndDocument();
        }

        internal void Render(GarmenixExcelPage node, Stream stream) {
            // This overload casts to SvgRenderer, so it needs a wrapper created for SVG output;
            // with a GDI renderer the cast throws InvalidCastException.
            if (node.PageIndex < mPageIndexSet) {
                mShadowVisitor.Render(node);
            }
            else {
                ((SvgRenderer)mVisitor).Render(node, stream);
            }
        }

        internal void Render(GarmenixExcelPage node, Graphics graphics) {
            // The Graphics and IRendererGraphics overloads cast to GdiRenderer, so they need a
            // wrapper created for non-SVG output.
            if (node.PageIndex < mPageIndexSet) {
                mShadowVisitor.Render(node);
            }
            else {
                ((GdiRenderer)mVisitor).Render((GarmenixNode)node, graphics);
            }
        }

        internal void Render(GarmenixExcelPage node, Aspose.Cells.Internal.Rendering.IRendererGraphics graphics) {
            if (node.PageIndex < mPageIndexSet) {
                mShadowVisitor.Render(node);
            }
            else {
                ((GdiRenderer)mVisitor).Render((GarmenixNode)node, graphics);
            }
        }

        internal void Render(GarmenixExcelPage node) {
            // Uses the renderer's general Render, so no concrete renderer type is required.
            if (node.PageIndex < mPageIndexSet) {
                mShadowVisitor.Render(node);
            }
            else {
                mVisitor.Render(node);
            }
        }

        /// <summary>
        /// For example, with a value of 3, pages 0 to 2 go to the shadow visitor and page 3 onward
        /// are rendered.
        /// </summary>
        internal int PageIndexSet {
            get { return mPageIndexSet; }
            set { mPageIndexSet = value; }
        }

        internal static VisitorWrapper Create(ImageOrPrintOptions imgOptions, WorksheetCollection worksheets) {
            // The text handler is chosen from the workbook's default font name.
            TextHandler txtHandle = imgOptions.GetTextHandler(worksheets.DefaultFont.Name);
            GarmenixDocumentVisitor visitor;
            if (imgOptions.ImageType == ImageType.Svg) {
                visitor = new SvgRenderer(txtHandle, imgOptions.GetSvgOption());
            }
            else {
                GdiRenderer gdi = new GdiRenderer(txtHandle);
                // The GDI renderer also covers Office-compatible EMF through a flag rather than
                // through a separate renderer type.
                gdi.IsPaintLineForSingleUnderLineFontStyle = true;
                gdi.IsOfficeCompatibleEmf = imgOptions.ImageType==ImageType.OfficeCompatibleEmf;
                visitor = gdi;
            }

            // The EMF+ preference is set on both renderer kinds.
            visitor.IsEmfPlusPrefer = imgOptions.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer;
            return new VisitorWrapper(visitor);
        }
    }
}
