/// <summary>
/// Builds an int array from the held stream. Element 0 is first set to sid + topDictSize. When the
/// stream has bytes and can be read, its first length/2 + 1 bytes overwrite the leading elements,
/// including element 0. Each byte is compared with the holder's ihf().dtr() value at the same
/// position.
/// </summary>
internal sealed class SignatureReader
{
    private BinaryStreamHolder holder;

    internal SignatureReader(BinaryStreamHolder encodings)
    {
        holder = encodings;
    }

    internal int[] ReadHeaderBytes(uint sid, uint topDictSize)
    {
        int[] array = new int[holder.iha().Length];
        array[0] = (int)(sid + topDictSize);
        if (holder.iha().Length > 0L && holder.iha().CanRead)
        {
            int num = (int)holder.iha().Length / 2 + 1;
            byte[] array2 = holder.iha().ToArray();
            for (int i = 0; i < num; i++)
            {
                if (array2[i] != (byte)holder.ihf().dtr()[i])
                {
                    // A mismatch only records 150 through RuntimeState; copying continues either
                    // way.
                    RuntimeState.SetThreadValue(150);
                }
                array[i] = array2[i];
            }
            RuntimeState.SetEnabledFlag(false);
        }
        return array;
    }

    internal BinaryStreamHolder GetMemoryStream()
    {
        return holder;
    }

    internal void SetMemoryStream(BinaryStreamHolder value)
    {
        holder = value;
    }
}
