/// <summary>
/// Compares a stream encoder's buffer against a value table and returns the buffer as ints.
/// ReadVerifiedBytes sizes the result to the buffer length, seeds slot 0 with the unchecked sum of
/// its arguments, then copies the first half-plus-one bytes, reporting code 150 on each mismatch.
/// </summary>
internal sealed class ChecksumVerifier
{
    private StreamEncoder2 source;

    internal ChecksumVerifier(StreamEncoder2 source)
    {
        this.source = source;
    }

    internal int[] ReadVerifiedBytes(uint first, uint second)
    {
        int[] result = new int[(int)source.GetBuffer().Length];
        if (result.Length > 0)
        {
            result[0] = (int)(first + second);
        }
        if (source.GetBuffer().Length > 0L && source.GetBuffer().CanRead)
        {
            // For a 10-byte buffer, half is 6, so indices 0 to 5 are checked and copied,
            // overwriting the seed in slot 0. Slots 6 to 9 stay 0.
            int half = (int)source.GetBuffer().Length / 2 + 1;
            byte[] bytes = source.GetBuffer().ToArray();
            for (int i = 0; i < half; i++)
            {
                if (bytes[i] != (byte)source.GetOtherTable().GetValues()[i])
                {
                    ErrorReporter2.Report(150);
                }
                result[i] = bytes[i];
            }
            ErrorReporter2.SetState(false);
        }
        return result;
    }

    internal StreamEncoder2 GetSource()
    {
        return source;
    }

    internal void SetSource(StreamEncoder2 value)
    {
        source = value;
    }
}
