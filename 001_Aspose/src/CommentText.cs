using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

/// <summary>
/// Record type 637.
/// </summary>
internal sealed class CommentText : RecordBase
{
	internal CommentText()
	{
		syh = 637;
	}

	/// <summary>
	/// Layout: 1 byte set to 1, the string, a 4-byte run count, then 4 bytes per run (2-byte start,
	/// 2-byte font index). Size is 5 + 2*length + 4 + 4*runs, e.g. "abc" with 2 runs is 23 bytes.
	/// With no run list, one run at 0 is written. A null Text is written as an empty string.
	/// </summary>
	internal void WriteFontRuns(FontSettingCollection fontSettings, Workbook workbook)
	{
		int runCount = 0;
		ArrayList runs = fontSettings.ceqr(false, false);
		if (runs != null)
		{
			runCount = runs.Count;
		}
		else
		{
			runCount = 1;
		}
		if (fontSettings.Text != null)
		{
			syg = new byte[5 + fontSettings.Text.Length * 2 + 4 + runCount * 4];
		}
		else
		{
			syg = new byte[5 + 4 + runCount * 4];
		}
		syg[0] = 1;
		int startIndex = 1;
		startIndex = BinaryRecordCodec.WriteEmptyableString(syg, startIndex, fontSettings.Text);
		Array.Copy(BitConverter.GetBytes(runCount), 0, syg, startIndex, 4);
		startIndex += 4;
		// A single run always uses the whole-text font id, even when the run list has one entry.
		if (runCount == 1)
		{
			int firstIndex = 0;
			int id = fontSettings.cerb();
			Array.Copy(BitConverter.GetBytes(firstIndex), 0, syg, startIndex, 2);
			startIndex += 2;
			// A font not found gives -1, written in two bytes as 0xFFFF.
			Array.Copy(BitConverter.GetBytes(FindFontIndex(id, workbook.Worksheets)), 0, syg, startIndex, 2);
			startIndex += 2;
			return;
		}
		if (runs == null)
		{
			return;
		}
		for (int i = 0; i < runCount; i++)
		{
			FontSetting fontSetting = (FontSetting)runs[i];
			int runStart = fontSetting.StartIndex;
			int id = fontSetting.Font.cfev();
			int fontIndex = FindFontIndex(id, workbook.Worksheets);
			Array.Copy(BitConverter.GetBytes(runStart), 0, syg, startIndex, 2);
			startIndex += 2;
			Array.Copy(BitConverter.GetBytes(fontIndex), 0, syg, startIndex, 2);
			startIndex += 2;
		}
	}

	/// <summary>
	/// Linear scan over the workbook font list; returns -1 when no font has the id.
	/// </summary>
	private int FindFontIndex(int fontId, WorksheetCollection worksheets)
	{
		for (int i = 0; i < worksheets.cjfg().Count; i++)
		{
			Font font = worksheets.cjfg()[i];
			if (fontId == font.cfev())
			{
				return i;
			}
		}
		return -1;
	}
}
