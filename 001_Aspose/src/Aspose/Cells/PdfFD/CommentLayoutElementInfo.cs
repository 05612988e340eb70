/*
 * Pairs one rendered comment row canvas with the line count recorded for it; both are fixed when
 * the object is built.
 */
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.PdfFD
{
    internal class CommentLayoutElementInfo
    {
        private GarmenixCanvas mCanvas;
        private int mLineCount;

        internal CommentLayoutElementInfo(GarmenixCanvas canvas, int lineCount)
        {
            mCanvas = canvas;
            mLineCount = lineCount;
        }

        internal GarmenixCanvas Canvas
        {
            get { return mCanvas; }
        }

        internal int LineCount
        {
            get { return mLineCount; }
        }
    }

}
