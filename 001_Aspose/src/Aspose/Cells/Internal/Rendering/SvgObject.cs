/*
 * Base for parts of the SVG output: each keeps the SvgContext given at construction and writes
 * itself through Write.
 */
using Aspose.Cells.Xml;
using Aspose.Cells.Internal.Rendering;

namespace Aspose.Cells.Internal.Rendering
{
    internal abstract class SvgObject
    {
        protected SvgContext mContext;
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal abstract void Write(XmlTextWriter   writer);

        internal SvgObject(SvgContext context)
        {
            mContext = context;
        }
    }
}
