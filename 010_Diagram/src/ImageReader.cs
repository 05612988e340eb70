/*
 * Wraps a metafile stream, detects its kind at construction and parses the matching header at
 * once, recording where the header ends. EMF, EMF+ dual and EMF+ only files get a PageMetrics
 * header. WMF files get a BinaryHeader2, preceded by a BinaryHeaderReader when the file is
 * placeable. Size, resolution and count queries branch on the kind. EMF values come from
 * PageMetrics and placeable WMF values from its placeable header. Plain WMF bounds are computed by
 * replaying the records through a bounds calculator, then cached. A kind outside these five makes
 * the bounds and resolution getters throw InvalidOperationException.
 */
using System;
using System.Drawing;
using System.IO;
internal sealed class ImageReader {
    private readonly Stream stream;

    private readonly EmfKind format;

    private BinaryHeader2 header;

    private BinaryHeaderReader placeableHeader;

    private PageMetrics pageMetrics;

    private int dataOffset;

    /// <summary>
    /// Fallback of 1280 by 1024 for a placeable WMF whose header reports no area.
    /// </summary>
    public static readonly RectangleF DefaultBounds = new RectangleF(0f, 0f, 1280f, 1024f);

    public static readonly SizeF DefaultSize = new SizeF(1280f, 1024f);

    public ImageReader(byte[] data)
        : this(new MemoryStream(data)) {
    }

    /// <summary>
    /// Cache for ComputeBounds; Empty means not yet computed, so an empty computed result is
    /// recomputed on every call.
    /// </summary>
    private RectangleF bounds = RectangleF.Empty;

    public ImageReader(Stream input) {
        stream = input;
        // ReadHeader rewinds to position 0 itself, so parsing does not depend on where detection
        // left the stream.
        format = ImageFormatDetector.GetMetafileKindFromStream(input);
        ReadHeader();
    }

    private void ReadHeader() {
        stream.Position = 0L;
        BinaryReader binaryReader = new BinaryReader(stream);
        if (IsFormatThreeToFive()) {
            pageMetrics = new PageMetrics();
            pageMetrics.ReadHeader(binaryReader);
        } else {
            if (IsFormatTwo()) {
                placeableHeader = new BinaryHeaderReader();
                placeableHeader.Read(binaryReader);
            }
            header = new BinaryHeader2();
            header.ReadHeader(binaryReader);
        }
        // Stream offset just past the parsed header or headers, returned by GetEndPosition.
        dataOffset = (int)stream.Position;
    }

    internal Stream GetStream() {
        return stream;
    }

    internal int GetEndPosition() {
        return dataOffset;
    }

    internal EmfKind GetFormat() {
        return format;
    }

    internal bool IsFormatTwo() {
        return format == EmfKind.WmfPlaceable;
    }

    internal bool IsFormatThree() {
        return format == EmfKind.Emf;
    }

    internal bool IsFormatFive() {
        return format == EmfKind.EmfPlusOnly;
    }

    internal bool IsFormatFour() {
        return format == EmfKind.EmfPlusDual;
    }

    /// <summary>
    /// True for both EMF+ kinds, dual and plus-only.
    /// </summary>
    internal bool IsFormatFourOrFive() {
        return IsFormatFive() || IsFormatFour();
    }

    internal bool IsFormatThreeToFive() {
        return IsFormatThree() || IsFormatFourOrFive();
    }

    internal float GetDpiX() {
        switch (format) {
        case EmfKind.Wmf:
        case EmfKind.WmfPlaceable:
            return GetResolution();
        case EmfKind.Emf:
        case EmfKind.EmfPlusDual:
        case EmfKind.EmfPlusOnly:
            return pageMetrics.GetWidthMm();
        default:
            throw new InvalidOperationException(StringTable.GetString2(-231350567));
        }
    }

    internal float GetDpiY() {
        switch (format) {
        case EmfKind.Wmf:
        case EmfKind.WmfPlaceable:
            return GetResolution();
        case EmfKind.Emf:
        case EmfKind.EmfPlusDual:
        case EmfKind.EmfPlusOnly:
            return pageMetrics.GetHeightMm();
        default:
            throw new InvalidOperationException(StringTable.GetString2(-231350567));
        }
    }

    public RectangleF GetBounds() {
        switch (format) {
        case EmfKind.Wmf:
            return ComputeBounds();
        case EmfKind.WmfPlaceable:
            // The placeable header's own bounds are used only when it reports an area; otherwise
            // DefaultBounds is returned.
            if (placeableHeader.HasArea()) {
                return placeableHeader.GetBounds();
            }
            return DefaultBounds;
        case EmfKind.Emf:
        case EmfKind.EmfPlusDual:
        case EmfKind.EmfPlusOnly:
            return pageMetrics.GetBoundsF();
        default:
            throw new InvalidOperationException(StringTable.GetString2(-231350567));
        }
    }

    public SizeF GetSize() {
        return GetBounds().Size;
    }

    /// <summary>
    /// Converts the pixel size to points, using the X resolution for the width and the Y resolution
    /// for the height.
    /// </summary>
    public SizeF GetScaledSize() {
        SizeF sizeF = GetSize();
        return new SizeF((float)UnitConverter2.PixelsToPointsAtDpi(sizeF.Width, GetDpiX()), (float)UnitConverter2.PixelsToPointsAtDpi(GetSize().Height, GetDpiY()));
    }

    /// <summary>
    /// EMF kinds report 0; WMF kinds take the count from BinaryHeader2.
    /// </summary>
    internal int GetPageCount() {
        if (IsFormatThreeToFive()) {
            return 0;
        }
        return header.GetCount();
    }

    /// <summary>
    /// A placeable WMF uses the resolution from its header; plain WMF assumes 96.
    /// </summary>
    private float GetResolution() {
        if (IsFormatTwo()) {
            return placeableHeader.GetResolution();
        }
        return 96f;
    }

    /// <summary>
    /// Replays the records with a fresh MetafileRecordReader that feeds BoundsCalculator3, then
    /// stores the result in bounds.
    /// </summary>
    private RectangleF ComputeBounds() {
        if (bounds.IsEmpty) {
            MetafileRecordReader recordReader = new MetafileRecordReader();
            BoundsCalculator3 calculator = new BoundsCalculator3(recordReader);
            recordReader.Draw(this, calculator, new ToggleState());
            bounds = calculator.GetBounds();
        }
        return bounds;
    }

    /// <summary>
    /// Returns null for EMF kinds. For WMF it replays the records through MetafileBytesWriter with
    /// no drawing target and returns the bytes it collected.
    /// </summary>
    public byte[] GetDataBytes() {
        if (IsFormatThreeToFive()) {
            return null;
        }
        MetafileBytesWriter writer = new MetafileBytesWriter();
        writer.Draw(this, null, new ToggleState());
        return writer.ToArray();
    }
}
