/*
 * Common base for XLSB part writers; adds nothing to AbstractEntryWriter itself.
 */
using Aspose.Cells.Zip;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Serialization;

namespace Aspose.Cells.OpenXLSB
{
    internal abstract class XlsbEntryWriter : AbstractEntryWriter
    {
        protected XlsbEntryWriter()
        {
        }
    }
}
