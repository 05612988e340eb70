/*
 * Collects text written through GetWriter in a lazily created MemoryPool buffer. FlushLinesToStore
 * then copies that text line by line into the archive entry baseName + ".htm". SetBaseName and
 * GetWriter must both come before FlushLinesToStore.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class OutputCapture : ITextOutput
{
    private string baseName;

    private MemoryPool buffer;

    private ArchiveBase archive;

    public OutputCapture(ArchiveBase archive)
    {
        this.archive = archive;
    }

    internal string GetBaseName()
    {
        return baseName;
    }

    internal void SetBaseName(string name)
    {
        baseName = name;
    }

    [SpecialName]
    public TextWriter GetWriter()
    {
        if (buffer == null)
        {
            buffer = new MemoryPool();
        }

        return buffer.__n170ca1bf385f21e802047e6b();
    }

    internal void FlushLinesToStore()
    {
        // The buffer's writer is cast to StreamWriter to reach its stream, which is rewound so
        // reading starts at the first byte.
        Stream baseStream = ((StreamWriter)buffer.__n170ca1bf385f21e802047e6b()).BaseStream;
        baseStream.Position = 0L;
        using (StreamWriter writer = new StreamWriter(archive.__nea3a0a0a01009782b8506884(baseName + ".htm").gugq()))
        {
            // Each line is rewritten with the output writer's newline, and disposing the reader
            // also closes the buffer's stream.
            using (StreamReader streamReader = new StreamReader(baseStream))
            {
                string value;
                while ((value = streamReader.ReadLine()) != null)
                {
                    writer.WriteLine(value);
                }
            }
        }
    }
}
