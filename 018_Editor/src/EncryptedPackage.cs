/*
 * Stream over a package whose first ten bytes are a header checked by IsValidHeader, from which
 * the format name and load options are read. The path constructor loads the file into a new
 * MemoryStream and owns it. The stream constructor reads from the caller's stream and owns it only
 * when leaveOpen is false. Both reject an empty file name and keep only the name without directory
 * or extension.
 */
using System;
using System.IO;

internal sealed partial class EncryptedPackage : DisposableStream
{
    private readonly string formatName;

    public EncryptedPackage(string fileName, string path) : base(true)
    {
        if (StringUtil.IsNullOrEmpty(fileName))
        {
            throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353468));
        }
        if (StringUtil.IsNullOrEmpty(path))
        {
            throw new ArgumentException(StringTable.Lookup(2080142709));
        }
        // Encoder.Load fills the memory stream from the path before the header is read.
        stream = new MemoryStream();
        Encoder.Load(path, stream, true);
        BinaryHeaderReader reader = new BinaryHeaderReader(stream, 10);
        byte[] header = reader.ReadBytes(10);
        if (!IsValidHeader(header))
        {
            // The memory stream is disposed before throwing, because no object will take ownership
            // of it.
            stream.Dispose();
            throw new UnsupportedFormatException(StringTable.Lookup(2080139761));
        }
        formatName = ReadFormatName(header);
        loadOptions = ReadLoadOptions(header);
        this.fileName = Path.GetFileNameWithoutExtension(fileName);
        sourcePath = path;
        // Rewinds the loaded stream to its start, and length becomes 0.
        stream.Position = 0L;
        length = 0L;
    }

    public EncryptedPackage(string fileName, Stream source, bool leaveOpen) : base(!leaveOpen)
    {
        if (StringUtil.IsNullOrEmpty(fileName))
        {
            throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353483));
        }
        StreamHelpers.CheckStream(source, true);
        // Saves the caller's starting position in length and restores it after the header read, so
        // the stream stays where the caller left it.
        length = source.Position;
        BinaryHeaderReader reader = new BinaryHeaderReader(source, 10);
        byte[] header = reader.ReadBytes(10);
        source.Position = length;
        if (!IsValidHeader(header))
        {
            throw new UnsupportedFormatException(StringTable.Lookup(2080139761));
        }
        formatName = ReadFormatName(header);
        loadOptions = ReadLoadOptions(header);
        this.fileName = Path.GetFileNameWithoutExtension(fileName);
        stream = source;
    }

    private static readonly HeaderFormat headerFormat = HeaderFormat.Create();
}
