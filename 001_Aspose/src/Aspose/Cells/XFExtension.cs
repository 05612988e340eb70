/*
 * Pairs an XFExtensionType tag with an untyped Value object and has no behavior of its own.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.Converters;
using Aspose.Cells.Rendering;
using Aspose.Cells.Settings;
using Aspose.Cells.Pivot;
using System;
using Aspose.Cells.Shapes;
using Aspose.Cells.Charts;
using Aspose.Cells.Sparklines;

namespace Aspose.Cells
{
    internal class XFExtension
    {
        internal XFExtensionType Type;

        internal object Value;
    }
}
