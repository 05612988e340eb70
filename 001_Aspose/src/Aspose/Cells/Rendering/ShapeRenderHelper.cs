/*
 * Declares an empty internal class with no members.
 */
using System.Drawing.Drawing2D;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{
    internal class ShapeRenderHelper
    {
    }
}
