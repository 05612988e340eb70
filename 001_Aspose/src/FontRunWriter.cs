/*
 * Writes a text string as XML, split into runs that each carry a style index taken from the
 * collection's font settings. WriteFontRuns opens the outer element and walks the settings in
 * order. It passes each piece of text to WriteTextLines, which emits one run per line. At each
 * newline it closes the outer element and opens a new one.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;
using System;
using System.Collections;

internal sealed class FontRunWriter
{
	internal static void WriteFontRuns(XmlStreamWriter c, FontSettingCollection e, string g)
	{
		if (e == null || e.Text == null || e.Text == string.Empty)
		{
			return;
		}
		string text = e.Text;
		c.WriteSimpleElement(StringTable.xjd(-301329293));
		if (!string.IsNullOrEmpty(g))
		{
			c.WriteQualifiedAttribute(StringTable.xjd(-301361690), StringTable.xjd(-301333610), null, g);
		}
		// An empty list means no per-character formatting, so the whole text is written with the
		// collection's default style.
		ArrayList arrayList = e.ceqr(false, false);
		if (arrayList.Count == 0)
		{
			WriteTextLines(c, text, e.cerb(), g);
		}
		else
		{
			// num holds the index of the last character already written, so -1 means nothing has
			// been written yet.
			int num = -1;
			string text2 = null;
			for (int i = 0; i < arrayList.Count; i++)
			{
				FontSetting fontSetting = (FontSetting)arrayList[i];
				if (fontSetting.StartIndex >= text.Length)
				{
					break;
				}
				// If there is a gap before this setting, it is written in default style; e.g. with
				// num -1 and StartIndex 2, "ab" goes out unstyled.
				if (fontSetting.StartIndex - num != 1)
				{
					text2 = text.Substring(num + 1, fontSetting.StartIndex - num - 1);
					WriteTextLines(c, text2, e.cerb(), g);
				}
				// A setting running past the text end is clipped to the remaining characters.
				if (fontSetting.StartIndex + fontSetting.Length >= text.Length)
				{
					text2 = text.Substring(fontSetting.StartIndex);
				}
				else
				{
					text2 = text.Substring(fontSetting.StartIndex, fontSetting.Length);
				}
				WriteTextLines(c, text2, fontSetting.cfgf() == null ? e.cerb() : fontSetting.cfgf().cfev(), g);
				num = fontSetting.StartIndex + fontSetting.Length - 1;
				if (num >= text.Length)
				{
					break;
				}
			}
		}
		c.WriteFullEndElement();
	}

	[BoolFlagAttribute(true)]
	private static void WriteTextLines(XmlStreamWriter c, string e, int g, string i)
	{
		// The string is split on newlines; empty pieces emit no run but still start a new outer
		// element.
		string[] array = e.Split(new char[]
		{
			'\n'
		});
		for (int num = 0; num < array.Length; num++)
		{
			if (!string.IsNullOrEmpty(array[num]))
			{
				c.WriteSimpleElement(StringTable.xjd(-301303941));
				c.WriteQualifiedAttribute(StringTable.xjd(-301361690), StringTable.xjd(-301333610), null, StringTable.xjd(-301460679) + ConversionHelper.FormatInt(g));
				c.WriteText(array[num]);
				c.WriteFullEndElement();
			}
			if (num != array.Length - 1)
			{
				c.WriteFullEndElement();
				c.WriteSimpleElement(StringTable.xjd(-301329293));
				c.WriteQualifiedAttribute(StringTable.xjd(-301361690), StringTable.xjd(-301333610), null, i);
			}
		}
	}
}
