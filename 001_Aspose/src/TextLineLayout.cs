/*
 * Lays out one line of a cell's rich-text runs and removes them from argy.Items() as it goes. With
 * wrapping on, xtb reports how many whole runs fit and where to split the next run; those runs are
 * measured into lineWidth and removed. The head of a split run is also measured, while its tail
 * stays in the list for later lines. Without wrapping, runs are measured up to the first kind-16
 * run while the tallest font height is tracked in argr. argn and argm then receive the line's
 * height and width.
 */
using System.Collections;
using System.Drawing;
using Aspose.Cells;

internal sealed class TextLineLayout : TextMeasurer3
{
	internal TextLineLayout(bool wrap, bool[] flags, float width, float height, WorksheetCellModel cell, float size, double[] scales)
		: base(wrap, flags, width, height, cell, size, scales)
	{
	}

	internal override void ApplyLayout()
	{
		ArrayList list = argy.Items();
		Aspose.Cells.Font font = argy.CellStyle().Font;
		bool wrapText = FontScale.axpu(argy.CellStyle());
		bool isVerticalText = argy.CellStyle().RotationAngle == byte.MaxValue;
		float lineWidth = 0f;
		FontMetrics metrics = null;
		float extra = 0f;
		bool result = false;
		if (wrapText)
		{
			// xtb returns whether a break was found, the number of whole runs that fit, and a
			// split index within the next run. It also sets argr and extra.
			result = xtb(font, arhb, list, argz, arha, arhc, argy.CellStyle().RotationAngle, isVerticalText, out var runCount, out var splitIndex, out argr, out extra);
			if (result && splitIndex >= 0 && runCount >= 0)
			{
				for (int i = 0; i < runCount; i++)
				{
					// Always reads index 0, because each run that fits is removed right after it
					// is measured.
					RichTextRun run = (RichTextRun)list[0];
					if (run.buxy != null && run.buxy.Length > 0)
					{
						xtb(run, ref lineWidth);
					}
					list.RemoveAt(0);
				}
				if (list.Count > 0)
				{
					RichTextRun current = (RichTextRun)list[0];
					if (current.buxy != null && current.buxy.Length > 0)
					{
						RichTextRun part = new RichTextRun();
						// A split index of int.MaxValue means the whole next run fits: its
						// trailing whitespace is trimmed and it is consumed.
						if (splitIndex == int.MaxValue)
						{
							current.buxy = current.buxy.TrimEnd();
							xtb(current, ref lineWidth);
							list.RemoveAt(0);
						}
						else
						{
							// For example, buxy "abcdef" with splitIndex 3 gives a measured part
							// "abc", and current keeps "def" with any leading whitespace removed.
							// The part uses current's font.
							part.buxy = current.buxy.Substring(0, splitIndex);
							current.buxy = current.buxy.Substring(splitIndex);
							current.buxy = current.buxy.TrimStart();
							part.buxz = current.buxz;
							part.buxy = part.buxy.TrimEnd();
							if (part.buxy.Length != 0)
							{
								xtb(part, ref lineWidth);
							}
							if (current.buxy.Length == 0)
							{
								list.Remove(current);
								current = null;
								if (list.Count > 0)
								{
									current = (RichTextRun)list[0];
								}
							}
							// If the next text starts with a character whose kinsoku class is
							// above 1, that character is pulled onto this line and measured here.
							if (current != null && !string.IsNullOrEmpty(current.buxy) && TextMetrics.GetKinsokuClass(current.buxy[0]) > 1)
							{
								part = new RichTextRun();
								part.buxy = current.buxy.Substring(0, 1);
								part.buxz = current.buxz;
								current.buxy = current.buxy.Substring(1);
								xtb(part, ref lineWidth);
								if (current.buxy.Length == 0)
								{
									list.Remove(current);
								}
							}
						}
					}
					else
					{
						list.RemoveAt(0);
					}
				}
				if (list.Count > 0)
				{
					RichTextRun first = (RichTextRun)list[0];
					// A kind-16 run left at the front is dropped unless arha[0] is set.
					if (!arha[0] && first.buyb == (RunKind)16)
					{
						list.RemoveAt(0);
					}
				}
			}
			else
			{
				// When no break point is found, every non-empty run is measured, or every run if
				// argy.isLocked is set. Runs without a font get the cell font, and the whole list
				// is then cleared.
				for (int j = 0; j < list.Count; j++)
				{
					RichTextRun run = (RichTextRun)list[j];
					if ((run.buxy != null && run.buxy.Length > 0) || argy.isLocked)
					{
						if (run.buxz == null)
						{
							run.buxz = font;
						}
						xtb(run, ref lineWidth);
					}
				}
				list.RemoveRange(0, list.Count);
			}
		}
		else
		{
			Aspose.Cells.Font lastFont = null;
			int index = 0;
			for (; index < list.Count; index++)
			{
				RichTextRun run = (RichTextRun)list[index];
				// A kind-16 run ends the line; the loop stops before measuring it.
				if (run.buyb == (RunKind)16)
				{
					break;
				}
				if (run.buxz == null)
				{
					run.buxz = font;
				}
				// Font metrics are fetched again only when the font object changes, compared by
				// reference, and argr.Height keeps the largest height seen.
				if (metrics == null || lastFont == null || (object)run.buxz != (object)lastFont)
				{
					metrics = FontCatalog.atnc().auca(run.buxz.Name, run.buxz.cffa(), false);
					float height = MeasureFont(metrics, run);
					if (argr.Height < height)
					{
						argr.Height = height;
					}
					lastFont = run.buxz;
				}
				if (!string.IsNullOrEmpty(run.buxy) || argy.isLocked)
				{
					// Removes every occurrence of a StringTable string before the run is measured.
					run.buxy = run.buxy?.Replace(StringTable.xjd(-301351992), string.Empty);
					xtb(run, ref lineWidth);
				}
			}
			// Removes the measured runs and the kind-16 run that stopped the loop. With 5 runs and
			// a break at index 2, 3 are removed; with no break, index reaches 5 and all 5 are
			// removed.
			list.RemoveRange(0, ((index + 1 <= list.Count) ? (index + 1) : list.Count));
		}
		// The tallest height is multiplied by 72, divided by arhf and scaled by argv[1];
		// MeasureFont applies the reverse of the 72 and arhf factors.
		argn = argr.Height * 72f / FontHeightCalculator.arhf() * (float)argv[1];
		argm = lineWidth;
		// The height is set to zero when argk is empty, arha[0] is false, a break was found and
		// the text is not vertical.
		if (argk.Count == 0 && !arha[0] && result && !isVerticalText)
		{
			argn = 0f;
		}
		argw = arha[0];
	}

	protected override float MeasureWidth(double doubleSize, float nScale)
	{
		return FontScale.axpx(doubleSize, nScale);
	}

	protected override float MeasureStyledText(string name, float doubleSize, FontStyle styles)
	{
		// Returns 0 for every input.
		return 0f;
	}

	protected override float MeasureFont(FontMetrics metrics, RichTextRun fragment)
	{
		// Reads a metric for the font at its measured size, then multiplies by arhf and divides by
		// 72, so that ApplyLayout's conversion cancels out.
		return metrics.awtt(MeasureWidth(fragment.buxz.DoubleSize, 1f)) * FontHeightCalculator.arhf() / 72f;
	}
}
