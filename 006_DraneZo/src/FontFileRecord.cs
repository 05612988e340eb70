using System.IO;

/// <summary>
/// Record holding a font header, metrics and glyph table.
/// </summary>
internal sealed class FontFileRecord : RecordBase
{
    private FontHeaderBlock header = new FontHeaderBlock();
    private StateRecord3 metrics = new StateRecord3();
    private GlyphTableBlock glyphTable = new GlyphTableBlock();

    /// <summary>
    ///  Initializes a new instance of the <see cref="FontFileRecord"/> class.
    /// </summary>
    public FontFileRecord()
    {
    }

    /// <summary>
    /// Gets the font header.
    /// </summary>
    internal FontHeaderBlock GetFontHeader()
    {
        FontFileRecord returnvalue = this;
        return returnvalue.header;
    }

    /// <summary>
    /// Sets the font header.
    /// </summary>
    internal void SetFontHeader(FontHeaderBlock value)
    {
        this.header = value;
    }

    /// <summary>
    /// Gets the metrics.
    /// </summary>
    internal StateRecord3 GetMetrics()
    {
        FontFileRecord returnvalue = this;
        return returnvalue.metrics;
    }

    /// <summary>
    /// Sets the metrics.
    /// </summary>
    internal void SetMetrics(StateRecord3 value)
    {
        this.metrics = value;
    }

    /// <summary>
    /// Gets the glyph table.
    /// </summary>
    internal GlyphTableBlock GetGlyphTable()
    {
        FontFileRecord returnvalue = this;
        return returnvalue.glyphTable;
    }

    /// <summary>
    /// Sets the glyph table.
    /// </summary>
    internal void SetGlyphTable(GlyphTableBlock value)
    {
        this.glyphTable = value;
    }

    /// <summary>
    /// Reads all stream.
    /// </summary>
    /// <param name="inStream">Incoming stream.</param>
    protected override void ReadContent(BinaryReader inStream)
    {
        // Reads header, metrics and glyph table in the same order that WriteContent writes them.
        this.header.Read(inStream);
        this.GetMetrics().Read(inStream);

        // The glyph table needs the height and extent from the header just read before it reads
        // its own data.
        this.GetGlyphTable().SetHeight(this.header.GetInfo().GetHeight());

        // The content must be an IDataContainer; otherwise t is null and SetExtent throws.
        IDataContainer t = this.GetGlyphTable().GetContent() as IDataContainer;

        t.SetExtent((short)this.header.GetInfo().GetExtent());
        this.GetGlyphTable().Read(inStream);
    }

    /// <summary>
    /// Saves all stream.
    /// </summary>
    /// <param name="outStream">Outcoming stream.</param>
    protected override void WriteContent(BinaryWriter outStream)
    {
        // Height and extent are not written separately; reading recovers them from the header.
        this.header.Write(outStream);
        this.GetMetrics().Write(outStream);
        this.GetGlyphTable().Write(outStream);
    }
}
