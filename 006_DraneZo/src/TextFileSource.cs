using System.IO;
using System.Text;

internal sealed class TextFileSource : CharScanner
{
    /// <summary>
    /// File path
    /// </summary>
    protected string path;

    /// <summary>
    /// New instance of file reader.
    /// </summary>
    /// <param name="path">File path.</param>
    public TextFileSource(string path, Encoding encoding)
    {
        // Store file path
        this.path = path;

        // Read file contents
        ReadFile(path, encoding);
    }

    /// <summary>
    /// File path
    /// </summary>
    public override string GetLabel()
    {
        return path;
    }

    /// <summary>
    /// Reads file data
    /// </summary>
    /// <param name="path">File path</param>
    public void ReadFile(string path, Encoding encoding)
    {
        // Check that path is present
        if (path == null)
        {
            return;
        }

        // Set buffer to requested capacity
        StreamReader streamReader = null;
        try
        {
            // A missing file gives length zero, so the buffer is empty and nothing is read; a file
            // over int.MaxValue bytes overflows the cast.
            int fileSize = (int)GetFileLength(new FileInfo(path));
            // The buffer is sized by the byte count, which is at least the char count for any
            // encoding, so one Read call can fill it.
            buffer = new char[fileSize];


            //Not every file will have .Net accepted encoding specified (KOI8-R for example)
            if (encoding == null)
            {
                // A null encoding falls back to Encoding.Default, for files whose encoding has no
                // .NET Encoding object.
                streamReader = new StreamReader(path, Encoding.Default);
            }
            else
            {
                streamReader = new StreamReader(path, encoding);
            }
            // length records the chars actually decoded, which can be fewer than buffer.Length for
            // multi-byte encodings.
            length = streamReader.Read(buffer, 0, buffer.Length);
        }
        finally
        {
            // The reader is closed even if reading throws, so the file handle is not left open.
            if (streamReader != null)
            {
                streamReader.Close();
            }
        }
    }

    /// <summary>
    /// Get file length
    /// </summary>
    /// <param name="fileInfo">File information</param>
    /// <returns>File length</returns>
    private static long GetFileLength(FileInfo fileInfo)
    {
        // Check if file exists
        if (fileInfo.Exists)
        {
            // Retrieve file length
            return fileInfo.Length;
        }

        // Return zero in all other cases
        return 0;
    }
}
