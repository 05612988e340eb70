/*
 * Two format name constants, XML and JSON, given as lowercase strings.
 */
using Aspose.JavaAttributes;
using Aspose.Cells.Internal.Porting;

namespace Zalvetor.Metered
{
    [JavaDelete]
    class ContentFormat
    {
        public const string XML = "xml";
        public const string JSON = "json";
    }
}
