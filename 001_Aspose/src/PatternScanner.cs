/// <summary>
/// Scans format-pattern characters starting at index and returns a FormatOutcome value.
/// </summary>
internal sealed class PatternScanner : BaseFormatter
{
    public PatternScanner() { }

    public override int ScanRepeat(char[] chars, int index, int end, int limit, System.Text.StringBuilder output)
    {
        char current = chars[index];
        // An r or R goes to uqf with 'r' and 'y'. A '!' is rewritten in place to a backslash and
        // reported as one character. Anything else spans up to where bbrx stops.
        if (current == 'R' || current == 'r')
        {
            return FormatOutcome.ardj(this.uqf(chars, index, end, 'r', 'y'), 285212672);
        }
        if (current == '!')
        {
            chars[index] = '\\';
            return FormatOutcome.ardj(1, 805306368);
        }
        return FormatOutcome.ards(CharSkipper.bbrx(chars, index, end) - index);
    }

    public override int ScanRest(char[] chars, int index, int end, int limit, System.Text.StringBuilder output)
    {
        return FormatOutcome.ards(CharSkipper.bbrx(chars, index, end) - index);
    }
}
