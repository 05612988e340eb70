/*
 * Scans byte buffers forward, with each method moving pos in place toward an exclusive end and
 * reporting whether it consumed or balanced anything. Numbers are read as ASCII decimal digits
 * with overflow checks, and parenthesized groups are skipped with nesting and backslash escapes.
 * TrySkipArguments chains these to pass a run of groups separated by skippable bytes.
 */
using System;

internal static class ByteParser
{
    public static bool TryReadNumber(byte[] buffer, ref int pos, int end, out int number)
    {
        int num = pos;
        number = 0;
        while (pos < end && buffer[pos] >= 48 && buffer[pos] <= 57)
        {
            int num2 = buffer[pos] - 48;
            // Stops before int.MaxValue (2147483647) is passed: at 214748364 only a last digit up
            // to 7 fits. On overflow pos stays on the offending digit.
            if (number > int.MaxValue / 10)
            {
                return false;
            }

            if (number == int.MaxValue / 10 && num2 > 7)
            {
                return false;
            }

            number *= 10;
            number += num2;
            pos++;
        }

        // True only if at least one digit was read; no digits leaves pos unchanged and number 0.
        return pos > num;
    }

    public static bool TrySkipWhitespace(byte[] buffer, ref int pos, int end)
    {
        int num = pos;
        // Skips bytes for which CharClassifier.IsUnreserved holds.
        while (pos < end && CharClassifier.IsUnreserved(buffer[pos]))
        {
            pos++;
        }

        return pos > num;
    }

    public static bool TrySkipGroup(byte[] buffer, ref int pos, int end)
    {
        bool flag = false;
        int num = 1;
        // Expects pos on the opening bracket, which starting the depth at 1 accounts for.
        pos++;
        while (pos < end && num > 0)
        {
            // A backslash toggles the escape state, so a pair of backslashes cancels and only a
            // bracket after an odd run is ignored.
            if (buffer[pos] == 92)
            {
                flag = !flag;
            }
            else if (!flag)
            {
                if (buffer[pos] == 40)
                {
                    num++;
                }
                else if (buffer[pos] == 41)
                {
                    num--;
                }

                flag = false;
            }
            else
            {
                flag = false;
            }

            pos++;
        }

        // False when end comes before the brackets balance; pos is then at end.
        return num == 0;
    }

    public static bool TrySkipArguments(byte[] buffer, ref int pos, int end, bool errorOnInvalid)
    {
        TrySkipWhitespace(buffer, ref pos, end);
        while (pos < end && buffer[pos] == 40)
        {
            int num = pos;
            if (!TrySkipGroup(buffer, ref pos, end))
            {
                // The message gets the group's starting offset; without the flag false is returned
                // with pos where the scan stopped.
                if (errorOnInvalid)
                {
                    throw new ArgumentException(string.Format(StringDecoder2.GetString(1579483714), num));
                }

                return false;
            }

            TrySkipWhitespace(buffer, ref pos, end);
        }

        return true;
    }
}
