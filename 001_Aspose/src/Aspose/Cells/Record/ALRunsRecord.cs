/*
 * Encodes the font runs of a chart text string. SetTextFormatting turns a list of FontSetting
 * ranges into start-index/font-index pairs that cover the whole text, fills gaps with the default
 * font and ends with a run at textLength. If that leaves one real run, the record body is not
 * built and that run's font is returned. Otherwise the pairs are written into data and -1 is
 * returned.
 */
using System;
using System.Collections;
using System.Text;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents ALRUNS excel biff record.
	/// </summary>
	internal class ALRunsRecord : BIFFRecord
	{
		internal ALRunsRecord()
		{
			Identifier = 0x1050;
		}

		/// <returns>
		/// Return 1-based font index if only one formatting for the whole string.
		/// Return -1 otherwise, indicates formattings are set.
		/// </returns>
		internal int SetTextFormatting(int textLength, int fontIndex, ArrayList textCharsList)
		{
			// The loop compares each entry with the end of the previous one, so it walks the
			// entries in the order this comparer sorts them.
			textCharsList.Sort(new CharactersCompare());
			ArrayList texts = new ArrayList();

			textCharsList.Sort(new CharactersCompare());

			int lastEnd = 0;

			TextRuns run;

			foreach (Aspose.Cells.FontSetting fs in textCharsList)
			{

				// An entry that starts inside the previous one is dropped if it also ends there.
				// Otherwise a default-font run starts at lastEnd, and the entry's own font is not
				// used.
				if (fs.StartIndex < lastEnd)
				{
					if (fs.StartIndex + fs.Length <= lastEnd)
						continue;

					run = new TextRuns();
					run.StartIndex = lastEnd;
					run.FontIndex = fontIndex;
					texts.Add(run);
				}
				else
				{
					if (fs.StartIndex > lastEnd)
					{
						run = new TextRuns();
						run.StartIndex = lastEnd;
						run.FontIndex = fontIndex;
						texts.Add(run);
					}
					run = new TextRuns();
					run.StartIndex = fs.StartIndex;
					// A run without its own font uses the default font index.
					if (fs.GetInternalFont() == null)
						run.FontIndex = fontIndex;
					else
						run.FontIndex = fs.Font.FontIndex;
					texts.Add(run);
				}

				lastEnd = fs.StartIndex + fs.Length;
			}
			// Example: text length 10 and one setting over 2..5 with font 7 give runs (0,default),
			// (2,7), (5,default), (10,default), which is four runs and Length 2+4*4=18.
			if (lastEnd < textLength)
			{
				run = new TextRuns();
				run.StartIndex = lastEnd;
				run.FontIndex = fontIndex;
				texts.Add(run);
			}
			run = new TextRuns();
			run.StartIndex = textLength;
			run.FontIndex = fontIndex;
			texts.Add(run);

			int numTexts = texts.Count;
			// Two runs mean one run plus the terminator. For example, no settings at all gives
			// (0,default), (10,default) and returns the default font.
			if (numTexts == 2)
			{
				return ((TextRuns)texts[0]).FontIndex;
			}
			else
			{
				Length = (short)(2 + 4 * numTexts);
				data = new byte[Length];

				Array.Copy(BitConverter.GetBytes((short)numTexts), 0, data, 0, 2);

				int offset = 2;
				foreach (TextRuns text in texts)
				{
					Array.Copy(BitConverter.GetBytes((short)text.StartIndex), 0, data, offset, 2);
					Array.Copy(BitConverter.GetBytes((short)text.FontIndex), 0, data, offset + 2, 2);
					offset += 4;
				}

				return -1;
			}
		}

	}
}
