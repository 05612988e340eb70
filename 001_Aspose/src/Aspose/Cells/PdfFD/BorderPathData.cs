/*
 * Extends BorderData with the GarmenixNode the border belongs to and a forced flag. A forced
 * border wins over an unforced one regardless of style. When both or neither are forced, the base
 * rank-and-color comparison decides.
 */
using Aspose.Cells.Internal.Rendering;
using System.Drawing;

namespace Aspose.Cells.PdfFD
{
    internal class BorderPathData : BorderData
    {
        private GarmenixNode mNode;
        /// <summary>
        /// Set only through a constructor; the three-argument form leaves it false.
        /// </summary>
        private bool mIsForced;

        internal BorderPathData(GarmenixNode node, CellBorderType type, Color color)
            : base(type, color)
        {
            this.mNode = node;
            this.mIsForced = false;
        }

        internal BorderPathData(GarmenixNode node, CellBorderType type, Color color, bool isForced)
            : base(type, color)
        {
            this.mNode = node;
            this.mIsForced = isForced;
        }

        internal GarmenixNode Node
        {
            get { return this.mNode; }
        }

        /// <summary>
        /// This overload is chosen only when the argument is statically a BorderPathData; a call
        /// made through a BorderData reference runs the base method and ignores the forced flag.
        /// </summary>
        internal bool IsPriorTo(BorderPathData border)
        {
            if (!border.mIsForced && this.mIsForced)
            {
                // This border always has higher priority.
                return true;
            }
            else if (border.mIsForced && !this.mIsForced)
            {
                // This border always has lower priority.
                return false;
            }

            return base.IsPriorTo(border);
        }
    }
}
