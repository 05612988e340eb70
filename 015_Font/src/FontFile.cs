/// <summary>
/// Loads a font container from a stream or a file: first a header, then an optional block only for
/// header version 2.2, then a table block whose size comes from the header. WriteTo produces output
/// from the stored table block. If the header flags mark it encrypted, Decrypt runs first; if they
/// mark it compressed, decompression follows, in that order. Only the resulting table bytes are
/// written, without the header or the optional block.
/// </summary>
internal sealed class FontFile {
    public FontHeader header;
    public byte[] optionalData;
    public byte[] tableData;
    public FontFile(System.IO.Stream stream) {
        if (stream == null) {
            throw new System.ArgumentNullException(StringDecoder.GetString(1905219567), StringDecoder.GetString(1905219602));
        }
        header = new FontHeader();
        ReadFrom(stream);
    }
    public FontFile(string path) {
        if (path == null) {
            throw new System.ArgumentNullException(StringDecoder.GetString(1905219614), StringDecoder.GetString(1905219644));
        }
        // The file is closed once ReadFrom returns, so all content must already be read into
        // arrays inside this block.
        using (System.IO.Stream stream = System.IO.File.OpenRead(path)) {
            header = new FontHeader();
            ReadFrom(stream);
        }
    }
    public void WriteTo(System.IO.Stream stream) {
        if (stream == null) {
            throw new System.ArgumentNullException(StringDecoder.GetString(1905219660), StringDecoder.GetString(1905219696));
        }
        // Works on a copy so that the in-place XOR in Decrypt leaves tableData unchanged and
        // repeated calls give the same output.
        byte[] data = new byte[tableData.Length];
        System.Buffer.BlockCopy(tableData, 0, data, 0, tableData.Length);
        if ((header.GetFlags() & FontFlags.Encrypted) == FontFlags.Encrypted) {
            Decrypt(data);
        }
        if ((header.GetFlags() & FontFlags.Compressed) == FontFlags.Compressed) {
            data = Decompress(data);
        }
        stream.Write(data, 0, data.Length);
    }
    public void SaveToFile(string path) {
        if (path == null) {
            throw new System.ArgumentNullException(StringDecoder.GetString(1905219709), StringDecoder.GetString(1905219744));
        }
        using (System.IO.Stream stream = System.IO.File.Create(path)) {
            WriteTo(stream);
        }
    }
    private void ReadFrom(System.IO.Stream stream) {
        // The reader is not disposed, which leaves the stream open for the caller or for the using
        // block in the path constructor.
        System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
        header.Read(reader);
        if (header.GetVersion().Major == 2) {
            if (header.GetVersion().Minor == 2) {
                optionalData = reader.ReadBytes((int)header.GetOptionalDataLength());
            }
        }
        // The lengths are cast to int, and ReadBytes returns fewer bytes than requested if the
        // stream ends early.
        tableData = reader.ReadBytes((int)header.GetDataLength());
    }
    /// <summary>
    /// XOR with one constant is its own inverse, so applying it twice restores the original bytes.
    /// </summary>
    private static void Decrypt(byte[] data) {
        for (int i = 0; i < data.Length; i++) {
            data[i] = (byte)(data[i] ^ 80);
        }
    }
    private static byte[] Decompress(byte[] data) {
        FontCompiler compiler = new FontCompiler(new SectionSplitter(data));
        return compiler.Build();
    }
}
