/*
 * Reads typed attribute values from a string table by name and writes attribute records into a
 * record table. Each reader gets the raw string through GetTranslation and treats null as absent.
 * On absence it returns a default, null or empty, or throws. Encode and Decode turn a matrix of
 * four-column integer rows into text and back: the text starts with the row count and run-length
 * encodes zeros. GetDecodedMatrix passes a trimmed table value to Decode.
 */
using System;

internal sealed class AttributeParser : TextResources
{
	public static bool GetBoolOrDefault(IStringTable table, string name, bool defaultValue)
	{
		string value = table.GetTranslation(name);
		if (value == null)
		{
			return defaultValue;
		}
		// Only an exact, case-sensitive match with the decoded string gives true; any other
		// present value gives false, not defaultValue.
		bool result = false;
		if (value.Equals(StringDecoder2.GetString(1581240285)))
		{
			result = true;
		}
		return result;
	}
	public static int GetIntOrDefault(IStringTable table, string name, int defaultValue)
	{
		string value = table.GetTranslation(name);
		if (value == null)
		{
			return defaultValue;
		}
		// A present but non-numeric value makes int.Parse throw a FormatException instead of
		// falling back to the default.
		return int.Parse(value);
	}
	public static int GetRequiredInt(IStringTable table, string name)
	{
		string value = table.GetTranslation(name);
		if (value == null)
		{
			throw new BuildException(StringDecoder2.GetString(1579537181) + name + StringDecoder2.GetString(1579537199));
		}
		return int.Parse(value);
	}
	public static int GetIntOrZero(IStringTable table, string name)
	{
		string value = table.GetTranslation(name);
		if (value == null)
		{
			return 0;
		}
		return int.Parse(value);
	}
	public static System.Drawing.RectangleF GetRequiredRectangle(IStringTable table, string name)
	{
		// Exactly four numbers are accepted and become, in order, the x, y, width and height of
		// the rectangle.
		double[] values = NumberListParser2.ParseDoubles(table.GetTranslation(name).Trim(), StringDecoder2.GetString(1580286848));
		if (values.Length != 4)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1579537208));
		}
		return new System.Drawing.RectangleF((float)values[0], (float)values[1], (float)values[2], (float)values[3]);
	}
	public static System.Drawing.RectangleF GetRectangleOrEmpty(IStringTable table, string name)
	{
		string value = table.GetTranslation(name);
		if (value == null)
		{
			return System.Drawing.RectangleF.Empty;
		}
		int[] values = NumberListParser2.ParseInts(value.Trim(), StringDecoder2.GetString(1580286848));
		if (values.Length != 4)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1579537387));
		}
		return new System.Drawing.RectangleF((float)values[0], (float)values[1], (float)values[2], (float)values[3]);
	}
	public static int[] GetIntArray(IStringTable table, string name)
	{
		string value = table.GetTranslation(name);
		if (value == null)
		{
			return null;
		}
		return NumberListParser2.ParseInts(value.Trim(), StringDecoder2.GetString(1580286848));
	}
	public static void WriteAttribute(RecordTable table, EndpointAddress address, string value)
	{
		table.Add(address.Origin(), address.Port(), address.FullAddress(), StringDecoder2.GetString(1579568415), value);
	}
	public static void WriteAttribute(RecordTable table, string name, string value)
	{
		// With no endpoint, an empty string goes first and the name fills both the second and
		// third positions.
		table.Add(string.Empty, name, name, StringDecoder2.GetString(1579568415), value);
	}
	/// <summary>
	/// Each non-zero cell is written after any pending zero run; one zero is written as 0, a longer
	/// run as Z plus its length. Rows {5,0,0,7} and {0,0,0,0} give 2 5 Z2 7 Z4. Only the first
	/// rowCount rows are read.
	/// </summary>
	public static string Encode(int[][] matrix, int rowCount)
	{
		int zeroRun;
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		int row, column;
		int count = rowCount;
		zeroRun = 0;
		builder.Append(count);
		for (row = 0; row < count; row++)
		{
			int value;
			int[] cells = matrix[row];
			for (column = 0; column < 4; column++)
			{
				value = cells[column];
				if (value != 0)
				{
					AppendRun(builder, zeroRun, value);
					zeroRun = 0;
				}
				else
				{
					zeroRun++;
				}
			}
		}
		// Flushes the zeros after the last non-zero cell; value 0 makes AppendValue write nothing.
		AppendRun(builder, zeroRun, 0);
		return builder.ToString();
	}
	public static string Encode(int[][] matrix)
	{
		return Encode(matrix, matrix.Length);
	}
	private static void AppendRun(System.Text.StringBuilder builder, int zeroRun, int value)
	{
		AppendZeroRun(builder, zeroRun);
		AppendValue(builder, value);
	}
	private static void AppendZeroRun(System.Text.StringBuilder builder, int zeroRun)
	{
		if (zeroRun > 0)
		{
			builder.Append(' ');
			if (zeroRun == 1)
			{
				builder.Append('0');
				return;
			}
			builder.Append('Z');
			builder.Append(zeroRun);
		}
	}
	private static void AppendValue(System.Text.StringBuilder builder, int value)
	{
		if (value != 0)
		{
			builder.Append(' ');
			builder.Append(value);
		}
	}
	public static int[][] Decode(string text)
	{
		int position;
		string[] tokens;
		int[][] matrix = null;
		if (text != null)
		{
			tokens = System.Text.RegularExpressions.Regex.Split(text, StringDecoder2.GetString(1580286848));
			if (tokens != null)
			{
				if (tokens.Length != 0)
				{
					int row, index;
					string token;
					// The first token fixes the row count; every row gets four cells that stay
					// zero unless a token sets them.
					int rowCount = int.Parse(tokens[0]);
					matrix = new int[rowCount][];
					for (row = 0; row < rowCount; row++)
					{
						matrix[row] = new int[4];
					}
					index = 1;
					int tokenCount = tokens.Length;
					position = 0;
					for (; index < tokenCount; index++)
					{
						token = tokens[index];
						// A Z token only skips positions, leaving those cells zero; any other
						// token, a lone 0 included, writes one cell and advances by one.
						if (token[0] == 'Z')
						{
							int skip = int.Parse(token.Substring(1));
							position += skip;
						}
						else
						{
							// The flat position maps to row position / 4 and column position % 4,
							// so position 6 lands in row 1, column 2.
							matrix[position / 4][position % 4] = int.Parse(token);
							position++;
						}
					}
				}
			}
		}
		return matrix;
	}
	public static int[][] GetDecodedMatrix(IStringTable table, string name)
	{
		string value = table.GetTranslation(name);
		if (value == null)
		{
			return null;
		}
		return Decode(value.Trim());
	}
}
