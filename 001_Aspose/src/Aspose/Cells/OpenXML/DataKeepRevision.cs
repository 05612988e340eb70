/*
 * Carries revision part names, revision log strings, a font map and a style-index map. GetMapXf
 * translates an index through that map and returns -1 when the map is absent or the index is out
 * of range.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
	internal class DataKeepRevision
	{
        internal string RevisionHeaderPartName;
        internal string RevisionUserPartName;
        internal List<string> RevisionLogs;
        internal System.Collections.Hashtable m_FontMap;

        internal int[] XfIdMap;
        internal bool IsXml;

        internal int GetMapXf(int xf)
        {
            if (XfIdMap != null && xf >= 0 && xf < XfIdMap.Length)
            {
                return XfIdMap[xf];
            }
            return -1;
        }
	}
}
