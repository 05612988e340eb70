/*
 * Kept package entry: its folder, import and export names, and its relationships.
 */
using System.Collections;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeepEntry
    {
        internal string Folder;
        internal string ImpEntryName;
        internal string ExpEntryName;
        internal ArrayList RelList = new ArrayList();
    }
}
