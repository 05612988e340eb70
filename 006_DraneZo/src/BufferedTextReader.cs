/// <summary>
/// Reads a TextReader to its end into the inherited chars buffer and stores the character count in
/// the inherited length field. A null reader leaves both untouched. Otherwise the reader is closed
/// even if reading throws, and sizes of zero or less fall back to the 1024 defaults.
/// </summary>
internal class BufferedTextReader : TextScanner2
{
    public BufferedTextReader(System.IO.TextReader reader, int bufferSize, int chunkSize)
    {
        this.ReadToBuffer(reader, bufferSize, chunkSize);
    }

    public static readonly int DefaultChunkSize = 1024;
    public static readonly int DefaultBufferSize = 1024;

    public void ReadToBuffer(System.IO.TextReader reader, int bufferSize, int chunkSize)
    {
        if (reader == null)
        {
            return;
        }

        if (bufferSize <= 0)
        {
            bufferSize = DefaultBufferSize;
        }

        if (chunkSize <= 0)
        {
            chunkSize = DefaultChunkSize;
        }

        try
        {
            this.chars = new char[bufferSize];
            int read = 0;
            int total = 0;
            do
            {
                // The buffer grows before each read so that a full chunk always fits. With buffer
                // 1024 and chunk 1024, a first full read leaves total at 1024, so the array
                // becomes max(2048, 2048) = 2048.
                if (total + chunkSize > this.chars.Length)
                {
                    char[] grown = new char[System.Math.Max(this.chars.Length * 2, total + chunkSize)];
                    System.Array.Copy(this.chars, 0, grown, 0, this.chars.Length);
                    this.chars = grown;
                }

                read = reader.Read(this.chars, total, chunkSize);
                total += read;
            }
            while (read != 0);

            this.length = total;
        }
        finally
        {
            reader.Close();
        }
    }
}
