/*
 * Expands one code, selected by the letter in code[1], and appends the result to the writer's
 * acfl. It sets the writer's currentSection and cuts the consumed characters from the front of
 * code. Fixed codes consume two characters, and page codes may also consume a signed offset. 'G'
 * and unknown letters leave code untouched. Every path returns BreakAction.Continue.
 */
using System;
using System.Globalization;
using System.IO;



internal sealed class HeaderFooterCodeParser : PathResolverBase
{
	public HeaderFooterCodeParser(HeaderFooterWriter writer)
	{
		this.resolverContext = writer;
	}

	public override BreakAction ResolvePath(ref string code)
	{
		// Too short to hold a letter, so the whole remainder is dropped.
		if (code.Length < 2)
		{
			code = string.Empty;
			return BreakAction.Continue;
		}
		char kind = code[1];
		string timeFormat;
		switch (kind)
		{
		case '&':
			this.resolverContext.acfl += StringTable.xjd(-301358165);
			this.resolverContext.currentSection = this.resolverContext.acfe;
			break;
		case 'D':
		{
			// Formats the current local time with number format 14 from the workbook settings.
			DateTime now = DateTime.Now;
			this.resolverContext.acfl += this.resolverContext.Sheet.cizr().Settings.ciwy().xoo(14, now).brtp();
			this.resolverContext.currentSection = this.resolverContext.acfe;
			break;
		}
		case 'F':
			// Only the file-name part of FileName is appended, and any exception is swallowed, so
			// a failure adds no text.
			try
			{
				this.resolverContext.acfl += Path.GetFileName(this.resolverContext.Sheet.cizr().FileName);
			}
			catch
			{
			}
			this.resolverContext.currentSection = this.resolverContext.acfe;
			break;
		case 'G':
			// Changes section without trimming code.
			this.resolverContext.currentSection = this.resolverContext.SheetNameSection;
			return BreakAction.Continue;
		case 'T':
		{
			ChartFormat format = this.resolverContext.Sheet.cizr().Settings.ciwy();
			// The time format is cut before its last colon, so it must contain a colon or
			// Substring gets -1 and throws. A table suffix is added when xoy().wha() is true.
			timeFormat = format.xor(21);
			timeFormat = timeFormat.Substring(0, timeFormat.LastIndexOf(':'));
			if (format.xoy().wha())
			{
				timeFormat += StringTable.xjd(-301174627);
			}
			DateTime now2 = DateTime.Now;
			this.resolverContext.acfl += format.xoo(timeFormat, now2, true).brtp();
			this.resolverContext.currentSection = this.resolverContext.acfe;
			break;
		}
		case 'Z':
			// Any exception from cisx() is swallowed, so a failure adds no text.
			try
			{
				this.resolverContext.acfl += this.resolverContext.Sheet.cizr().cisx();
			}
			catch
			{
			}
			this.resolverContext.currentSection = this.resolverContext.acfe;
			break;
		case 'A':
			this.resolverContext.acfl += this.resolverContext.Sheet.Name;
			this.resolverContext.currentSection = this.resolverContext.acfe;
			break;
		case 'N':
		case 'P':
		{
			int offset = 0;
			// 'P' reads acfo and 'N' reads PageCount.
			int pageValue = (kind == 'P') ? this.resolverContext.acfo : this.resolverContext.PageCount;
			int index = 2;
			// A doubled sign, as in "&P++", appends the number and then one literal sign
			// character, consuming four characters.
			if (code.Length > 3 && ((code[index] == '+' && code[index + 1] == '+') || (code[index] == '-' && code[index + 1] == '-')))
			{
				this.resolverContext.acfl += (pageValue + offset).ToString();
				this.resolverContext.acfl += code[index].ToString();
				this.resolverContext.currentSection = this.resolverContext.acfe;
				code = code.Substring(index + 2);
				return BreakAction.Continue;
			}
			// Traces: "&P+3" scans to index 4 and parses "+3" as 3, then code becomes empty. For
			// "&P-x" no digit follows, so offset stays 0 and code keeps "x". A digit run too long
			// for int makes int.Parse throw OverflowException.
			if (code.Length > 2 && (code[index] == '+' || code[index] == '-'))
			{
				index++;
				if (code.Length > 3)
				{
					while (index < code.Length && char.IsDigit(code[index]))
					{
						index++;
					}
					if (index > 3)
					{
						offset = int.Parse(code.Substring(2, index - 2), NumberStyles.Integer);
					}
				}
			}
			this.resolverContext.acfl += (pageValue + offset).ToString();
			this.resolverContext.currentSection = this.resolverContext.acfe;
			code = code.Substring(index);
			return BreakAction.Continue;
		}
		default:
			// Any pending text is emitted as a font run before switching to section acfi.
			if (this.resolverContext.acfl != null && this.resolverContext.acfl.Length > 0)
			{
				this.resolverContext.EmitFontRun();
			}
			this.resolverContext.currentSection = this.resolverContext.acfi;
			return BreakAction.Continue;
		}
		// Codes that break out of the switch consume exactly the two code characters.
		code = code.Substring(2);
		return BreakAction.Continue;
	}
}
