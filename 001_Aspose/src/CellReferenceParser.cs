using System;

internal sealed class CellReferenceParser
{

	public CellReferenceParser()
	{
	}

	/// <summary>
	/// Parses an A1-style reference such as "$B$12" into a zero-based row and column, so "$B$12"
	/// gives row 11 and col 1. A part that is missing stays -1.
	/// </summary>
	internal static bool TryParseReference(string region, out int row, out int col, ref bool isRowRelative, ref bool isColRelative, ref bool isRowAllRange, ref bool isColAllRange)
	{
		row = -1;
		col = -1;
		isRowRelative = false;
		isColRelative = false;
		
        if (region == null)
		{
			return false;
		}
		// Upper-casing lets ParseColumn subtract 'A' from lower-case input too.
		region = region.ToUpper();
		System.Char[] letters = region.ToCharArray();
		int start;
		int pos;
		for (pos = 0; pos < letters.Length; pos++)
		{
			if (System.Char.IsLetter(letters[pos]))
			{
				if (col != -1)
				{
					return false;
				}
				// column was already assigned
				start = pos;

				// A '$' just before the letters sets isColRelative to true, so the flag is set for
				// the anchored form.
				if (pos != 0 && letters[pos - 1] == '$')
				{
					isColRelative = true;
				}
				while (pos < letters.Length)
				{
					if (!System.Char.IsLetter(letters[pos]))
					{
						break;
					}
					pos++;
				}
				if (!ParseColumn(region.Substring(start, pos-start), out col))
				{
					return false;
					// invalid column
				}
				// Steps back one so the loop's own increment lands on the character that stopped
				// the letter scan.
				if (pos != letters.Length)
					pos--;
			}
			else if (System.Char.IsDigit(letters[pos]))
			{
				if (row != -1)
				{
					return false;
				}
				// row was already assigned
				start = pos;

				if (pos != 0 && letters[pos - 1] == '$')
				{
					isRowRelative = true;
				}

				while (pos < letters.Length)
				{
					if (!System.Char.IsDigit(letters[pos]))
					{
						break;
					}
					pos++;
				}
				// Digits are not limited in count, so a very long digit run fails to parse and
				// returns false.
				if (!int.TryParse(region.Substring(start, pos - start), out row))
				{
					return false;
				}
				row = row - 1;
				if (row > 1048575 || row < 0)
				{
					return false;
				}

				// not a valid row
				if (pos != letters.Length)
				{
					return false;
					// odd characters at the end of the region
				}
			}
			else if (letters[pos] == '$')
			{
				if (pos == letters.Length - 1)
				{
					return false;
				}
				// $ at the end of the formula
				if (pos != 0 && letters[pos - 1] == '$')
				{
					return false;
					// $$ isn't valid
				}
			}
			else
			{
				return false;
				// odd characters in the region
			}
		}
        // A reference with only a column, such as "C", covers the whole column, and one with only
        // a row covers the whole row.
        isColAllRange=(row == -1);
        isRowAllRange=col == -1;
		return true;
	}

	/// <summary>
	/// Like TryParseReference, but a reference must hold both a column and a row, so "C" alone is
	/// rejected.
	/// </summary>
	public static bool IsValidReference(string text)
	{
		if (text == null || text == string.Empty)
		{
			return false;
		}
		text = text.ToUpper();
		System.Char[] letters = text.ToCharArray();
		int pos;
		int start;
		int row = -1;
		int col = -1;
		for (pos = 0; pos < letters.Length; pos++)
		{
			if (System.Char.IsLetter(letters[pos]))
			{
				if (col != -1)
				{
					return false;
				}
				// column was already assigned
				start = pos;

				while (pos < letters.Length)
				{
					if (!System.Char.IsLetter(letters[pos]))
					{
						break;
					}
					pos++;
				}
				if (!ParseColumn(text.Substring(start, pos - start), out col))
				{
					return false;
					// invalid column
				}
				if (pos == letters.Length)
				{
					return false;
					// A cell just has a column with no row
				}
				pos--;
			}
			else if (System.Char.IsDigit(letters[pos]))
			{
				if (row != -1)
				{
					return false;
				}
				// row was already assigned
				start = pos;

				while (pos < letters.Length)
				{
					if (!System.Char.IsDigit(letters[pos]))
					{
						break;
					}
					pos++;
				}
				if (!int.TryParse(text.Substring(start, pos - start), out row))
				{
					return false;
				}
				row = row - 1;
                if (row > 1048575 || row < 0)
				{
					return false;
				}
				// row is too large

				if (pos != letters.Length)
				{
					return false;
					// odd characters at the end of the cell
				}
			}
			else if (letters[pos] == '$')
			{
				if (pos == letters.Length - 1)
				{
					return false;
				}
				// $ at the end of the cell
				if (pos != 0 && letters[pos - 1] == '$')
				{
					return false;
					// $$ isn't valid
				}
			}
			else
			{
				return false;
				// odd characters in the cell
			}
		}
		return col != -1;
	}

	/// <summary>
	/// Converts base-26 letters to a zero-based index. For example, "AB" gives 1*26+2=28, and then
	/// 27. At most three letters are read, and the result must not pass 16383, which is "XFD".
	/// </summary>
	private static bool ParseColumn(string column, out int col)
	{
		col = 0;
		
        if (column == null || column.Length > 3)
		{
			return false;
		}

        for (int i=0;i<column.Length;i++)
		{
			// char.IsLetter also accepts non-Latin letters, and these give values that the range
			// check then rejects.
			if(char.IsLetter(column[i]))
			{
				col = col * 26 + column[i] - 'A' + 1;
			}
			else 
			{
				return false;
			}
		}
		if (col > 0)
			col = col - 1;

		if (col > 16383 || col < 0)
		{
			return false;
		}
		return true;
	}
}
