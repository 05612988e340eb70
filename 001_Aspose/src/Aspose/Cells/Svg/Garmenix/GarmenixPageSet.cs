using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Svg.Garmenix
{
    /// <summary>
    /// Wraps a single GarmenixPage, null until some code assigns it.
    /// </summary>
    internal class GarmenixPageSet
    {
        internal GarmenixPage garmenixPage;
    }
}
