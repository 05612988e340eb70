/*
 * Static helpers that read or write a whole file through the project's stream wrappers. Each
 * helper opens the file, performs one transfer and closes the stream in a finally block, even when
 * the transfer throws. Both Open methods share ReadWrite access, so other handles on the same file
 * may stay open.
 */
using System.IO;

internal sealed class FileHelper : MemberAccessor
{
    public FileHelper()
    {
        Initialize(this);
    }

    protected static void Initialize(FileHelper s)
    {
    }

    public static string ReadAllText(string path)
    {
        InputStream stream1 = OpenRead(path, new Tolerance<bool>(false, true));
        try
        {
            // The bytes read are decoded as UTF-8 text.
            return stream1.ReadToEnd(default(Tolerance<int>)).ToUtf8String();
        }
        finally
        {
            stream1.Close();
        }
    }

    public static void WriteAllText(string path, string text)
    {
        FileStreamHolder stream1 = OpenWrite(path, new Tolerance<bool>(false, true));
        try
        {
            stream1.Write(text, null);
        }
        finally
        {
            stream1.Close();
        }
    }

    public static ByteBuffer5 ReadAllBytes(string path)
    {
        InputStream stream1 = OpenRead(path, new Tolerance<bool>(true, true));
        try
        {
            return stream1.ReadToEnd(default(Tolerance<int>));
        }
        finally
        {
            stream1.Close();
        }
    }

    public static void WriteAllBytes(string path, ByteBuffer5 data)
    {
        FileStreamHolder stream1 = OpenWrite(path, new Tolerance<bool>(true, true));
        try
        {
            // Writes the buffer's full length starting at offset 0.
            stream1.Write(data, 0, data.length);
        }
        finally
        {
            stream1.Close();
        }
    }

    public static InputStream OpenRead(string path, Tolerance<bool> flag)
    {
        // FileMode.Open requires an existing file and throws FileNotFoundException otherwise.
        FileStream s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        return new InputStream(s);
    }

    public static FileStreamHolder OpenWrite(string path, Tolerance<bool> flag)
    {
        // FileMode.Create creates the file or truncates an existing one to zero length.
        FileStream s = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        return new FileStreamHolder(s);
    }


    public static void CopyFile(string source, string output)
    {
        // Passing true overwrites an existing destination file.
        File.Copy(source, output, true);
    }

}
