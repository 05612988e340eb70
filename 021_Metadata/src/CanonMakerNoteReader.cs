/*
 * Builds a Canon maker-note package from a TIFF-style directory that starts at the stream's
 * current position, using the reader's byte order. All tags of that directory are collected and
 * converted through RootDirectory. The entry whose id is TiffTagID.GpsLatitudeRef also has its
 * data loaded and decoded as 16-bit values into a camera-settings package. The settings stay null
 * when the directory has no such entry.
 */
using System;

internal sealed class CanonMakerNoteReader : MakerNoteReaderBase
{
    public override bool SupportsMakerNote() => true;

    protected override GalnoRas.Metadata.Standards.Exif.MakerNote.MakerNotePackage CreateMakerNotePackage()
    {
        TiffImage2 image;
        // The current position serves as both the image origin and the directory offset, so the
        // stream must already sit at the maker note.
        long offset = this.GetStream().Position;
        image = new TiffImage2(this.GetStream(), offset, this.GetByteOrder());
        TiffTagCollection directory = image.GetDirectoryAt((uint)offset);
        GalnoRas.Metadata.Standards.Exif.MakerNote.CanonCameraSettingsPackage settings;
        TiffTagEntry[] entries = this.CollectTags((System.Collections.Generic.ICollection<TiffTagEntry>)directory.GetTags(), image);
        RootDirectory root = new RootDirectory(this.IsBigEndian());
        GalnoRas.Metadata.Formats.Image.TiffTag[] tags = root.ConvertTags(entries);
        settings = null;
        foreach (TiffTagEntry entry in directory.GetTags())
        {
            if (entry.GetTagId() == GalnoRas.Metadata.Formats.Image.TiffTagID.GpsLatitudeRef)
            {
                // Only the first matching entry is used. Its data is loaded before
                // ReadCameraSettings decodes the bytes from GetExtraBytes.
                image.LoadTagData(entry);
                settings = this.ReadCameraSettings(entry);
                break;
            }
        }
        return new GalnoRas.Metadata.Standards.Exif.MakerNote.CanonMakerNotePackage(tags, settings);
    }

    private GalnoRas.Metadata.Standards.Exif.MakerNote.CanonCameraSettingsPackage ReadCameraSettings(TiffTagEntry entry)
    {
        ArgumentGuard.ThrowIfNull(entry, StringTable.GetTagName(-510362978));
        if (entry.GetTagId() != GalnoRas.Metadata.Formats.Image.TiffTagID.GpsLatitudeRef)
        {
            throw new System.InvalidOperationException(StringTable.GetTagName(-510363030));
        }
        GalnoRas.Metadata.Standards.Exif.MakerNote.CanonCameraSettingsPackage package = new GalnoRas.Metadata.Standards.Exif.MakerNote.CanonCameraSettingsPackage();
        System.IO.MemoryStream stream = new System.IO.MemoryStream(entry.GetExtraBytes());
        try
        {
            int index = 0;
            // Each consecutive 2-byte value becomes one entry keyed by its zero-based index as a
            // decimal string. Positions 22 to 24 are read unsigned and the rest signed, so 8 bytes
            // give keys "0" to "3".
            while (stream.Position < stream.Length)
            {
                bool isUnsigned = index >= 22 && index <= 24;
                int value;
                if (!isUnsigned)
                {
                    value = this.GetReader().ReadInt16(stream, 2);
                }
                else
                {
                    value = this.GetReader().ReadUInt16(stream, 2);
                }
                package.SetValue(index.ToString(), (object)value);
                index++;
            }
        }
        finally
        {
            stream.Dispose();
        }
        return package;
    }
}
