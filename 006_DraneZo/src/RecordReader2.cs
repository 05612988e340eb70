/*
 * Reads font header fields, named data blocks and per-character entries from a big-endian stream
 * into font objects. Each method consumes the stream strictly in order, so every read, including
 * those whose value is dropped, keeps later fields at the right offset. Lengths taken from the
 * stream pass through s_checkedLength before bytes are read, so a length that is negative or
 * larger than what is left raises EndOfStreamException. WritePoint keeps an entry index in
 * lastIndex between calls, so a block can be filled over several calls.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;

internal sealed class RecordReader2 : FontDataDecoder
{
    /// <summary>
    /// Index saved by the previous WritePoint call. The azyk() path reads its buffer at this index,
    /// and the field is reset to 0 once Validate passes.
    /// </summary>
    private int lastIndex = -1;

    public RecordReader2()
    {
    }

    /// <summary>
    /// フォントヘッダーを読み込んで、フォント情報に格納します
    /// </summary>
    /// <param name="fil_source">読み込みを行うストリームのインスタンス</param>
    /// <param name="fil_dest">格納先のフォント情報のインスタンス</param>
    /// <param name="fil_index">ヘッダーの終了位置</param>
    internal override void WriteInt(BigEndianReader fil_source, FontFileInfo fil_dest, int fil_index)
    {
        FontHeader3 r_dest;
        byte[] r_bytes;
        byte[] r_height;
        string r_magickness;
        int r_last;

        int r_byteOrder = fil_source.beej();
        FontDataDecoder.WriteFontAttributes(FontCodeTables.GetFontType(r_byteOrder), fil_dest);

        // The byte read next and the one read after the proportion field are kept in r_bytes and
        // joined later.
        r_bytes = new byte[2];
        r_bytes[0] = fil_source.beej();
        fil_source.beej();

        fil_dest.SetPitch((short)fil_source.beee());
        fil_dest.SetSpacing((short)fil_source.beee());
        fil_dest.SetLeading((short)fil_source.beee());
        fil_dest.__n05e9adbeb015640e91c12e70(FontCodeTables.GetFontOrientation(fil_source.beej()));
        // SetBold receives the negation of the value read, so false from the stream means bold.
        fil_dest.SetBold(!fil_source.beeg());
        fil_dest.SetSymbols(FontCodeTables.GetSymbolSet(fil_source.beee()));
        fil_dest.SetAscent((short)fil_source.beee());
        fil_dest.SetDescent((short)fil_source.beee());
        fil_dest.dmou = (short)fil_source.beee();
        fil_dest.SetProportion(FontCodeTables.GetWidthType(fil_source.beel()));
        r_bytes[1] = fil_source.beej();

        // Wrapping the kept pair in a second BigEndianReader lets beeh read them as one value for
        // ReadPackedInt.
        BigEndianReader r_bytesReader = new BigEndianReader(new MemoryStream(r_bytes));
        int r_identification = r_bytesReader.beeh();
        FontDataDecoder.ReadPackedInt(r_identification, fil_dest);

        fil_dest.SetStroke(FontCodeTables.GetStrokeWeight(fil_source.beel()));

        r_height = new byte[2];
        r_height[0] = fil_source.beej();
        r_height[1] = fil_source.beej();
        FontDataDecoder.ReadCharacterPair(r_height, fil_dest);

        fil_dest.__naaa57f92560f2044adbe2f95(FontCodeTables.GetSerifStyle(fil_source.beej()));
        fil_dest.SetPrintQuality(FontCodeTables.GetQuality(fil_source.beej()));
        fil_dest.SetPlacement(FontCodeTables.GetFontPlacement(fil_source.beel()));
        fil_dest.SetXHeight(fil_source.beel());
        fil_dest.SetCapHeight(fil_source.beej());
        fil_dest.SetAscender((short)fil_source.beee());
        fil_dest.SetDescender((short)fil_source.beee());

        fil_source.beee();
        fil_source.beee();

        fil_dest.SetMinY(fil_source.beej());
        fil_dest.SetMaxY(fil_source.beej());
        fil_dest.SetKerning((short)fil_source.beee());

        r_last = (int)fil_source.beec();
        FontDataDecoder.ReadFlagAndChar(r_last, fil_dest);

        // The name field is a fixed 16 bytes decoded with the system default encoding; null
        // characters are stripped and surrounding whitespace is trimmed.
        r_magickness = System.Text.Encoding.Default.GetString(fil_source.beek(16));
        r_magickness = FontDataDecoder.StripNullChars(r_magickness);
        fil_dest.SetFontName(r_magickness.Trim());

        // From here on, fil_dest must be a FontHeader3; any other FontFileInfo makes this cast
        // throw InvalidCastException.
        r_dest = (FontHeader3)fil_dest;
        {
            r_dest.__ne0e21fb9058b5ace0925471c((short)fil_source.beee());
            r_dest.SetXHeight(fil_source.beed());
            r_dest.SetCapHeight((short)fil_source.beee());
            fil_source.beej();
            r_dest.__n9b85a4c1d6bfc07d37bb815a(fil_source.beej());
        }

        try
        {
            // Reads the bytes from the current position up to fil_index, for example 20 bytes at
            // position 80 with fil_index 100. If fil_index is behind the position, the
            // EndOfStreamException from s_checkedLength becomes the SystemException below, because
            // it derives from IOException.
            r_dest.__n971d61ccee9701a3e34633c2(fil_source.beek(s_checkedLength(fil_source, fil_index - fil_source.beea().Position)));
            int r_ret = -1; 
            // The body runs at least once. Entries are then read until a tag of -1 (0xFFFF after
            // the short cast) comes back or the stream is used up.
            do
            {
                r_ret = s_readEntryField(fil_source, r_dest);
            } while (r_ret != (-1) && fil_source.beea().Position < fil_source.beea().Length);

            fil_source.beej();
            r_dest.__nc4edaec6f65b3f238fab7688(fil_source.beej());
        }
        catch (System.IO.IOException)
        {
            throw new System.SystemException(StringTable5.Lookup(-844194851));
        }
    }

    /// <summary>
    /// 引数の指定に従ってフォント情報へ格納するバイト列を渡す。
    /// </summary>
    /// <param name="fil_source">読み込みを行うストリームのインスタンス</param>
    /// <param name="fil_dest">格納するフォント情報のインスタンス</param>
    /// <param name="fil_type">格納するデータの識別タイプ</param>
    internal override void WriteString(BigEndianReader fil_source, FontFileInfo fil_dest, string fil_type)
    {
        // The length and the data are read before fil_type is checked, so even an unsupported type
        // consumes its block.
        FontHeader3 r_dest = (FontHeader3)fil_dest;
        int r_length = (int)fil_source.beec();
        byte[] read = fil_source.beek(s_checkedLength(fil_source, r_length));

        // The six keys are tried in order and the first match receives the bytes; if none matches,
        // NotSupportedException is thrown with fil_type appended.
        if (FontKeyLookup.brjh(FontKeyIndex.Key1).Equals(fil_type))
        {
            r_dest.exfa(read);
            return;
        }
        if (FontKeyLookup.brjh(FontKeyIndex.Key2).Equals(fil_type))
        {
            r_dest.__n56b23d751444ffa72e24d0e3(read);
            return;
        }
        if (FontKeyLookup.brjh(FontKeyIndex.Key3).Equals(fil_type))
        {
            r_dest.exfc(read);
            return;
        }
        if (FontKeyLookup.brjh(FontKeyIndex.Key4).Equals(fil_type))
        {
            r_dest.exfe(read);
            return;
        }
        if (FontKeyLookup.brjh(FontKeyIndex.Key5).Equals(fil_type))
        {
            r_dest.exfg(read);
            return;
        }

        if (FontKeyLookup.brjh(FontKeyIndex.Key6).Equals(fil_type))
        {
            r_dest.exfi(read);
            return;
        }

        throw new System.NotSupportedException(StringTable5.Lookup(-844194918)+ fil_type);
    }

    /// <summary>
    /// ストリームからデータブロックを読み込んで、エントリに格納する
    /// </summary>
    /// <param name="fil_source">読み込みを行うストリームのインスタンス</param>
    /// <param name="fil_dest">格納するエントリのインスタンス</param>
    internal override void WritePoint(BigEndianReader fil_source, SoftFontEntry fil_dest)
    {
        BlockWriter r_fil_dest = (BlockWriter)fil_dest;
        int r_index;
        byte[] r_value = null;
        
        r_index = -1;

        // A size of 0 starts a new block, whose header gives the buffer length and the index.
        if (r_fil_dest.GetSize() == 0)
        {
            // After r_entryCount and one more value, r_entryCount - 2 bytes are skipped before the
            // total length is read.
            int r_entryCount = fil_source.beej();
            fil_source.beej();
            fil_source.beek(s_checkedLength(fil_source, r_entryCount - 2));
            short r_entryTotalLength = (short)fil_source.beee();
            // The buffer holds the total minus 4, so a total below 4 would give a negative size;
            // for example, a total of 10 gives a 6-byte buffer.
            if (r_entryTotalLength < 4)
            {
                throw new InvalidDataException();
            }
            r_fil_dest.__n4fe048c9aafbde08976149c6((short)(r_entryTotalLength - 4));
            r_value = new byte[r_entryTotalLength - 4];
            r_index = fil_source.beee();
        }
        else if (r_fil_dest.__n4ee697e46945ba73bb4e76e0())
        {
            // On this path the buffer comes from azyk() at the index that the previous call saved
            // in lastIndex.
            r_index = lastIndex;
            r_value = r_fil_dest.azyk()[r_index];
        }
        else
        {
            // Otherwise the buffer and the index come from the entry itself.
            r_value = r_fil_dest.GetData();
            r_index = r_fil_dest.__n6b4c67e6c26cc897150c58f4();
        }

        // A missing buffer or an index of -1 stops the read with a SystemException that includes
        // the index.
        if(r_value == null || r_index == (-1))
        {
            throw new System.SystemException(StringTable5.Lookup(-844192687)+ r_index);
        }

        try
        {
            int r_room = r_value.Length - r_fil_dest.GetSize();
            // A size beyond the buffer length cannot be filled; the end-of-stream error thrown
            // here is turned into a SystemException by the catch below.
            if (r_room < 0)
            {
                throw new EndOfStreamException();
            }
            // The read stops at the room left or at the stream's remaining length less 2, which
            // keeps the two trailing values read after the try. For example, a 6-byte buffer with
            // 2 filled and 5 bytes left in the stream asks for min(4, 3) = 3.
            int r_fil_length = fil_source.beem(r_value, r_fil_dest.GetSize() , Math.Min(r_room, (int)(fil_source.beea().Length - fil_source.beea().Position - 2)));
            // Size grows by the count beem returns, not by the count asked for.
            r_fil_dest.__n536841803b13fedff97b7047(r_fil_dest.GetSize() + r_fil_length);

            // When Validate passes, size goes back to 0 so the next call reads a new block header,
            // and lastIndex becomes 0; otherwise lastIndex keeps r_index for the next call.
            if (r_fil_dest.Validate())
            {
                r_fil_dest.__n536841803b13fedff97b7047(0);
                this.lastIndex = 0;
            }
            else
            {
                this.lastIndex = r_index;
            }

            if (r_fil_dest.__n4ee697e46945ba73bb4e76e0())
            {
                r_fil_dest.__n3d77e370bd83e01cdb229147(r_index, r_value);
            }
            else
            {
                r_fil_dest.SetData(r_value);
                r_fil_dest.__n819a76f7af71cf8ec2563477(r_index);
            }
        }
        catch (System.IO.IOException)
        {
            throw new System.SystemException(StringTable5.Lookup(-844192649));
        }

        // The two values held back from the data read are read last, and the second is passed to
        // __n22d03b4357ef27511a09f395.
        fil_source.beej();

        r_fil_dest.__n22d03b4357ef27511a09f395(fil_source.beej());

        return;
    }

    /// <summary>
    /// エントリのヘッダーとデータを読み込んで、格納する
    /// </summary>
    /// <param name="fil_source">読み込みを行うストリームのインスタンス</param>
    /// <param name="fil_dest">格納先のエントリのインスタンス</param>
    /// <param name="fil_prv">直前のエントリ</param>
    internal override void __n3445affacbee1e6cf0273d3b(BigEndianReader fil_source, SoftFontEntry fil_dest, SoftFontEntry fil_prv)
    {
        BlockWriter r_fil_dest = (BlockWriter)fil_dest;
        int r_unitSize;

        BlockWriter r_prv = (BlockWriter)fil_prv;

        int r_compressionType = fil_source.beej();

        short r_compressionMethod = (short)fil_source.beee();
        r_fil_dest.__n4fe048c9aafbde08976149c6(r_compressionMethod);
        // r_unitSize starts as the stored length minus 2 and loses 2 for each further field,
        // leaving the data length. For example, length 12 of class 2 gives 12 - 2 - 2 - 2 - 2 = 4,
        // and minus 2 more for the index leaves 2 data bytes.
        r_unitSize = r_compressionMethod - 2;

        // The class 0 code is checked first. Any other positive code is class 1, and class 2 adds
        // a checksum; a zero or negative code, unless it equals class 0's, throws
        // NotSupportedException.
        if (r_compressionType == CharacterClassTables.GetCode(Aspose.Pcl.Font.CharacterClass.TRUE_TYPE_CLASS0))
        {
            r_fil_dest.SetCharClass(Aspose.Pcl.Font.CharacterClass.TRUE_TYPE_CLASS0);
        }
        else if (r_compressionType > 0)
        {
            r_fil_dest.SetCharClass(Aspose.Pcl.Font.CharacterClass.TRUE_TYPE_CLASS1);

            short r_differenceIndex = fil_source.beed();
            r_fil_dest.azyf(r_differenceIndex);
            r_unitSize -= 2;

            int r_differenceOriginalSize = fil_source.beee();
            r_fil_dest.azyj(r_differenceOriginalSize);
            r_unitSize -= 2;

            if (r_compressionType == CharacterClassTables.GetCode(Aspose.Pcl.Font.CharacterClass.TRUE_TYPE_CLASS2))
            {
                r_fil_dest.SetCharClass(Aspose.Pcl.Font.CharacterClass.TRUE_TYPE_CLASS2);

                short r_differenceCheckSum = fil_source.beed();
                r_fil_dest.azyh(r_differenceCheckSum);
                r_unitSize -= 2;
            }
        }
        else
        {
            throw new System.NotSupportedException(StringTable5.Lookup(-844192708) + r_compressionType);
        }

        // 0xFFFF marks an entry without its own id; any other id is mapped through
        // FontCache3.OffsetValue.
        if (r_fil_dest.Id != 0xFFFF)
        { 
            r_fil_dest.SetId(FontCache3.OffsetValue(r_fil_dest.GetId()));
        }

        short r_index = (short)fil_source.beee();
        r_unitSize -= 2;

        byte[] r_value = fil_source.beek(s_checkedLength(fil_source, r_unitSize));

        if ((r_value == null) || (r_index == (-1)))
        {
            throw new System.Exception(StringTable5.Lookup(-844192687) + r_index);
        }

        // An entry without an id whose previous entry takes the __n4ee697e46945ba73bb4e76e0 path
        // is folded into that entry: it takes the previous id, and its data is added to the
        // previous entry under r_index.
        if((r_fil_dest.Id == 0xFFFF) && (r_prv != null) && (r_prv.__n4ee697e46945ba73bb4e76e0()))
        {
            r_fil_dest.SetId(r_prv.GetId());
            r_prv.__n3d77e370bd83e01cdb229147(r_index, r_value);
        }
        else
        {
            r_fil_dest.SetData(r_value);
            r_fil_dest.__n819a76f7af71cf8ec2563477(r_index);
        }

        return;
    }

    /// <summary>
    /// エントリを1つ読み込み、既知のタグであれば格納する
    /// </summary>
    /// <param name="fil_source">エントリを読み込むストリーム</param>
    /// <param name="fil_dest">格納先のフォント情報</param>
    /// <returns>読み込んだタグ</returns>
    private static int s_readEntryField(BigEndianReader fil_source, FontHeader3 fil_dest)
    {
        // The tag is cast to short, so 0xFFFF becomes -1, the value on which the header loop
        // stops.
        short r_tag = (short)fil_source.beee();
        int r_length = fil_source.beee();

        // Data is read for every tag, so an unknown tag is skipped over without breaking
        // alignment; only five tags are stored.
        byte[] r_bytes = fil_source.beek(s_checkedLength(fil_source, r_length));

        switch (r_tag)
        {
            case 0x4343:
                fil_dest.__n2aa21193f8ef28b1288f87be(r_bytes);
                break;
            case 0x4350:
                fil_dest.__n00f3616d0497d049ee8cd5f2(r_bytes);
                break;
            case 0x4754:
                fil_dest.__n56b23d751444ffa72e24d0e3(r_bytes);
                break;
            case 0x5041:
                fil_dest.__na4dc8205224426f50eaead84(r_bytes);
                break;
            case 0x585A:
                fil_dest.__n4e55b402dfc6e18dbc62e5f5(r_bytes);
                break;

            default:
                break;
        }

        return r_tag;
    }

    /// <summary>
    /// 読み込む長さがストリームの残りに収まることを確認する
    /// </summary>
    /// <param name="fil_source">読み込みを行うストリームのインスタンス</param>
    /// <param name="fil_length">読み込む長さ</param>
    /// <returns>読み込む長さ</returns>
    private static int s_checkedLength(BigEndianReader fil_source, long fil_length)
    {
        // With 10 bytes left, for example, a length of 12 or -1 throws EndOfStreamException, while
        // 10 is accepted.
        if (fil_length < 0 || fil_length > fil_source.beea().Length - fil_source.beea().Position)
        {
            throw new EndOfStreamException();
        }
        return (int)fil_length;
    }

}
