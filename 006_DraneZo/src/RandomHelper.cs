/*
 * Draws values from the platform cryptographic generator, creating and disposing a new generator
 * on every call. Double results scale a 32-bit unsigned sample into a fraction below 1.
 */
using System;
using System.Security.Cryptography;

/// <summary>
/// Generates random values to be used instead of Random class.
/// </summary>
internal sealed class RandomHelper
{
    public static double NextScaled(int a)
    {
        byte[] b = new byte[4];
        RandomNumberGenerator c = RandomNumberGenerator.Create();

        c.GetBytes(b);
        c.Dispose();
        uint d = BitConverter.ToUInt32(b, 0);

        // When d is 0 the fraction is 1 / uint.MaxValue, and when d is uint.MaxValue it is
        // (MaxValue - 1) / MaxValue, so it stays in [0, 1). For example, a = 10 with a fraction of
        // 0.55 gives 5.5.
        double fraction = Math.Abs(d - 1d) / uint.MaxValue;
        return a * fraction;
    }

    public static double NextRange(int a, int b)
    {
        byte[] c = new byte[4];
        RandomNumberGenerator d = RandomNumberGenerator.Create();

        d.GetBytes(c);
        d.Dispose();
        uint e = BitConverter.ToUInt32(c, 0);

        double fraction = Math.Abs(e - 1d) / uint.MaxValue;
        // Example: a = 5, b = 15 and a fraction of 0.25 give 5 + 2.5 = 7.5. When b is below a, the
        // result moves downward from a.
        double f = (b - a) * fraction;
        return (a + f);
    }

    public static int NextInt(int a)
    {
        int b = a;
        // The cast truncates toward zero, so 5.5 becomes 5, and a positive a yields 0 up to a - 1.
        return (Int32)NextScaled(b);
    }

    public static int NextIntRange(int a, int b)
    {
        int c = a;
        int d = b;
        return (int)NextRange(c, d);
    }

    public static byte[] NextBytes(int a)
    {
        byte[] b = new byte[a];
        RandomNumberGenerator c = RandomNumberGenerator.Create();

        c.GetBytes(b);
        c.Dispose();
        return (b);
    }
}
