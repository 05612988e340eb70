/// <summary>
/// Produces pseudo-random integers from a 55-word state that is updated by subtraction modulo 2^28.
/// Seed fills the state and stirs it three times; until then the state is all zero, and subtracting
/// zeros keeps it that way. Advance hands out words from index 54 down to 0 and refills the state
/// when it runs out. NextRandomValue retries its draws until a test built from Log and
/// CompareProducts accepts one. Overflow from the fixed-point helpers is reported through the ref
/// flag.
/// </summary>
internal sealed class SubtractiveRandom
{
    private ScriptDecompiler script;

    /// <summary>
    /// Index of the word last handed out; Advance counts it down and Refill resets it to 54.
    /// </summary>
    private byte position;

    private int[] state = new int[55];

    private int[] powersOfTwo = new int[31];

    private int[] logTable = new int[28];

    internal SubtractiveRandom(ScriptDecompiler script)
    {
        this.script = script;
        powersOfTwo[0] = 1;
        for (int i = 1; i <= 30; i++)
        {
            powersOfTwo[i] = 2 * powersOfTwo[i - 1];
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
        // Entries 13 through 26 get powers of two, running from 2^13 down to 2^0.
        for (int j = 14; j <= 27; j++)
        {
            logTable[j - 1] = powersOfTwo[27 - j];
        }
        logTable[27] = 1;
    }

    private int Log(int value)
    {
        int result;
        // Non-positive input writes a diagnostic statement through the script and yields 0.
        if (value <= 0)
        {
            script.BeginStatement(StringDecoder2.GetString(1579637868)).AppendInt(value).AppendText(StringDecoder2.GetString(1579637880));
            script.AddLine(StringDecoder2.GetString(1579637790), true).AddLine(StringDecoder2.GetString(1579637959), false).FinishStatement();
            result = 0;
        }
        else
        {
            int num = 1302456860;
            int num2 = 6581195;
            // Doubling the value until it reaches 2^30 normalizes it, and each doubling takes
            // fixed amounts off both accumulators.
            while (value < 1073741824)
            {
                value += value;
                num -= 93032639;
                num2 -= 48782;
            }
            num += num2 / 65536;
            int num3 = 2;
            // Each pass removes a slice num2 from the value and adds the table entry for that
            // slice's size. The loop stops once the value is within 4 of 2^30.
            while (value > 1073741828)
            {
                num2 = ((value - 1) / powersOfTwo[num3] + 1);
                while (value < 1073741824 + num2)
                {
                    num2 = ((num2 + 1) / 2);
                    num3++;
                }
                num += logTable[num3 - 1];
                value -= num2;
            }
            result = num / 8;
        }
        return result;
    }

    /// <summary>
    /// Returns the sign of a*b minus c*d without forming either product. Flipping both signs of a
    /// pair first makes a and c non-negative and leaves each product unchanged.
    /// </summary>
    private int CompareProducts(int a, int b, int c, int d)
    {
        if (a < 0)
        {
            a = -a;
            b = -b;
        }
        if (c < 0)
        {
            c = -c;
            d = -d;
        }
        // Sign cases settle early. When a*b ≥ 0 ≥ c*d the result is 1 unless both are zero. When
        // both products are negative, the pairs are swapped and negated, which reverses the
        // comparison into one of positives.
        if (d <= 0)
        {
            if (b >= 0)
            {
                return ((a == 0 || b == 0) && (c == 0 || d == 0)) ? 0 : 1;
            }
            if (d == 0)
            {
                return (a == 0) ? 0 : (-1);
            }
            int num = a;
            a = c;
            c = num;
            num = -b;
            b = -d;
            d = num;
        }
        else if (b <= 0)
        {
            if (b < 0 && a > 0)
            {
                return -1;
            }
            return (c == 0) ? 0 : (-1);
        }
        while (true)
        {
            // With b and d positive, compares a/d with c/b by continued-fraction steps. Example
            // (2,3,1,5): quotients 0 and 0 tie, remainders 2 and 1 give (3,2,5,1), then 3 > 2
            // returns 1, since 6 > 5.
            int num = a / d;
            int num2 = c / b;
            if (num != num2)
            {
                return (num > num2) ? 1 : (-1);
            }
            num = a % d;
            num2 = c % b;
            if (num2 == 0)
            {
                return (num == 0) ? 0 : 1;
            }
            if (num == 0)
            {
                return -1;
            }
            a = b;
            b = num;
            c = d;
            d = num2;
        }
    }

    private void Advance()
    {
        if (position == 0)
        {
            Refill();
        }
        else
        {
            position--;
        }
    }

    private void Refill()
    {
        for (byte b = 0; b <= 23; b = (byte)(b + 1))
        {
            // Adding 2^28 to a negative difference keeps every word in the range 0 to 2^28 - 1.
            int num = state[b] - state[b + 31];
            if (num < 0)
            {
                num += 268435456;
            }
            state[b] = num;
        }
        // This pass subtracts words the first loop already updated, so the two loops must run in
        // this order.
        for (byte b = 24; b <= 54; b = (byte)(b + 1))
        {
            int num2 = state[b] - state[b - 24];
            if (num2 < 0)
            {
                num2 += 268435456;
            }
            state[b] = num2;
        }
        position = 54;
    }

    internal void Seed(int seed)
    {
        int num = global::System.Math.Abs(seed);
        while (num >= 268435456)
        {
            num /= 2;
        }
        int num2 = 1;
        for (byte b = 0; b <= 54; b = (byte)(b + 1))
        {
            int num3 = num2;
            num2 = num - num2;
            num = num3;
            if (num2 < 0)
            {
                num2 += 268435456;
            }
            // Because 21 and 55 share no factor, b*21 % 55 visits every index exactly once.
            state[b * 21 % 55] = num;
        }
        Refill();
        Refill();
        Refill();
    }

    internal int NextScaled(int limit, ref bool overflow)
    {
        Advance();
        int num = FixedPointMath.FixedPointDivide(global::System.Math.Abs(limit), state[position], ref overflow);
        // A result equal to the absolute limit becomes 0; otherwise the sign of limit is restored.
        return (num != global::System.Math.Abs(limit)) ? ((limit > 0) ? num : (-num)) : 0;
    }

    internal int NextRandomValue(ref bool overflow)
    {
        int num;
        while (true)
        {
            Advance();
            num = FixedPointMath.FixedPointDivide(112429, state[position] - 134217728, ref overflow);
            Advance();
            int num2 = state[position];
            if (global::System.Math.Abs(num) >= num2)
            {
                continue;
            }
            num = FixedPointMath.ReciprocalDivide(num, num2, ref overflow);
            int bound = 139548960 - Log(num2);
            // A candidate is accepted when 1024 * bound is at least num squared; otherwise two new
            // words are drawn.
            if (CompareProducts(1024, bound, num, num) >= 0)
            {
                break;
            }
        }
        return num;
    }
}
