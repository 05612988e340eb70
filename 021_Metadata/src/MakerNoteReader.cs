/// <summary>
/// Reads the MakerNote EXIF property of a JPEG file.
/// </summary>
internal sealed partial class MakerNoteReader : JpegSegmentReader
{
    /// <summary>
    /// Returns content of the MakerNote EXIF property or NULL if the property not found.
    /// </summary>
    /// <returns>Content of the MakerNote EXIF property.</returns>
    public GalnoRas.Metadata.Standards.Exif.MakerNote.MakerNotePackage ReadMakerNote()
    {
        MakerNoteInfo makerNoteInfo = this.FindMakerNoteInfo();
        if (makerNoteInfo != null)
        {
            MakerNoteReader2 makerNoteParser = new MakerNoteReader2();
            return makerNoteParser.ReadMakerNote(makerNoteInfo.IsBigEndian(), makerNoteInfo.GetCameraManufacturer(), makerNoteInfo.GetMakerNoteBytes(), makerNoteInfo.GetMakerNoteBytesOffset(), makerNoteInfo.GetExifIfdOffset());
        }
        return null;
    }

    /// <summary>
    /// Returns true if the file contains a MakerNote EXIF property.
    /// </summary>
    /// <returns>True if the file contains a MakerNote EXIF property.</returns>
    public bool HasMakerNote()
    {
        return this.FindMakerNoteInfo() != null;
    }

    /// <summary>
    /// Returns information about the MakerNote EXIF property.
    /// </summary>
    /// <returns>Information about the MakerNote EXIF property.</returns>
    internal MakerNoteReader.MakerNoteInfo FindMakerNoteInfo()
    {
        PacketHeader exifIfd = this.FindFirstSegment(JpegMarker.App1, StringTable.GetTagName(-510293804));
        if (exifIfd != null)
        {
            long exifTiffOffset = exifIfd.ResolveLength() + 6;
            var exifTiffStream = new TiffImage2(this.ActiveStream, exifTiffOffset);
            string cameraManufacturer = this.ReadCameraManufacturer(exifTiffStream);
            TiffTagEntry makerNoteTag = this.FindMakerNoteTag(exifTiffStream);
            if (cameraManufacturer != null)
            {
                if (makerNoteTag != null && makerNoteTag.GetExtraBytes() != null)
                {
                    return new MakerNoteInfo(cameraManufacturer, makerNoteTag.GetExtraBytes(), exifTiffStream.IsBigEndian(), (uint)exifTiffOffset + TiffValueHelper.ReadValueOffset(makerNoteTag, (ByteOrderConverter)exifTiffStream.GetConverter()), (uint)exifTiffOffset);
                }
            }
        }
        return null;
    }

    private string ReadCameraManufacturer(TiffImage2 exifTiff)
    {
        var cameraManufacturerTag = exifTiff.FindTag(GalnoRas.Metadata.Formats.Image.TiffTagID.Make, true);
        if (cameraManufacturerTag == null)
        {
            return null;
        }

        if (!(exifTiff.GetRootDirectory().gkg(cameraManufacturerTag) is GalnoRas.Metadata.Formats.Image.TiffAsciiTag asciiTag))
        {
            return null;
        }

        return asciiTag.TagValue;
    }

    private TiffTagEntry FindMakerNoteTag(TiffImage2 exifTiff)
    {
        var exifTag = exifTiff.FindTagValue(GalnoRas.Metadata.Formats.Image.TiffTagID.ExifIfdPointer, false);
        if (exifTag == null)
        {
            return null;
        }

        var makerNoteTag = exifTag.__n60929593de086fd777e24da0().fil(GalnoRas.Metadata.Formats.Image.TiffTagID.MakerNote);
        if (makerNoteTag == null)
        {
            return null;
        }

        exifTiff.LoadTagData(makerNoteTag);

        return makerNoteTag;
    }

    /// <summary>
    /// Container class for MakerNote's EXIF property information.
    /// </summary>
    internal sealed partial class MakerNoteInfo
    {
        private string cameraManufacturer;
        private byte[] makerNoteBytes;
        private bool isBigEndian;
        private uint makerNoteBytesOffset;
        private uint exifIfdOffset;

        /// <summary>
        /// Initializes a new instance of the <see cref="MakerNoteInfo" /> class.
        /// </summary>
        /// <param name="cameraManufacturer">The camera manufacturer name.</param>
        /// <param name="makerNoteBytes">The source MakerNote EXIF property bytes.</param>
        /// <param name="isBigEndian">True if the EXIF IFD uses big-endian byte order.</param>
        /// <param name="makerNoteBytesOffset">The MakerNote property bytes offset.</param>
        /// <param name="exifIfdOffset">The EXIF IFD offset.</param>
        public MakerNoteInfo(string cameraManufacturer, byte[] makerNoteBytes, bool isBigEndian, uint makerNoteBytesOffset, uint exifIfdOffset)
        {
            this.SetCameraManufacturer(cameraManufacturer);
            this.SetMakerNoteBytes(makerNoteBytes);
            this.SetIsBigEndian(isBigEndian);
            this.SetMakerNoteBytesOffset(makerNoteBytesOffset);
            this.SetExifIfdOffset(exifIfdOffset);
        }
    }
}
