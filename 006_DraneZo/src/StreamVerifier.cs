/// <summary>
/// Wraps a tip. VerifyStream returns one int per byte of its fbxf() data, and slot 0 first gets
/// first + second. For a readable, non-empty stream, the first Length / 2 + 1 bytes are compared
/// with fbxk().gref() and copied in, calling jac.cgkj(150) on each mismatch, then jac.cgkn(false)
/// after the loop.
/// </summary>
internal sealed class StreamVerifier
{
    private tip stream;

    internal StreamVerifier(tip value)
    {
        this.stream = value;
    }
    internal int[] VerifyStream(uint first, uint second)
    {
        int[] array = new int[this.stream.fbxf().Length];
        if (array.Length > 0)
        {
            array[0] = (int)(first + second);
        }
        if (this.stream.fbxf().Length > 0)
        {
            if (this.stream.fbxf().CanRead)
            {
                // A 10-byte stream gives 6 bytes. The copy overwrites slot 0, so the sum is kept
                // only when no bytes are read.
                int length = (int)this.stream.fbxf().Length / 2 + 1;
                byte[] array2 = this.stream.fbxf().ToArray();
                for (int i = 0; i < length; i++)
                {
                    if (array2[i] != (byte)this.stream.fbxk().gref()[i])
                    {
                        jac.cgkj(150);
                    }
                    array[i] = (int)array2[i];
                }
                jac.cgkn(false);
            }
        }
        return array;
    }
    internal tip GetStream()
    {
        return this.stream;
    }
    internal void SetStream(tip value)
    {
        this.stream = value;
    }
}
