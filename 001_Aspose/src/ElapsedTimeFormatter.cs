/*
 * Splits a number-format pattern into tokens for elapsed-time formats. Each call returns a
 * FormatOutcome value carrying how many characters the token spans and, for recognised date or
 * time letters, a numeric token code. ParseDateToken measures the Latin letters y, m, d, h, s and
 * bracketed sections itself and hands the non-ASCII counterpart letters to uqg. ParseDateCharacter
 * does the reverse: it measures those counterparts and 'c' itself and hands the Latin letters to
 * uqh. Any other character is returned as a literal span ending where CharSkipper.bbrx stops. The
 * instance keeps one flag between calls, so tokens must be fed in pattern order.
 */
using System.Text;

internal sealed class ElapsedTimeFormatter : BaseFormatter
{
    /// <summary>
    /// Set when an h or s token is read, and cleared after the next m/M token whose result ardl
    /// accepts. It is passed to uqe, so an m/M run that follows an hour or second token is
    /// classified differently from one that does not.
    /// </summary>
    private bool afterHoursOrSeconds;

    public ElapsedTimeFormatter()
    {
    }

    /// <summary>
    /// Maps the character at start to a token. The five non-ASCII letters each pass themselves and
    /// their Latin partner to uqe with a fixed code. 'c' or 'C' counts a run through uqf with 's'
    /// as partner and takes the same code as seconds in ParseDateToken. Latin date letters go to
    /// uqh.
    /// </summary>
    public override int ParseDateCharacter(char[] chars, int start, int end, int index, StringBuilder builder)
    {
        switch (chars[start])
        {
            case '\u0413':
                return FormatOutcome.ardj(uqe(chars, start, end, '\u0413', 'y'), 285212672);
            case '\u041c':
                return FormatOutcome.ardj(uqe(chars, start, end, '\u041c', 'm'), 301989888);
            case '\u0414':
                return FormatOutcome.ardj(uqe(chars, start, end, '\u0414', 'd'), 318767104);
            case '\u0447':
                return FormatOutcome.ardj(uqe(chars, start, end, '\u0447', 'h'), 419430400);
            case '\u043c':
                return FormatOutcome.ardj(uqe(chars, start, end, '\u043c', 'M'), 436207616);
            case 'C':
            case 'c':
                // Both cases pass lowercase 'c', so the casing of the pattern letter does not
                // reach uqf.
                return FormatOutcome.ardj(uqf(chars, start, end, 'c', 's'), 452984832);
            default:
                switch (chars[start])
                {
                    case 'D':
                    case 'H':
                    case 'M':
                    case 'S':
                    case 'Y':
                    case 'd':
                    case 'h':
                    case 'm':
                    case 's':
                    case 'y':
                        return uqh(chars, start, end, index, builder);
                    default:
                        // The outcome length is the distance from start to the index bbrx returns,
                        // so it covers the literal span rather than giving an absolute position.
                        return FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
                }
        }
    }

    /// <summary>
    /// Reads one token beginning at start; end is exclusive, since the bracket scan stops before
    /// it. Unlike ParseDateCharacter, the Latin letters are measured here and the non-ASCII letters
    /// go to uqg. h and s tokens also update afterHoursOrSeconds as a side effect.
    /// </summary>
    public override int ParseDateToken(char[] chars, int start, int end, int index, StringBuilder builder)
    {
        char current = chars[start];
        switch (current)
        {
            case '[':
            {
                bool hasMinutes = false;
                for (int pos = start + 1; pos < end; pos++)
                {
                    char ch = chars[pos];
                    // 'M' and 'm' both leave the switch and reach the minutes marking below. Every
                    // other character, including 'h', hits continue and is skipped.
                    switch (ch)
                    {
                        case 'M':
                            break;
                        case ']':
                            if (hasMinutes)
                            {
                                return FormatOutcome.ardj(pos - start + 1, 436207616);
                            }
                            return FormatOutcome.ards(pos - start + 1);
                        default:
                            if (ch != 'm')
                            {
                                continue;
                            }
                            break;
                    }

                    hasMinutes = true;
                    // Jumps past the run that uqf measured. Subtracting one offsets the loop's own
                    // pos++, so the next character examined is the one right after the run.
                    pos += uqf(chars, pos, end, 'm', '\u043c') - 1;
                    continue;
                }
                // No ']' was found before end, so the whole remainder from start to end is
                // consumed. It is still tagged with the minutes code if an m was seen.
                if (hasMinutes)
                {
                    return FormatOutcome.ardj(end - start, 436207616);
                }
                return FormatOutcome.ards(end - start);
            }
            case 'Y':
            case 'y':
                return FormatOutcome.ardj(uqf(chars, start, end, 'y', '\u0413'), 285212672);
            case 'M':
            case 'm':
            {
                // The flag lets uqe classify the run by context. It is cleared only when ardl
                // accepts the result, so a rejected m/M leaves it set for the next one.
                int result = uqe(chars, start, end, '\u041c', '\u043c', afterHoursOrSeconds);
                if (afterHoursOrSeconds && FormatOutcome.ardl(result))
                {
                    afterHoursOrSeconds = false;
                }
                return result;
            }
            case 'D':
            case 'd':
                return FormatOutcome.ardj(uqf(chars, start, end, 'd', '\u0414'), 318767104);
            case 'H':
            case 'h':
                // Setting the flag before returning means a following m/M token sees the hour
                // context; the seconds case below does the same.
                afterHoursOrSeconds = true;
                return FormatOutcome.ardj(uqf(chars, start, end, 'h', '\u0447'), 419430400);
            case 'S':
            case 's':
                afterHoursOrSeconds = true;
                // Seconds return the seconds code, 452984832.
                return FormatOutcome.ardj(uqf(chars, start, end, 's', 'c'), 452984832);
            // These letters are not measured here; uqg gets the same arguments, including index
            // and builder.
            case '\u043c':
            case '\u0447':
            case '\u0413':
            case '\u0414':
            case '\u041c':
                return uqg(chars, start, end, index, builder);
            default:
                switch (chars[start])
                {
                    case 'c':
                    case 'C':
                        // 'c' reaches this point only through the inner switch, because the outer
                        // one has no case for it. It is then handed to uqh.
                        return uqh(chars, start, end, index, builder);
                    default:
                        return FormatOutcome.ards(CharSkipper.bbrx(chars, start, end) - start);
                }
        }
    }
}
