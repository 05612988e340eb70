/*
 * Splits a RichText value into runs of text, each paired with a Font. The packed format-run bytes
 * give start indexes and workbook font indexes; GetDataFormatRunsList walks them in order and
 * hands each span to an AddDataFormatRuns overload, which cuts the substring and resolves the
 * font.
 */
using System;
using System.Collections;
using Aspose.Cells.Drawing.Texts;

namespace Aspose.Cells.OpenXML
{
	internal class DataFormatRun
	{
		internal DataFormatRunType type = DataFormatRunType.NormalText;
		internal string Text;
		internal Font Font;
		internal int WidthInPixel;

		internal static ArrayList GetDataFormatRunsList(RichText rtext, Font cellFont, Workbook wbook)
		{
			string text = rtext.Value;
			byte[] fmtRuns = rtext.FormatRuns;

			ArrayList dfList = new ArrayList();
			int prevIdx = -1; //Index in text.
			int prevFontIdx = -1; //Index in Workbook.Fonts
			// Each 4-byte entry is a UInt16 start index followed by a UInt16 font index. For
			// "Hello World" with entries (0,7) and (6,2), the loop emits "Hello " with font 7, and
			// the final step emits "World" with font 2.
			for(int i = 0; i < fmtRuns.Length;i += 4)
			{
				int idx = BitConverter.ToUInt16(fmtRuns, i);
				int fontIdx = BitConverter.ToUInt16(fmtRuns, i + 2);

				// A repeated start index is skipped, so the font from its first entry is kept.
				if(idx == prevIdx)
					continue;
				// Text before the first run gets the cell font; if that first index lies past the
				// end, the whole text takes the run's font and the loop stops.
				if(i == 0 && idx != 0)
				{
					//The start index of first run is not the start of the text.
					if(idx > text.Length)//Whole
					{
						AddDataFormatRuns(dfList, text, 0, text.Length, fontIdx, wbook);
						break;//The do not need process other items.
					}
					else
						AddDataFormatRuns(dfList, text, 0, idx, cellFont, wbook);
				}
				if(prevIdx != -1)
					AddDataFormatRuns(dfList, text, prevIdx, idx, prevFontIdx, wbook);
				prevIdx = idx;
				prevFontIdx = fontIdx;
			}
			if(prevIdx != -1 && prevIdx < text.Length)
				AddDataFormatRuns(dfList, text, prevIdx, text.Length, prevFontIdx, wbook);
			return dfList;
		}

		//idx startIdx means Font which idx is 0 or 4.(Include startIdx)
		//idx endIdx menas Font which idx is endIdx (Include endIdx)
		private static void AddDataFormatRuns(ArrayList list, string text, int startIdx, int endIdx, Font font, Workbook wbook)
		{
			if (endIdx < startIdx)
				return;
			DataFormatRun df = new DataFormatRun();
			df.Text = text.Substring(startIdx, endIdx - startIdx);
			df.Font = font;
			list.Add(df);
		}

		private static void AddDataFormatRuns(ArrayList list, string text, int startIdx, int endIdx, int fontIdx, Workbook wbook)
		{
			if (startIdx > endIdx)
				return;
			if (startIdx >= text.Length)
				return;
			if (endIdx > text.Length)
				endIdx = text.Length;
			DataFormatRun df = new DataFormatRun();
			df.Text = text.Substring(startIdx, endIdx - startIdx);
			if (fontIdx < 0)
				df.Font = null;
			else
			{
				// Indexes above 4 shift down by one, so 5 resolves to Fonts[4] and 7 to Fonts[6];
				// an index past the collection falls back to Fonts[0].
				if (fontIdx > 4)
					fontIdx--;
				if (fontIdx >= wbook.Worksheets.Fonts.Count)
				{
					df.Font = wbook.Worksheets.Fonts[0];//Debug
				}
				else

				df.Font = wbook.Worksheets.Fonts[fontIdx];			
			}
			list.Add(df);
		}

		internal DataFormatRun ShallowClone()
		{
			DataFormatRun clone = new DataFormatRun();
			clone.Text = this.Text;
			clone.Font = this.Font;
			clone.type = type;
			clone.WidthInPixel = WidthInPixel;
			return clone;
		}
	}
}
