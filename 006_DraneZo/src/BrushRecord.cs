/// <summary>
/// Holds the settings for one brush, filled in by one of several record readers, and turns them
/// into a drawable brush object in CreateBrush. The three LegacyReader methods and the two
/// BinaryReader2 methods each read a different record layout into the same fields. ReadHatchFill
/// and ReadTextureFillExtended also read the object index that GetElapsed and SetElapsed expose.
/// CreateBrush keeps the brush it builds in a field.
/// </summary>
internal sealed class BrushRecord : IAnimationTimer {
    private int objectIndex;

    private FillMode4 mode;

    private ColorValue6 foreColor;

    private ColorValue6 backColor;

    private HatchKind hatchStyle;

    private BrushBase3 brush;

    private byte[] imageData;

    private System.Drawing.Drawing2D.WrapMode wrapMode;

    /// <summary>
    /// Until a reader overwrites them, the defaults give a solid black brush, a white background
    /// and a horizontal hatch.
    /// </summary>
    internal BrushRecord() {
        this.mode = FillMode4.Solid;
        this.foreColor = ColorValue6.Black;
        this.backColor = ColorValue6.White;
        this.hatchStyle = HatchKind.Horizontal;
    }

    internal void ReadSolidFill(LegacyReader reader) {
        this.mode = (FillMode4)reader.ReadInt16();
        this.foreColor = reader.ReadColor();
        // The hatch style is stored whatever mode was read, but CreateBrush uses it only for the
        // Hatched mode.
        this.hatchStyle = (HatchKind)reader.ReadInt16();
    }

    internal void ReadTextureFill(LegacyReader reader) {
        this.mode = FillMode4.Texture;
        this.wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        // ReadBytes asks for as many bytes as the whole stream holds, so it returns whatever lies
        // between the current position and the end.
        this.imageData = reader.ReadBytes((int)reader.BaseStream.Length);
    }

    internal void ReadTextureFillStream(LegacyReader reader) {
        this.mode = FillMode4.Texture;
        this.wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        // This is the count of bytes left after the current position, so the image block gets the
        // rest of the stream.
        int remaining = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
        this.imageData = ImageCodec.ReadDibBlock(reader, remaining);
    }

    internal void ReadHatchFill(BinaryReader2 reader) {
        this.objectIndex = reader.ReadInt32();
        this.mode = (FillMode4)reader.ReadUInt32();
        this.foreColor = reader.ReadColor();
        this.hatchStyle = (HatchKind)reader.ReadInt32();
    }

    internal void ReadTextureFillExtended(BinaryReader2 reader) {
        // Offsets in this record count from 8 bytes before the current position. For example, at
        // position 108 the record starts at 100, and an info offset of 20 places the bitmap info
        // at 120.
        int recordStart = (int)reader.BaseStream.Position - 8;
        this.objectIndex = reader.ReadInt32();
        this.mode = FillMode4.Texture;
        this.wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        // This field is read and discarded.
        reader.ReadInt32();
        int bitmapInfoOffset = reader.ReadInt32();
        int bitmapInfoSize = reader.ReadInt32();
        reader.ReadInt32();
        int bitsSize = reader.ReadInt32();
        long streamLength = reader.BaseStream.Length;
        long infoStart = (long)recordStart + bitmapInfoOffset;
        // Negative sizes and regions past the stream end throw before any seek. For example, with
        // a stream of 200 bytes and the info at 120, an info size of 100 exceeds the 80 bytes
        // left.
        if (bitmapInfoOffset < 0 || bitmapInfoSize < 0 || bitsSize < 0 || infoStart < 0 || infoStart > streamLength
            || bitmapInfoSize > streamLength - infoStart || bitsSize > streamLength - infoStart) {
            throw new System.IO.EndOfStreamException();
        }

        reader.BaseStream.Position = infoStart;
        this.imageData = ImageCodec.ReadDibBlockWithPalette(reader, bitmapInfoSize, bitsSize);
    }

    /// <summary>
    /// Null mode returns null and leaves the cached brush as it is. An unlisted mode returns
    /// whatever brush was built last, or null. Only texture brushes get the transform.
    /// </summary>
    internal BrushBase3 CreateBrush(TransformMatrix2 transform) {
        switch (this.mode) {
        case FillMode4.Null:
            return null;
        case FillMode4.Solid:
            this.brush = new ContextBinding(this.foreColor);
            break;
        case FillMode4.Hatched:
            this.brush = new HatchBrush3((System.Drawing.Drawing2D.HatchStyle)this.hatchStyle, this.foreColor, this.backColor);
            break;
        case FillMode4.Texture:
            ImageAsset texture = new ImageAsset(this.imageData, this.wrapMode);
            texture.SetTransform(transform);
            this.brush = texture;
            break;
        }

        return this.brush;
    }

    ObjectKind IAnimationTimer.GetTimeline() {
        return ObjectKind.Brush;
    }

    public int GetElapsed() {
        return this.objectIndex;
    }

    public void SetElapsed(int value) {
        this.objectIndex = value;
    }

    internal FillMode4 GetMode() {
        return this.mode;
    }

    internal void SetMode(FillMode4 value) {
        this.mode = value;
    }

    internal ColorValue6 GetForeColor() {
        return this.foreColor;
    }

    internal void SetForeColor(ColorValue6 value) {
        this.foreColor = value;
    }

    internal ColorValue6 GetBackColor() {
        return this.backColor;
    }

    internal void SetBackColor(ColorValue6 value) {
        this.backColor = value;
    }

    internal HatchKind GetHatchStyle() {
        return this.hatchStyle;
    }

    internal void SetHatchStyle(HatchKind value) {
        this.hatchStyle = value;
    }
}
