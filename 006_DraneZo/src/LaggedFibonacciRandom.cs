/// <summary>
/// Produces pseudo-random integers with a subtractive lagged generator over 55 state cells held
/// modulo 2^28. Refill regenerates all the cells at once, and Advance steps index down from 54 to 0
/// before the next Refill. Seed must run before any draw, because the state array starts zeroed.
/// NextSigned scales one draw to a signed range. NextRejection tests pairs of draws with FixedLog
/// and CompareRatios, and SafeIntMath reports overflow through the shared flag.
/// </summary>
internal sealed class LaggedFibonacciRandom
{
    private Emitter3 emitter;

    private byte index;

    private int[] state = new int[55];

    private int[] powers = new int[31];

    private int[] logTable = new int[28];

    /// <summary>
    /// powers[i] ends up as 2^i for i from 0 to 30. The loop below fills logTable[13] through
    /// logTable[26] from it: i = 14 sets logTable[13] = 8192, and i = 27 sets logTable[26] = 1.
    /// </summary>
    internal LaggedFibonacciRandom(Emitter3 emitter)
    {
        this.emitter = emitter;
        powers[0] = 1;
        for (int i = 1; i <= 30; i++)
        {
            powers[i] = 2 * powers[i - 1];
        }

        logTable[0] = 93032640;
        logTable[1] = 38612034;
        logTable[2] = 17922280;
        logTable[3] = 8662214;
        logTable[4] = 4261238;
        logTable[5] = 2113709;
        logTable[6] = 1052693;
        logTable[7] = 525315;
        logTable[8] = 262400;
        logTable[9] = 131136;
        logTable[10] = 65552;
        logTable[11] = 32772;
        logTable[12] = 16385;
        for (int i = 14; i <= 27; i++)
        {
            logTable[i - 1] = powers[27 - i];
        }

        logTable[27] = 1;
    }

    /// <summary>
    /// A non-positive input emits a message with two options through the emitter and returns 0.
    /// Otherwise the value is doubled until it is at least 2^30, adjusting result and fraction at
    /// each doubling. It then repeatedly subtracts a shrinking slice, adding logTable[shift - 1]
    /// each time, and the total is divided by 8. An input of exactly 2^30 skips both loops:
    /// 1302456860 + 6581195 / 65536 = 1302456960, and dividing by 8 gives 162807120.
    /// </summary>
    private int FixedLog(int value)
    {
        if (value <= 0)
        {
            this.emitter.BeginMessage(StringTable5.Lookup(-843658486)).AppendValue(value).AppendText(StringTable5.Lookup(-843658458));
            this.emitter.AddOption(StringTable5.Lookup(-843658440), true).AddOption(StringTable5.Lookup(-843658255), false).EmitStatement();
            return 0;
        }

        int result = 1302456860;
        int fraction = 6581195;
        while (value < 1073741824)
        {
            value += value;
            result = result - 93032639;
            fraction = fraction - 48782;
        }

        result = result + (fraction / 65536);
        int shift = 2;
        while (value > 1073741828)
        {
            fraction = (((value - 1) / powers[shift]) + 1);
            while (value < 1073741824 + fraction)
            {
                fraction = ((fraction + 1) / 2);
                shift = shift + 1;
            }

            result = result + logTable[shift - 1];
            value -= fraction;
        }

        return result / 8;
    }

    /// <summary>
    /// Returns -1, 0 or 1 as leftNum * leftDen is less than, equal to or greater than rightNum *
    /// rightDen, without forming either product. For (3, 4, 2, 5), which compares 12 with 10, the
    /// quotients are 0 and 0 and the remainders 3 and 2. The next pass compares 4 * 3 with 5 * 2,
    /// gets quotients 2 and 1, and returns 1.
    /// </summary>
    private int CompareRatios(int leftNum, int leftDen, int rightNum, int rightDen)
    {
        if (leftNum < 0)
        {
            leftNum = -leftNum;
            leftDen = -leftDen;
        }

        if (rightNum < 0)
        {
            rightNum = -rightNum;
            rightDen = -rightDen;
        }

        if (rightDen <= 0)
        {
            if (leftDen >= 0)
            {
                if (leftNum != 0 && leftDen != 0 || rightNum != 0 && rightDen != 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            if (rightDen == 0)
            {
                if (leftNum != 0)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }

            // Both denominators are negative here. Comparing leftNum * leftDen with rightNum *
            // rightDen is the same as comparing rightNum * (-rightDen) with leftNum * (-leftDen).
            // So the sides swap with their denominators negated, giving the loop positive
            // denominators.
            int swap = leftNum;
            leftNum = rightNum;
            rightNum = swap;
            swap = -leftDen;
            leftDen = -rightDen;
            rightDen = swap;
        }
        else if (leftDen <= 0)
        {
            if (leftDen < 0 && leftNum > 0)
            {
                return -1;
            }

            if (rightNum != 0)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        while (true)
        {
            int leftPart = leftNum / rightDen;
            int rightPart = rightNum / leftDen;
            if (leftPart != rightPart)
            {
                if (leftPart <= rightPart)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }

            leftPart = leftNum % rightDen;
            rightPart = rightNum % leftDen;
            if (rightPart == 0)
            {
                if (leftPart != 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            if (leftPart == 0)
            {
                return -1;
            }

            leftNum = leftDen;
            leftDen = leftPart;
            rightNum = rightDen;
            rightDen = rightPart;
        }
    }

    /// <summary>
    /// At index 0 this refills, which resets index to 54 so state[54] is read next. Each batch of
    /// 55 values is therefore read from the top down.
    /// </summary>
    private void Advance()
    {
        if (0 == this.index)
        {
            Refill();
            return;
        }

        index -= 1;
    }

    /// <summary>
    /// Each cell becomes itself minus the cell 31 ahead (the first 24 cells) or 24 behind (the
    /// rest), wrapped into 0..2^28-1. The second loop reads cells the first loop has already
    /// updated.
    /// </summary>
    private void Refill()
    {
        for (byte i = 0; i <= 23; i++)
        {
            int diff = this.state[i] - this.state[(int)(i + 31)];
            if (diff < 0)
            {
                diff += 268435456;
            }

            state[(int)i] = diff;
        }

        for (byte i = 24; i <= 54; i++)
        {
            int diff = this.state[i] - this.state[(int)(i - 24)];
            if (diff < 0)
            {
                diff += 268435456;
            }

            state[(int)i] = diff;
        }

        index = 54;
    }

    internal void Seed(int seed)
    {
        // Math.Abs throws OverflowException for int.MinValue. Other seeds are halved until they
        // are below 2^28.
        int value = System.Math.Abs(seed);
        while (value >= 268435456)
        {
            value /= 2;
        }

        int previous = 1;
        for (byte i = 0; i <= 54; i++)
        {
            int temp = previous;
            previous = value - previous;
            value = temp;
            if (previous < 0)
            {
                previous += 268435456;
            }

            // 21 and 55 share no factor, so (i * 21) % 55 visits every cell exactly once: 0, 21,
            // 42, 8 and so on.
            this.state[(i * 21) % 55] = value;
        }

        this.Refill();
        this.Refill();
        this.Refill();
    }

    internal int NextSigned(int range, ref bool overflow)
    {
        this.Advance();
        int result = SafeIntMath.SqrtChecked(System.Math.Abs(range), this.state[(int)index], ref overflow);
        if (result != System.Math.Abs(range))
        {
            if (range <= 0)
            {
                return -result;
            }

            return result;
        }

        return 0;
    }

    internal int NextRejection(ref bool overflow)
    {
        int candidate;
        while (true)
        {
            this.Advance();
            candidate = SafeIntMath.SqrtChecked(112429, state[(int)index] - 134217728, ref overflow);
            this.Advance();
            int divisor = this.state[(int)index];
            // This test also rejects a zero divisor, so DivChecked never divides by zero and
            // FixedLog never takes its error branch.
            if (System.Math.Abs(candidate) < divisor)
            {
                candidate = SafeIntMath.DivChecked(candidate, divisor, ref overflow);
                int threshold = 139548960 - this.FixedLog(divisor);
                if (this.CompareRatios(1024, threshold, candidate, candidate) >= 0)
                {
                    break;
                }
            }
        }

        return candidate;
    }
}
