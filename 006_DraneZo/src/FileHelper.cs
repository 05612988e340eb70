/*
 * Wraps whole-file text and binary reads and writes around FileStream objects opened through
 * OpenRead and OpenWrite. Each read or write helper opens the file, does one transfer inside try,
 * and closes the stream in finally, so the handle is released even when the transfer throws. Reads
 * share the file for reading and writing with other handles, and writes create the file or
 * truncate an existing one.
 */
using System;
using System.IO;

internal sealed class FileHelper : DynamicMemberBase
{
    public FileHelper()
    {
        Prepare(this);
    }
    protected static void Prepare(FileHelper source)
    {
    }

    public static String ReadAllText(String str)
    {
        string content = null;
        // The file must already exist, because OpenRead uses FileMode.Open; a missing path throws
        // before the try block, so there is nothing to close.
        FileStreamWrapper av = OpenRead(str, new OptionalValue<bool>(false, true));
        string c;
        try
        {
            // Reads the entire stream into a buffer and then converts that buffer to a string.
            c = av.ReadAllData(default(OptionalValue<int>)).ToText();
        }
        finally
        {
            av.Close();
        }


        content = c;
        return content;
    }

    public static void WriteAllText(String str, String content)
    {
        String g = str;
        FileStreamNode o = OpenWrite(g, new OptionalValue<bool>(false, true));
        try
        {
            // WriteText receives null as its second argument, so the written form depends only on
            // how WriteText handles that null.
            o.WriteText(content, null);
        }
        finally
        {
            o.Close();
        }
    }

    public static ByteBuffer ReadBinary(String str)
    {
        ByteBuffer objOutputFileStream;
        FileStreamWrapper objInputFile = OpenRead(str, new OptionalValue<bool>(true, true));
        try
        {
            objOutputFileStream = objInputFile.ReadAllData(default(OptionalValue<int>));
        }
        finally
        {
            objInputFile.Close();
        }
        return objOutputFileStream;

    }

    public static void WriteBinary(String str, ByteBuffer objOutputFileStream)
    {
        String g = str;
        FileStreamNode objOutputFile = OpenWrite(g, new OptionalValue<bool>(true, true));
        try
        {
            // Writes the full buffer, from offset 0 through Length bytes, in one call.
            objOutputFile.Write(objOutputFileStream, 0, objOutputFileStream.Length);
        }
        finally
        {
            objOutputFile.Close();
        }
    }

    public static FileStreamWrapper OpenRead(String str, OptionalValue<bool> isBinary)
    {
        String fs = str;
        return new FileStreamWrapper(new FileStream(fs,
                        FileMode.Open,
                        FileAccess.Read,
                        FileShare.ReadWrite));
    }
    public static FileStreamNode OpenWrite(String str, OptionalValue<bool> isBinary)
    {
        String fs = str;
        // FileMode.Create truncates an existing file to zero length, so a failed write can leave
        // the file empty or partial.
        return new FileStreamNode(new FileStream(fs,
                        FileMode.Create,
                        FileAccess.Write,
                        FileShare.ReadWrite));
    }

    public static void CopyFile(String str, String dest)
    {
        // The last argument, true, lets the copy overwrite an existing destination file.
        File.Copy(str, dest, true);
    }
}
