using System;
using System.Globalization;
using GalnoRas.Metadata.Standards.Exif.MakerNote;

/// <summary>
/// Selects a maker note reader by the camera make and reads the maker note package.
/// </summary>
internal sealed class MakerNoteReader2
{
    /// <summary>
    /// Reads the maker note package.
    /// </summary>
    /// <param name="isLittleEndian">A value indicating whether the data is little-endian.</param>
    /// <param name="make">The camera make.</param>
    /// <param name="data">The maker note data.</param>
    /// <param name="offset">The offset of the maker note.</param>
    /// <param name="baseOffset">The base offset.</param>
    /// <returns>The maker note package, or null if the make is not supported.</returns>
    public MakerNotePackage ReadMakerNote(bool isLittleEndian, string make, byte[] data, uint offset, uint baseOffset)
    {
        ArgumentGuard.ThrowIfNull(data, StringTable.GetTagName(-510266532));
        // An unrecognised make yields null and the method returns null instead of throwing. A null
        // make throws InvalidOperationException from CreateReader.
        MakerNoteParser reader = CreateReader(isLittleEndian, make, data, offset, baseOffset);
        if (reader == null)
        {
            return null;
        }

        // The reader is disposed after ReadPackage, including when ReadPackage throws.
        using (reader)
        {
            return reader.ReadPackage();
        }
    }

    private MakerNoteParser CreateReader(bool isLittleEndian, string make, byte[] data, uint offset, uint baseOffset)
    {
        if (make == null)
        {
            throw new InvalidOperationException();
        }

        // Lowercasing with the invariant culture makes the match ignore case and not depend on the
        // current culture, for example Turkish dotted I.
        string lowerMake = make.ToLower(CultureInfo.InvariantCulture);
        if (lowerMake == StringTable.GetTagName(-510363051))
        {
            return new SonyMakerNoteDetector(isLittleEndian, data, offset);
        }

        // Two makes share one reader.
        if (lowerMake == StringTable.GetTagName(-510363102) || lowerMake == StringTable.GetTagName(-510363090))
        {
            return new MultiMakeMakerNoteReader(isLittleEndian, data, offset);
        }

        if (lowerMake == StringTable.GetTagName(-510363130))
        {
            // Only this reader receives the base offset.
            return new CanonMakerNoteReader(isLittleEndian, data, offset, baseOffset);
        }

        if (lowerMake == StringTable.GetTagName(-510363118))
        {
            return new PanasonicMakerNoteReader(isLittleEndian, data, offset);
        }

        return null;
    }
}
