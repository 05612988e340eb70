/*
 * Holds an image together with its transformation matrix, with no logic of its own; callers set
 * and read both values.
 */
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Internal.Rendering
{
    internal class SvgImageResource
    {
        private Matrix mMatrix;
        private GarmenixImage mImage;
        public Matrix Matrix
        {
            get { return mMatrix; }
            set { mMatrix = value; }
        }
        public GarmenixImage Image
        {
            get { return mImage; }
            set { mImage = value; }
        }

    }
}
