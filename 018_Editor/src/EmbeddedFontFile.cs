using System;
using System.IO;

internal sealed partial class EmbeddedFontFile : ArchiveBase
{
    private static readonly ConfigRegistry registry = ConfigRegistry.cvk();

    private readonly byte fontKind;

    private readonly uint headerValue;

    private readonly bool headerFlag;

    public EmbeddedFontFile(string name, string path)
        : base(true)
    {
        if (StringUtil.dky(name))
        {
            throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353362));
        }
        if (StringUtil.dky(path))
        {
            throw new ArgumentException(StringTable.Lookup(2080142709));
        }
        dse = new MemoryStream();
        Encoder.cse(path, dse, true);
        BinaryHeaderReader reader = new BinaryHeaderReader(dse, 48);
        if (!cei(reader.jzn(48), out fontKind, out headerValue, out headerFlag))
        {
            dse.Dispose();
            throw new ProcessingException(StringTable.Lookup(2080142472));
        }
        dsc = Path.GetFileNameWithoutExtension(name);
        dsf = path;
        dse.Position = 0L;
        dsd = 0L;
    }

    public EmbeddedFontFile(string name, Stream stream, bool ownsStream)
        : base(!ownsStream)
    {
        if (StringUtil.dky(name))
        {
            throw new ArgumentException(StringTable.Lookup(2080141961), StringTable.Lookup(2080353369));
        }
        StreamHelpers.kco(stream, true);
        dsd = stream.Position;
        BinaryHeaderReader reader = new BinaryHeaderReader(stream, 48);
        byte[] header = reader.jzn(48);
        stream.Position = dsd;
        if (!cei(header, out fontKind, out headerValue, out headerFlag))
        {
            throw new ProcessingException(StringTable.Lookup(2080142529));
        }
        dsc = Path.GetFileNameWithoutExtension(name);
        dse = stream;
    }
}
