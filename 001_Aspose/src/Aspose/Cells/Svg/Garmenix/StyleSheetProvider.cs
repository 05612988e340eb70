/*
 * Declares an internal class that has no members.
 */
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Svg.Garmenix
{
    internal class StyleSheetProvider
    {
    }
}
