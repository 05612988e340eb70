/// <summary>
/// Holds raw pixel bytes with their width and height and writes them as an image XObject stream in
/// DeviceRGB with 8 bits per component. WriteData passes the whole buffer to fzvi before the base
/// write. When the kind from BindingFactory.ccuz().gbag() is Flate or Lzw, CreateOptions returns
/// EncoderOptions set from 8, the width, 1 and true. Otherwise it defers to the base class.
/// </summary>
sealed class PixelDataChunk : ChunkBase
{
    private readonly byte[] m_pixels;
    private readonly int m_width;
    private readonly int m_height;

    internal PixelDataChunk(ChunkContext streamData, byte[] img, int imgW, int imgH) : base(streamData)
    {
        m_pixels = img;
        m_width = imgW;
        m_height = imgH;
    }

    public override void WriteData(MetadataWriter newStream)
    {
        fzvi(m_pixels, 0, m_pixels.Length);
        base.WriteData(newStream);
    }

    internal override void WriteHeaders(MetadataWriter writer)
    {
        writer.bpha("Type", "XObject");
        writer.bpha("Subtype", "Image");
        writer.bpha("Width", m_width);
        writer.bpha("Height", m_height);
        writer.bpha("ColorSpace", "DeviceRGB");
        writer.bpha("BitsPerComponent", 8);
    }

    internal override StreamTransform CreateOptions()
    {
        CompressionKind enumm = BindingFactory.ccuz().gbag();
        if (enumm == CompressionKind.Flate || enumm == CompressionKind.Lzw)
        {
            EncoderOptions buildPredictor = new EncoderOptions();
            buildPredictor.dglb(8);
            buildPredictor.dgkz(m_width);
            buildPredictor.dgkx(1);
            buildPredictor.dglc(true);

            return buildPredictor;
        }

        return base.CreateOptions();
    }
}
