/// <summary>
/// Generates a byte stream from an IByteStream used as a digest, where WriteBytes feeds input and
/// ReadBytes(buffer, 0) finishes into the buffer. Seed material is mixed into the seed buffer.
/// Output bytes come from the state buffer, which is refreshed by hashing a counter, the previous
/// state and the seed. The seed is itself re-hashed with its own counter on every tenth state
/// counter value. Public methods lock the instance so concurrent callers do not interleave digest
/// input.
/// </summary>
internal sealed class CounterModeStream3 : hvi
{
    private long stateCounter;
    private long seedCounter;
    private IByteStream digest;

    private byte[] state;

    private byte[] seed;

    /// <summary>
    /// Both buffers take their length from c.Position(), and both counters start at 1.
    /// </summary>
    public CounterModeStream3(IByteStream c)
    {
        digest = c;
        seed = new byte[c.Position()];
        seedCounter = 1L;
        state = new byte[c.Position()];
        stateCounter = 1L;
    }

    public void UpdateWithBytes(byte[] c)
    {
        lock (this)
        {
            // The caller's bytes are fed only when ArrayCopier.acrt returns false for them. The
            // seed is re-hashed either way.
            if (!ArrayCopier.acrt(c))
            {
                DigestUpdate(c);
            }

            DigestUpdate(seed);
            DigestDoFinal(seed);
        }
    }

    public void UpdateWithLong(long c)
    {
        lock (this)
        {
            DigestUpdate(c);
            DigestUpdate(seed);
            DigestDoFinal(seed);
        }
    }

    public void GetKeyStream(byte[] c)
    {
        FillKeyStream(c, 0, c.Length);
    }

    public void FillKeyStream(byte[] c, int e, int g)
    {
        lock (this)
        {
            // Every call refreshes the state first, so bytes left in the previous state are never
            // handed out. Example: with a 32-byte state and g=40, there are two refreshes, 32
            // bytes are used and then 8, and the remaining 24 are dropped.
            int i = 0;
            GenerateState();
            int num = e + g;
            for (int j = e; j < num; j++)
            {
                if (i == state.Length)
                {
                    GenerateState();
                    i = 0;
                }

                c[j] = state[i++];
            }
        }
    }

    /// <summary>
    /// The seed counter is fed after the old seed, and the digest result overwrites the seed.
    /// </summary>
    private void CycleSeed()
    {
        DigestUpdate(seed);
        CounterModeStream3 generator = this;
        long num = seedCounter;
        generator.seedCounter = num + 1;
        DigestUpdate(num);
        DigestDoFinal(seed);
    }

    private void GenerateState()
    {
        CounterModeStream3 generator = this;
        long num = stateCounter;
        generator.stateCounter = num + 1;
        DigestUpdate(num);
        DigestUpdate(state);
        DigestUpdate(seed);
        DigestDoFinal(state);
        // The check runs after the increment. The first seed cycle comes on the 9th refresh, when
        // the counter reaches 10, and then every 10 refreshes after that.
        if (stateCounter % 10 == 0L)
        {
            CycleSeed();
        }
    }

    private void DigestUpdate(long c)
    {
        byte[] array = new byte[8];
        // The counter becomes 8 bytes through ByteConverter2.bujl before it is fed.
        ByteConverter2.bujl((ulong)c, array);
        digest.WriteBytes(array, 0, array.Length);
    }

    private void DigestUpdate(byte[] c)
    {
        digest.WriteBytes(c, 0, c.Length);
    }

    private void DigestDoFinal(byte[] c)
    {
        digest.ReadBytes(c, 0);
    }
}
