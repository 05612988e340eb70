using System;
using System.IO;

/// <summary>
/// Reads the whole content of a text reader into a character buffer.
/// </summary>
internal class BufferedTextReader : CharBufferBase
{
    /// <summary>
    /// Default number of characters read at once.
    /// </summary>
    public static readonly int DefaultChunkSize = 1024;

    /// <summary>
    /// Default buffer size.
    /// </summary>
    public static readonly int DefaultBufferSize = 1024;

    /// <summary>
    /// Initializes a new instance of the <see cref="BufferedTextReader" /> class.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="bufferSize">Initial size of the buffer.</param>
    /// <param name="chunkSize">Number of characters read at once.</param>
    public BufferedTextReader(TextReader reader, int bufferSize, int chunkSize)
    {
        this.ReadAllChunks(reader, bufferSize, chunkSize);
    }

    /// <summary>
    /// Reads the whole reader content and closes the reader.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <param name="bufferSize">Initial size of the buffer.</param>
    /// <param name="chunkSize">Number of characters read at once.</param>
    public void ReadAllChunks(TextReader reader, int bufferSize, int chunkSize)
    {
        if (reader == null)
        {
            return;
        }

        // Non-positive sizes fall back to 1024.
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
            // btnq can end larger than the content; btnr holds the real character count.
            this.btnq = new char[bufferSize];
            int num = 0;
            int count = 0;
            do
            {
                // Doubles before reading whenever the next chunk could overrun. With both sizes at
                // 1024, the first read fits exactly and the second grows the buffer to 2048.
                while (count + chunkSize > this.btnq.Length)
                {
                    char[] array = new char[this.btnq.Length * 2];
                    Array.Copy(this.btnq, 0, array, 0, this.btnq.Length);
                    this.btnq = array;
                }

                num = reader.Read(this.btnq, count, chunkSize);
                count += num;
            }

            while (num != 0);
            this.btnr = count;
        }
        finally
        {
            // The reader is closed even when reading throws; a null reader leaves both fields
            // untouched.
            reader.Close();
        }
    }
}
