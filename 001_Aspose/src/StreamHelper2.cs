/*
 * Fills a byte array of exactly count bytes from the chunks returned by IBlobReader.Read.
 */
using System;
internal abstract class StreamHelper2
{
    protected StreamHelper2()
    {
    }
    public static byte[] ReadExactBytes(IBlobReader reader, int count)
    {
        byte[] result = new byte[count];
        int offset = 0;
        while (offset < count)
        {
            byte[] chunk = reader.Read();
            // Bytes past count in the last chunk are dropped. An empty chunk ends the loop early,
            // leaving the rest of the array zero, and the full-length array is still returned.
            int copied = Math.Min(chunk.Length, count - offset);
            if (copied == 0)
            {
                break;
            }
            Array.Copy(chunk, 0, result, offset, copied);
            offset += copied;
        }
        return result;
    }
}
