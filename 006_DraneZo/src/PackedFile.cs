/*
 * Loads a packed blob from a stream or a file: first a FileHeader3, then optional auxiliary bytes,
 * then a payload whose length comes from the header. Save writes the payload back out after
 * undoing whatever the header flags declare, descrambling first and then decompressing.
 */
using System;
using System.IO;

internal sealed class PackedFile
{
    #region Constructors and Destructors

    public PackedFile(Stream inputStream)
    {
        if (inputStream == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844873560), 
                                            StringTable5.Lookup(-844873387));
        }

        this.info = new FileHeader3();
        this.Load(inputStream);
    }

    public PackedFile(string fontFile)
    {
        if (fontFile == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844873383), 
                                            StringTable5.Lookup(-844873465));
        }

        using (Stream fs = File.OpenRead(fontFile))
        {
            this.info = new FileHeader3();
            this.Load(fs);
        }
    }

    #endregion

    #region Fields and Properties
    public FileHeader3 info;

    #endregion

    #region Methods

    public void Save(Stream outputStream)
    {
        if (outputStream == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844873449), 
                                            StringTable5.Lookup(-844873421));
        }
        // Works on a copy so that payload keeps its stored form and Save can be called more than
        // once.
        byte[] content = (byte[]) this.payload.Clone();
        // Descrambling must run before decompression; in the other order the inflater would
        // receive bytes that are still scrambled.
        if ((this.info.GetFlags() & PayloadFlags.Scrambled) == PayloadFlags.Scrambled)
        {
            Descramble(content);
        }

        if ((this.info.GetFlags() & PayloadFlags.Compressed) == PayloadFlags.Compressed)
        {
            content = Decompress(content);
        }

        outputStream.Write(content, 0, content.Length);
    }

    public void Save(String fileName)
    {
        if (fileName == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844873274), 
                                            StringTable5.Lookup(-844873245));
        }

        using (Stream fs = File.Create(fileName))
        {
            this.Save(fs);
        }
    }

    public byte[] auxData;

    public byte[] payload;

    private void Load(Stream fs)
    {
        BinaryReader reader = new BinaryReader(fs);
        this.info.Read(reader);
        // Auxiliary bytes are read only for format 2.2; for every other format auxData stays null.
        if (this.info.GetFormat().Major == 2)
        {
            if (this.info.GetFormat().Minor == 2)
            {
                this.auxData = reader.ReadBytes((int) this.info.GetAuxLength());
            }
        }

        // BinaryReader.ReadBytes returns fewer bytes than requested if the stream ends early.
        this.payload = reader.ReadBytes((int) this.info.GetPayloadLength());
    }

    private static void Descramble(byte[] content)
    {
        for (int i = 0; i < content.Length; i++)
        {
            // XOR with 80 is its own inverse, so running this twice restores the input.
            content[i] = (byte) (content[i] ^ 80);
        }
    }

    private static byte[] Decompress(byte[] content)
    {
        InflaterStream zDeflateStream = new InflaterStream(new ByteSource(content));
        return zDeflateStream.ReadToEnd();
    }

    #endregion
}
