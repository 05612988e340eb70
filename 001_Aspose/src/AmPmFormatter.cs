/*
 * Classifies the character at a given index of a char array as an opening or closing format token,
 * and returns an outcome that FormatOutcome builds from a two-letter match, a quoted-string parse
 * or a skipped run.
 */
using System.Text;

internal sealed class AmPmFormatter : BaseFormatter
{
	public AmPmFormatter()
	{
	}

	public override int ParseOpenToken(char[] src, int slotIndex, int end, int valLen, StringBuilder val)
	{
		switch (src[slotIndex])
		{
		case 'A':
		case 'a':
			// Each opening pair is the reverse of a closing pair and carries the same code: a then
			// y here, y then a in ParseCloseToken.
			return FormatOutcome.Create(ParseRepeatedCharIgnoreCase(src, slotIndex, end, 'a', 'y'), 285212672);
		case 'G':
		case 'g':
			return FormatOutcome.Create(ParseRepeatedCharIgnoreCase(src, slotIndex, end, 'g', 'd'), 318767104);
		case 'D':
		case 'd':
		case 'Y':
		case 'y':
			return ParseQuotedStringIgnoreCase(src, slotIndex, end, valLen, val);
		default:
			// Any other character is skipped; the skip length is the run's end index minus the
			// start index.
			return FormatOutcome.Skip(CharSkipper.SkipRun(src, slotIndex, end) - slotIndex);
		}
	}

	public override int ParseCloseToken(char[] src, int slotIndex, int end, int valLen, StringBuilder val)
	{
		switch (src[slotIndex])
		{
		case 'Y':
		case 'y':
			return FormatOutcome.Create(ParseRepeatedCharIgnoreCase(src, slotIndex, end, 'y', 'a'), 285212672);
		case 'D':
		case 'd':
			return FormatOutcome.Create(ParseRepeatedCharIgnoreCase(src, slotIndex, end, 'd', 'g'), 318767104);
		case 'G':
		case 'g':
			return FormatOutcome.Create(ParseRepeatedCharIgnoreCase(src, slotIndex, end, 'g', 'x'), 335544320);
		default:
			return FormatOutcome.Skip(CharSkipper.SkipRun(src, slotIndex, end) - slotIndex);
		case 'A':
		case 'a':
			return ParseQuotedStringIgnoreCase(src, slotIndex, end, valLen, val);
		}
	}
}
