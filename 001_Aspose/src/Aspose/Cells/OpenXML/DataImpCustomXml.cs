/*
 * Plain record of the identifiers, relationship type and link text read for one custom XML part.
 */
namespace Aspose.Cells.OpenXML
{
    internal class DataImpCustomXml
    {
        internal string ProgId = null;
        internal string RId = null;
        internal string ImpEntryName = null;
        internal string ImpRelType = null;
        internal string Link = null;
    }
}
