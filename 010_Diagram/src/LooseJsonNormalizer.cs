using System;
using System.Text;

/// <summary>
/// Normalizes loosely written JSON text by quoting its keys and values.
/// </summary>
internal sealed class LooseJsonNormalizer
{
	public LooseJsonNormalizer()
	{
	}

	public static string NormalizeJson(string ShapeText)
	{
		// Null, empty and whitespace-only input come back unchanged.
		if (string.IsNullOrEmpty(ShapeText) || ShapeText.Trim().Length == 0)
			return ShapeText;

		int pos = 0;
		StringBuilder strbuilder = new StringBuilder();
		string subStr;
		char quotationMark = '\"';
		bool quotationOpen = false, slashInQuotation = false;
		int strLength = ShapeText.Length;
		//Skip spaces.
		for (; pos < strLength && char.IsWhiteSpace(ShapeText[pos]); pos++) ;

		// initial whitespaces are omitted
		if (pos < strLength && ShapeText[pos] == '{')
		{
			strbuilder.Append('{');
			pos++;
		}

		while (pos < strLength)
		{
			char readChar = ShapeText[pos];
			if (quotationOpen)
			{
				//Within '' or "".
				strbuilder.Append(!slashInQuotation && readChar == quotationMark ? '\"' : readChar);
				// A backslash escapes exactly the next character, so an escaped quote does not
				// close the string.
				if (slashInQuotation)
				{
					//this char preceeded by a slash.
					slashInQuotation = false;
				}
				else if (readChar == '\\')
				{
					slashInQuotation = true;
				}
				//Exiting '' or "".
				else if (readChar == quotationMark)
				{
					quotationOpen = false;
				}
				pos++;
			}//if
			else if (readChar == '\'' || readChar == '\"')
			{
				//Entering '' or "".
				quotationOpen = true;
				quotationMark = readChar;
				// Single-quoted strings are opened with a double quote; the closing mark is written
				// as a double quote too.
				strbuilder.Append('\"');
				pos++;
			}
			else
			{
				//Counting of {} and [] brackets
				int count = 0;
				int startPos, endPos;
				if (readChar == ':')
				{
					strbuilder.Append(':');
					pos++;

					//Skip spaces.
					for (; pos < strLength && char.IsWhiteSpace(ShapeText[pos]); pos++) ;

					if (pos >= strLength)
						//stop if no characters anymore
						break;
					startPos = pos;
					count = 0;
					char quote;
					// Scans the value up to a comma or closing brace at nesting depth zero,
					// skipping quoted runs so commas inside them do not end the value. Example: in
					// a: [1,2], b the value is "[1,2]".
					while (pos < strLength)
					{
						char ch = ShapeText[pos];

						if (ch == '"' || ch == '\'')
						{
							quote = ch;

							pos++;

							//skip all that is between ' or "
							while ((pos < strLength) && (ShapeText[pos] != quote || ShapeText[pos - 1] == '\\'))
							{
								pos++;
							}

						}
						else if (ch == '{' || ch == '[')
						{
							count++;
						}
						else if (ch == '}' || ch == ']')
						{
							count--;
						}

						// count can go negative on the object's own closing brace, which also ends
						// the value.
						if ((count <= 0 && ch == ',') || (count < 0 && ch == '}'))
							break;

						pos++;
					}
					endPos = pos;
					subStr = ShapeText.Substring(startPos, (endPos) - (startPos)).Trim();
					// An empty value is replaced with a keyword constant.
					if (string.IsNullOrEmpty(subStr))
						strbuilder.Append(StringTable.GetString2(-231372777));
					else if (subStr.StartsWith(StringTable.GetString2(-231433990)) || subStr.StartsWith(StringTable.GetString2(-231416130)))
						strbuilder.Append("\"" + subStr.Substring(1, subStr.Length - 2) + "\"");
					else if (IsKeyWord(subStr))
					{
						strbuilder.Append(subStr);
					}
					else if (DataConversionHelper.IsNumericString(subStr))
						strbuilder.Append("\"" + subStr + "\"");
					else
					{
						strbuilder.Append("\"" + subStr + "\"");
					}

				}//if
				else if (!quotationOpen && (char.IsLetter(readChar) || (readChar == '_')))
				{
					//Avoid ruining any keywords by surrounding them with quotes.
					startPos = pos;
					// Bare keys may contain letters, digits, underscores and hyphens.
					while (pos < strLength && (char.IsLetterOrDigit(ShapeText[pos]) || ShapeText[pos] == '_' || ShapeText[pos] == '-'))
					{
						pos++;
					}
					endPos = pos;
					subStr = ShapeText.Substring(startPos, (endPos) - (startPos));
					strbuilder.Append("\"" + subStr + "\"");
				}//if
				else
				{
					//The only remaining type of character left.  Just copy it over.
					strbuilder.Append(readChar);
					pos++;
				}

			}//else
		}//while

		return strbuilder.ToString();

	}

	private static bool IsKeyWord(string value)
	{
		if (value == StringTable.GetString2(-231429954) || value == StringTable.GetString2(-231345144) || value == StringTable.GetString2(-231372777))
		{
			return true;
		}
		return false;

	}
}
