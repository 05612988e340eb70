/*
 * Decodes a bitmap soft font from a big-endian stream into a font header and its glyphs. WriteInt
 * reads the fixed header fields in stream order and maps each raw code through FontCodeTables.
 * WriteString handles keyed extension segments (resolution and matrix). WritePoint reads a glyph
 * descriptor while the glyph is still empty, then its bitmap, which is either plain or run-length
 * encoded. ReadGlyph accepts only plain bitmap glyphs. Every bitmap row is padded up to whole
 * bytes, and the padded width is written back to the glyph.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Pcl.Font;

internal sealed class SoftFontBitmapReader : FontDataDecoder
{
    /// <summary>
    /// Field order is fixed by the format, so each read, including the discarded ones, must stay in
    /// place or every later field shifts.
    /// </summary>
    internal override void WriteInt(BigEndianReader reader, FontFileInfo header, int size)
    {
        int fontType = reader.beej();
        FontDataDecoder.WriteFontAttributes(FontCodeTables.GetFontType(fontType), header);
        // The style value is split across two non-adjacent bytes. The first byte is taken here and
        // the second after the width type, and a separate reader over the two-byte buffer turns
        // them back into one value.
        byte[] styleBytes = new byte[2];
        styleBytes[0] = reader.beej();
        reader.beej();
        header.SetPitch((short)reader.beee());
        header.SetSpacing((short)reader.beee());
        header.SetLeading((short)reader.beee());
        int orientation = reader.beej();
        header.__n05e9adbeb015640e91c12e70(FontCodeTables.GetFontOrientation(orientation));
        // The stored flag is inverted before it becomes the bold setting.
        header.SetBold(!reader.beeg());
        int symbolSet = reader.beee();
        header.SetSymbols(FontCodeTables.GetSymbolSet(symbolSet));
        header.SetAscent((short)reader.beee());
        header.SetDescent((short)reader.beee());
        header.dmou = (short)reader.beee();
        int widthType = reader.beel();
        header.SetProportion(FontCodeTables.GetWidthType(widthType));
        styleBytes[1] = reader.beej();
        BigEndianReader styleReader = new BigEndianReader(new MemoryStream(styleBytes));
        int style = styleReader.beeh();
        FontDataDecoder.ReadPackedInt(style, header);
        int strokeWeight = reader.beel();
        header.SetStroke(FontCodeTables.GetStrokeWeight(strokeWeight));
        byte[] typeface = new byte[2];
        typeface[0] = reader.beej();
        typeface[1] = reader.beej();
        FontDataDecoder.ReadCharacterPair(typeface, header);
        int serifStyle = reader.beej();
        header.__naaa57f92560f2044adbe2f95(FontCodeTables.GetSerifStyle(serifStyle));
        int quality = reader.beej();
        header.SetPrintQuality(FontCodeTables.GetQuality(quality));
        int placement = reader.beel();
        header.SetPlacement(FontCodeTables.GetFontPlacement(placement));
        header.SetXHeight(reader.beel());
        header.SetCapHeight(reader.beej());
        header.SetAscender((short)reader.beee());
        header.SetDescender((short)reader.beee());
        reader.beee();
        reader.beee();
        header.SetMinY(reader.beej());
        header.SetMaxY(reader.beej());
        header.SetKerning((short)reader.beee());
        int fontNumber = (int)reader.beec();
        FontDataDecoder.ReadFlagAndChar(fontNumber, header);
        // The name is a 16-byte field decoded with the platform default encoding, then stripped of
        // null characters and trimmed.
        string str = Encoding.Default.GetString(reader.beek(16));
        str = FontDataDecoder.StripNullChars(str);
        header.SetFontName(str.Trim());
        // Only the resolution-bearing header format carries two more values here; other formats go
        // straight to the description.
        if (header.GetHeaderFormat().Equals(SoftFontHeaderFormat.BITMAP_WITH_RESOLUTION))
        {
            BitmapFontHeader bitmapHeader = (BitmapFontHeader)header;
            bitmapHeader.__n677c9d0fbb05a7b2fac40edd((short)reader.beee());
            bitmapHeader.__n3f34989d0cc0df635f3bd7fe((short)reader.beee());
        }
        try
        {
            // Everything but the final byte becomes the description. Example: length 100 at
            // position 90 requests 9 characters. An IOException is swallowed, so a short trailer
            // just leaves the description unset.
            if (reader.beea().Position < reader.beea().Length - 1L)
            {
                char[] chars = reader.beei((int)((reader.beea().Length - 1L) - reader.beea().Position));
                string description = new string(chars);
                header.SetDescription(description);
            }
        }
        catch (IOException)
        {
        }
    }

    internal override void WriteString(BigEndianReader reader, FontFileInfo header, string key)
    {
        // The cast runs before the key is checked, so a header that is not a BitmapFontHeader
        // fails for every key.
        BitmapFontHeader bitmapHeader = (BitmapFontHeader)header;
        if (FontKeyLookup.brjh(FontKeyIndex.BitmapResolution).Equals(key))
        {
            reader.beec();
            bitmapHeader.__n677c9d0fbb05a7b2fac40edd((short)reader.beee());
            bitmapHeader.__n3f34989d0cc0df635f3bd7fe((short)reader.beee());
            // The two resolution values read just above must be equal, otherwise the segment is
            // rejected as unsupported.
            if (bitmapHeader.__n378544bc94ac79f745b04ced() != bitmapHeader.__n005ee24d311890f77ae48f30())
            {
                throw new NotSupportedException(StringTable5.Lookup(-844195546));
            }
        }
        else
        {
            if (FontKeyLookup.brjh(FontKeyIndex.Matrix).Equals(key))
            {
                long declaredLength = (long)reader.beec();
                long remaining = reader.beea().Length - reader.beea().Position;
                // The declared matrix length is checked against the bytes left before anything is
                // allocated. A negative or oversized length ends with EndOfStreamException instead
                // of a huge buffer.
                if (declaredLength < 0L || declaredLength > remaining)
                {
                    throw new EndOfStreamException();
                }
                int length = (int)declaredLength;
                byte[] matrix = reader.beek(length);
                bitmapHeader.gpyr(matrix);
                return;
            }
            // Any key other than resolution or matrix is rejected, and the key is appended to the
            // message.
            throw new NotSupportedException(StringTable5.Lookup(-844195349) + key);
        }
    }

    internal override void WritePoint(BigEndianReader reader, SoftFontEntry entry)
    {
        BitmapGlyph glyph = (BitmapGlyph)entry;
        CharacterClass characterClass = glyph.__n5447f02bd765b31fe22d4fa3();
        // A glyph with no data yet gets its descriptor read first, with two discarded bytes.
        // Otherwise the stored character class decides the decoding, and bitmap data goes in at
        // offset GetSize().
        if (glyph.GetSize() == 0)
        {
            reader.beej();
            int num = reader.beej();
            characterClass = FontCodeTables.GetCharacterClass(num);
            glyph.__na796c6435c8b209f8c1efeec(characterClass);
            num = reader.beej();
            glyph.__n05e9adbeb015640e91c12e70(FontCodeTables.GetFontOrientation(num));
            reader.beej();
            glyph.__n5302e4742890baeacffa0603(reader.beed());
            glyph.__nf1726e3f7492fbd2130e710d(reader.beed());
            glyph.__n8ab2d5481fd269e35aee46c4((short)reader.beee());
            glyph.__nb893ae5eee687166657748d5((short)reader.beee());
            glyph.__n9dc9ab255f737a33053002f5(reader.beed());
        }
        try
        {
            if (characterClass.Equals(CharacterClass.BITMAP_COMPRESSED))
            {
                this.ReadCompressedBitmap(reader, glyph);
            }
            else
            {
                this.ReadUncompressedBitmap(reader, glyph);
            }
        }
        catch (IOException inner)
        {
            // Read failures are rethrown as SystemException with the IOException as the inner
            // exception.
            throw new SystemException(StringTable5.Lookup(-844195393), inner);
        }
    }

    internal override void ReadGlyph(BigEndianReader reader, SoftFontEntry entry, SoftFontEntry previous)
    {
        BitmapGlyph dest = (BitmapGlyph)entry;
        int num = reader.beej();
        // Only the plain bitmap class code is accepted, and any other code is reported in the
        // exception text.
        if (num != CharacterClassTables.GetCode(CharacterClass.BITMAP))
        {
            throw new NotSupportedException(StringTable5.Lookup(-844195242) + num);
        }
        dest.__na796c6435c8b209f8c1efeec(CharacterClass.BITMAP);
        dest.__n5302e4742890baeacffa0603(reader.beed());
        dest.__nf1726e3f7492fbd2130e710d(reader.beed());
        dest.__n8ab2d5481fd269e35aee46c4((short)reader.beee());
        dest.__nb893ae5eee687166657748d5((short)reader.beee());
        SoftFontBitmapReader.ReadAlignedBitmap(reader, dest);
    }

    internal void ReadUncompressedBitmap(BigEndianReader reader, BitmapGlyph glyph)
    {
        // Row width is rounded up to a multiple of 8. Example: 13 becomes 16, so 2 bytes per row
        // times the row count is allocated.
        int num = glyph.__n82ebfe51149e986c07e88cc6();
        if (num % 8 != 0)
        {
            num = 8 * (num / 8) + 8;
        }
        glyph.SetData(new byte[(num / 8) * glyph.__n075407b7edde781406566adf()]);
        // At most the bytes left in the stream are read, so a short stream leaves the rest of the
        // buffer zero, and the size grows only by the count actually read.
        int num2 = reader.beem(glyph.GetData(), glyph.GetSize(), (int)(reader.beea().Length - reader.beea().Position));
        glyph.__n536841803b13fedff97b7047(glyph.GetSize() + num2);
        glyph.__n8ab2d5481fd269e35aee46c4((short)num);
    }

    protected internal static void ReadAlignedBitmap(BigEndianReader reader, BitmapGlyph glyph)
    {
        int num = glyph.__n82ebfe51149e986c07e88cc6();
        if (num % 8 != 0)
        {
            num = 8 * (num / 8) + 8;
        }
        // Unlike the uncompressed path, the full padded size is read in one call.
        byte[] bytes = reader.beek((num / 8) * glyph.__n075407b7edde781406566adf());
        glyph.SetData(bytes);
        glyph.__n8ab2d5481fd269e35aee46c4((short)num);
    }

    public void ReadCompressedBitmap(BigEndianReader reader, BitmapGlyph glyph)
    {
        int num = 0;
        int num2 = glyph.__n82ebfe51149e986c07e88cc6();
        if (num2 % 8 != 0)
        {
            num2 = 8 * (num2 / 8) + 8;
        }
        byte[] array = new byte[(num2 / 8) * glyph.__n075407b7edde781406566adf()];
        // Decoding stops once the buffer is full or fewer than two bytes remain. Each record is a
        // repeat-count byte followed by run lengths.
        while (glyph.GetSize() + num < array.Length && reader.beea().Position + 1L < reader.beea().Length)
        {
            int num3 = reader.beej() & 255;
            int num4 = 0;
            char c = '0';
            char[] value = new char[num2];
            ArrayFillHelper.cteq(value, 0, value.Length, '0');
            // Runs alternate, starting with '0', until they cover the unpadded width. A run past
            // the padded row is clipped, and the padding stays '0'.
            while (num4 < glyph.__n82ebfe51149e986c07e88cc6() && reader.beea().Position < reader.beea().Length)
            {
                int num5 = reader.beej() & 255;
                if (num4 + num5 > value.Length)
                {
                    num5 = value.Length - num4;
                }
                ArrayFillHelper.cteq(value, num4, num5, c);
                num4 += num5;
                if (c == '0')
                {
                    c = '1';
                }
                else
                {
                    c = '0';
                }
            }
            int num6 = num2 / 8;
            byte[] array2 = new byte[num2 / 8];
            // Each 8-character slice is parsed as a binary number. Example: width 10 with runs 3,
            // 4 and 3 gives 0001111000 plus padding, which yields bytes 0x1E and 0x00.
            for (int i = 0; i < num6; i++)
            {
                string s = new string(value, i * 8, 8);
                int num7 = Convert.ToInt32(s, 2);
                array2[i] = (byte)num7;
            }
            int num8 = array2.Length;
            // The decoded row is written repeat-count plus one times. The last copy is cut short
            // at the end of the buffer, and copies after that write nothing.
            for (int j = 0; j < num3 + 1; j++)
            {
                if (glyph.GetSize() + num + array2.Length > array.Length)
                {
                    num8 = array.Length - (glyph.GetSize() + num);
                }
                Array.Copy(array2, 0, array, glyph.GetSize() + num, num8);
                num += num8;
            }
        }
        glyph.SetData(array);
        glyph.__n536841803b13fedff97b7047(glyph.GetSize() + num);
        glyph.__n8ab2d5481fd269e35aee46c4((short)num2);
    }
}
