/*
 * Builds the export font table by merging workbook fonts that compare equal and share a scheme
 * type: FontList holds each distinct font once, and FontIdxMap maps each source FontIndex to a
 * position in FontList.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;

using Aspose.Cells.FileFormats.OpenDocument.Visitors.OpenDocumentVisitorHelpers;

namespace Aspose.Cells.OpenXML
{
    internal class DataExpFonts
	{
		internal ArrayList FontList;
		internal Hashtable FontIdxMap;

		internal DataExpFonts()
		{
			FontList = new ArrayList();
			FontIdxMap = new Hashtable();
		}

		/// <summary>
		/// Each font is compared against all fonts kept so far, so the cost grows with the square
		/// of the count. A FontIndex already in the map is not remapped. E.g. three fonts where the
		/// third equals the first give two list entries and the map {0:0, 1:1, 2:0}, assuming
		/// indexes 0 to 2.
		/// </summary>
		internal static DataExpFonts GetDataExpFonts(Workbook wbook)
		{
			DataExpFonts dataExpFonts = new DataExpFonts();
			FontCollection wbookFonts = wbook.Worksheets.Fonts;

			foreach (Font font in wbookFonts)
			{
				bool isFontEqual = false;
				for (int i = 0; i < dataExpFonts.FontList.Count; i++)
				{
					Font font1 = (Font)dataExpFonts.FontList[i];
					if (font.IsEqual(font1) && font.SchemeType == font1.SchemeType)
					{
						isFontEqual = true;
                        if (!dataExpFonts.FontIdxMap.Contains(font.FontIndex))
                            dataExpFonts.FontIdxMap.Add(font.FontIndex, i);
						break;
					}
				}
				if (!isFontEqual)
				{
					int index = dataExpFonts.FontList.Add(font);
                    if (!dataExpFonts.FontIdxMap.Contains(font.FontIndex))
                        dataExpFonts.FontIdxMap.Add(font.FontIndex, index);
				}
			}

			return dataExpFonts;
		}

	}

	internal class DataExpHyperlink
	{
		internal string RId;
		internal Hyperlink Href;
		internal string Address;
		internal int LinkType;
	}
}
