/*
 * Opens a container either from a file path or from a caller's seekable stream. The path is
 * buffered into a memory stream that the container owns. A caller's stream is owned unless
 * leaveOpen is set. Both constructors check a 160-byte header signature before keeping any state.
 */
using System;
using GalnoRas.Editor;

internal sealed partial class ContainerFile : ArchiveBase
{
    private static readonly ConfigRegistry config = ConfigRegistry.GetInstance();

    public ContainerFile(string fileName, string path) : base(true)
    {
        if (StringUtil.IsNullOrEmpty(fileName)) { throw new System.ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353336)); }
        if (StringUtil.IsNullOrEmpty(path)) { throw new System.ArgumentException(StringTable.Lookup(2080142709)); }

        stream = new System.IO.MemoryStream();
        Encoder.ReadFileToStream(path, stream, true);

        BinaryHeaderReader reader = new BinaryHeaderReader(stream, 160);
        // On a bad signature, the memory stream this constructor created is disposed before
        // throwing.
        if (!IsValidSignature(reader.ReadBytes(160))) { stream.Dispose(); throw new ProcessingException(StringTable.Lookup(2080142359)); }

        name = System.IO.Path.GetFileNameWithoutExtension(fileName);
        filePath = path;
        // Rewinds after the header read so later reads start at offset 0.
        stream.Position = 0; startPosition = 0;
    }

    public ContainerFile(string fileName, System.IO.Stream source, bool leaveOpen) : base(!leaveOpen)
    {
        if (StringUtil.IsNullOrEmpty(fileName)) { throw new System.ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353351)); }
        StreamHelpers.EnsureSeekable(source, true);
        startPosition = source.Position;
        BinaryHeaderReader reader = new BinaryHeaderReader(source, 160);
        byte[] header = reader.ReadBytes(160);
        // Restores the caller's position before validating, so a rejected stream is left where it
        // was.
        source.Position = startPosition;
        if (!IsValidSignature(header)) { throw new ProcessingException(StringTable.Lookup(2080142412)); }

        name = System.IO.Path.GetFileNameWithoutExtension(fileName);
        stream = source;
    }
}
