using System;

//Version of Random specific to our requirements
internal sealed class ThreadSafeRandom : Random
{
    private static readonly long Mask = 4294967295L;
    private long seed;

    //Object for locking
    private Object syncRoot = new Object();

    public ThreadSafeRandom(int a)
    {
        SetSeed(a);
    }

    /// <summary>
    /// Sets seed
    /// </summary>
    /// <param name="a">The seed</param>
    public void SetSeed(int a)
    {

        lock (syncRoot)
        {
            // The state is XORed with the constant and kept to the low 32 bits. GetSeed XORs it
            // back, so it returns the value last passed here.
            seed = (a^0x5DEECE66DL) & Mask;
        }
    }

    /// <summary>
    /// Returns seed
    /// </summary>
    public int GetSeed()
    {
        lock (syncRoot)
        {
            return (int)(seed ^ 0x5DEECE66DL);
        }
    }

    /// <summary>
    /// Calculates the next value from the given number of bits
    /// </summary>
    /// <param name="a">Number of bits</param>
    public override int Next(int a)
    {
        lock (syncRoot)
        {
            seed = (seed * 0x5DEECE66DL + 0xBL) & Mask;
            // The top a bits of the 32-bit state are returned. For example, a = 8 gives a value
            // from 0 to 255.
            return (int)(seed >> (32 - a));
        }
    }
}
