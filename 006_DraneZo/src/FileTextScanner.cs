/*
 * Reads an entire text file into the inherited chars buffer and length fields, and returns the
 * path as the scanner's label. The constructor stores the path and loads at once, using the given
 * encoding or Encoding.Default when it is null.
 */
using System.IO;
using System.Text;

internal sealed class FileTextScanner : TextScanner2
{
    protected string filePath;

    public FileTextScanner(string path, Encoding encoding)
    {
        filePath = path;
        Load(path, encoding);
    }

    public override string GetLabel()
    {
        return this.filePath;
    }

    public void Load(string path, Encoding encoding)
    {
        // A null path returns without touching the buffer or length.
        if (path == null)
        {
            return;
        }
        StreamReader streamReader = null;
        try
        {
            // The buffer is sized by the file's byte count, so a multi-byte encoding decodes fewer
            // chars than this, and a missing file gives size 0.
            int size = (int)FileTextScanner.GetFileLength(new FileInfo(path));
            this.chars = new char[size];
            if (encoding == null)
            {
                streamReader = new StreamReader(path, Encoding.Default);
            }
            else
            {
                streamReader = new StreamReader(path, encoding);
            }
            // length records the chars actually read, which can be below chars.Length.
            this.length = streamReader.Read(this.chars, 0, this.chars.Length);
        }
        finally
        {
            if (streamReader != null)
            {
                streamReader.Close();
            }
        }
    }

    private static long GetFileLength(FileInfo file)
    {
        if (!file.Exists)
        {
            return 0L;
        }
        return file.Length;
    }
}
