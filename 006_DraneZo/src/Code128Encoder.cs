/*
 * Turns ASCII text into Code 128 symbol values, adds the mod-103 check symbol, expands each value
 * into bar and space widths, and draws the bars with the text printed over a white patch at their
 * bottom. Render chains the steps: Encode, BuildPattern and GetBounds, then content operators
 * added to the form. The text must be set with SetText before Render or GetBounds runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraneZo;
using Operators = DraneZo.Operators;
using Rectangle = DraneZo.Rectangle;

/// <summary>
/// Class provides means for adding CODE-128 BARCODE
/// </summary>
internal sealed class Code128Encoder
{
	private readonly double barHeight;

	private readonly double moduleWidth;

	private string text;

	private readonly byte[][] patterns;

	private readonly byte[] stopPattern;

	/// <summary>
	/// True only if count characters from start exist and all are ASCII digits; a run past the end
	/// gives false.
	/// </summary>
	private static bool IsDigits(string value, int start, int count)
	{
		if (start + count - 1 < value.Length)
		{
			while (count-- > 0)
			{
				char c = value[start++];
				if (c < '0' || c > '9')
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each digit pair becomes one char whose code is 0 to 99, e.g. "07" gives char 7; count is
	/// expected to be even.
	/// </summary>
	private static string PackDigits(string value, int start, int count)
	{
		StringBuilder stringBuilder = new StringBuilder();
		while (count > 0)
		{
			count -= 2;
			int high = value[start++] - 48;
			int low = value[start++] - 48;
			stringBuilder.Append((char)(high * 10 + low));
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Output chars are symbol values. 'g', 'h' and 'i' are 103 to 105, the start codes for sets A,
	/// B and C, and 'c', 'd' and 'e' are 99 to 101, the switches to C, B and A. For example,
	/// "1234AB" gives 105, 12, 34, then 100 to switch and 33 for 'A', then 34 for 'B'.
	/// </summary>
	private static string Encode(string value)
	{
		int position = 0;
		char mode = 'h';
		StringBuilder stringBuilder = new StringBuilder();
		// Empty text still yields a start B symbol, so BuildPattern has a data[0].
		if (value.Length == 0)
		{
			stringBuilder.Append('h');
			return stringBuilder.ToString();
		}
		for (int i = 0; i < value.Length; i++)
		{
			int code = value[i];
			if (code > 127)
			{
				throw new FormatException(string.Format(StringTable2.GetString2(2121598387), code));
			}
		}
		int current = value[position];
		if (IsDigits(value, position, 2))
		{
			mode = 'i';
			stringBuilder.Append(mode);
			stringBuilder.Append(PackDigits(value, position, 2));
			position += 2;
		}
		else if (current < 32)
		{
			mode = 'g';
			stringBuilder.Append(mode);
			stringBuilder.Append((char)(current + 64));
			position++;
		}
		else
		{
			stringBuilder.Append(mode);
			stringBuilder.Append((char)(current - 32));
			position++;
		}
		while (position < value.Length)
		{
			switch (mode)
			{
			case 'g':
				// Mid-text, set C is entered only for four or more digits; for a single pair the
				// switch costs as much as the packing saves.
				if (IsDigits(value, position, 4))
				{
					mode = 'i';
					stringBuilder.Append('c');
					stringBuilder.Append(PackDigits(value, position, 4));
					position += 4;
				}
				else
				{
					current = value[position++];
					// Set A has no values for chars above 95, so such a char switches to set B.
					if (current > 95)
					{
						mode = 'h';
						stringBuilder.Append('d');
						stringBuilder.Append((char)(current - 32));
					}
					else if (current < 32)
					{
						// In set A, control codes 0 to 31 take values 64 to 95.
						stringBuilder.Append((char)(current + 64));
					}
					else
					{
						stringBuilder.Append((char)(current - 32));
					}
				}
				break;
			case 'h':
				if (IsDigits(value, position, 4))
				{
					mode = 'i';
					stringBuilder.Append('c');
					stringBuilder.Append(PackDigits(value, position, 4));
					position += 4;
				}
				else
				{
					current = value[position++];
					if (current < 32)
					{
						mode = 'g';
						stringBuilder.Append('e');
						stringBuilder.Append((char)(current + 64));
					}
					else
					{
						stringBuilder.Append((char)(current - 32));
					}
				}
				break;
			case 'i':
				if (IsDigits(value, position, 2))
				{
					stringBuilder.Append(PackDigits(value, position, 2));
					position += 2;
					break;
				}
				current = value[position++];
				if (current < 32)
				{
					mode = 'g';
					stringBuilder.Append('e');
					stringBuilder.Append((char)(current + 64));
				}
				else
				{
					mode = 'h';
					stringBuilder.Append('d');
					stringBuilder.Append((char)(current - 32));
				}
				break;
			}
		}
		return stringBuilder.ToString();
	}

	private byte[] BuildPattern(string data)
	{
		int end = data.IndexOf('\uFFFF');
		if (end >= 0)
		{
			data = data.Substring(0, end);
		}
		// The check value is the start symbol plus each later value times its position, mod 103.
		// For the example, 105+12+68+300+132+170=787, and 787 mod 103 is 66.
		int checksum = data[0];
		for (int i = 1; i < data.Length; i++)
		{
			checksum += i * data[i];
		}
		checksum %= 103;
		data += (char)checksum;
		// Each symbol contributes six widths and the stop pattern seven.
		byte[] array = new byte[(data.Length + 1) * 6 + 7];
		int j;
		for (j = 0; j < data.Length; j++)
		{
			Array.Copy(patterns[data[j]], 0, array, j * 6, 6);
		}
		Array.Copy(stopPattern, 0, array, j * 6, 7);
		return array;
	}

	private Rectangle GetBounds()
	{
		// Each symbol is 11 modules wide. The +2 counts the check and stop symbols, and the extra
		// 2 modules make up the 13-module stop.
		double width = (double)(Encode(text).Length + 2) * 11.0 * moduleWidth + 2.0 * moduleWidth;
		double height = barHeight;
		return new Rectangle(0.0, 0.0, width, height, true);
	}

	/// <summary>
	/// Gets code text
	/// </summary>
	public string GetText()
	{
		return text;
	}

	public void SetText(string value)
	{
		text = value;
	}

	public void Render(XForm form)
	{
		string encoded = Encode(text);
		if (!form.GetResources().Fonts.Contains(StringTable2.GetString2(2122061259)))
		{
			form.GetResources().Fonts.hejn(StringTable2.GetString2(2122061259), StringTable2.GetString2(2122028026));
		}
		double textWidth = form.GetResources().Fonts[StringTable2.GetString2(2122061259)].heir().__nb18cdfe0a3ec6beb196d5b6e(text, 8.0);
		byte[] array = BuildPattern(encoded);
		List<Operator> list = new List<Operator>();
		list.Add(new Operators.GSave());
		list.Add(new Operators.SetGray(0.0));
		bool flag = true;
		Rectangle rectangle = GetBounds();
		// When the text is wider than the bars, the bars shift right by half the difference so
		// both stay centred.
		double x = ((rectangle.Width - textWidth >= 0.0) ? 0.0 : ((textWidth - rectangle.Width) / 2.0));
		for (int i = 0; i < array.Length; i++)
		{
			// Widths alternate bar and space, starting with a bar. Only bars become rectangles,
			// but every width advances x.
			double barWidth = (double)(int)array[i] * moduleWidth;
			if (flag)
			{
				list.Add(new Operators.Re(x, 0.0, barWidth, barHeight));
			}
			flag = !flag;
			x += barWidth;
		}
		list.Add(new Operators.Fill());
		list.Add(new Operators.SetGray(1.0));
		double textX = ((rectangle.Width - textWidth >= 0.0) ? ((rectangle.Width - textWidth) / 2.0) : 0.0);
		// A white patch 8 units high clears the bars under the text before the text is drawn in
		// black at size 8.
		list.Add(new Operators.Re(textX, 0.0, textWidth, 8.0));
		list.Add(new Operators.Fill());
		list.Add(new Operators.SetGray(0.0));
		list.Add(new Operators.BT());
		list.Add(new Operators.SelectFont(StringTable2.GetString2(2122061259), 8.0));
		list.Add(new Operators.SetTextMatrix(1.0, 0.0, 0.0, 1.0, textX, 0.0));
		list.Add(new Operators.ShowText(text));
		list.Add(new Operators.ET());
		list.Add(new Operators.GRestore());
		form.Contents.Add(list);
	}
}
