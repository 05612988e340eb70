/*
 * Reads a TIFF header and its first image file directory from a stream, starting where the stream
 * stands at construction. It keeps the size, resolution, color and compression fields it
 * recognises. Missing fields keep their defaults, and a header without the number 42 leaves all of
 * them. Every offset from the file is added to the recorded start position, so the TIFF may sit
 * inside a larger stream. IsSupportedLayout then checks the collected values against the bilevel,
 * grayscale, palette, RGB and CMYK combinations accepted here.
 */
namespace DraneZo
{
  using System.IO;

  internal sealed class TiffMetadata
  {
    /// <summary>
    /// Base for every offset read from the file; it is recorded before Read moves the stream.
    /// </summary>
    private readonly long startPosition;
    private uint imageWidth;
    private uint imageLength;
    private double xResolution;
    private double yResolution;
    private PhotometricInterpretation photometric = PhotometricInterpretation.Unknown;
    private ResolutionUnit resolutionUnit = ResolutionUnit.Inch;
    private CodecInfo compression = CodecInfo.None;
    private PlanarConfiguration planarConfiguration = PlanarConfiguration.Contiguous;
    private InkSet inkSet = InkSet.Cmyk;
    /// <summary>
    /// Defaults apply when a tag is absent: a single bitsPerSample entry of 0 passes the bilevel
    /// check, and inkSet and numberOfInks already match the CMYK test.
    /// </summary>
    private ushort samplesPerPixel = 1;
    private ushort numberOfInks = 4;
    private ushort[] bitsPerSample = new ushort[1];

    /// <summary>
    /// Initializes a new instance of the <see cref="TiffMetadata"/> class.
    /// </summary>
    /// <param name="source">
    /// The source.
    /// </param>
    public TiffMetadata(ReaderAdapter source)
    {
      this.startPosition = source.GetBaseStream().Position;
      this.Read(source);
    }

    private void Read(ReaderAdapter source)
    {
      // The flag is true only for the 0x4D4D marker. In that case the adapter's big-endian values
      // are used as they are, while any other marker sends every later value through BitUtil's
      // reverse functions.
      bool isLittleEndian = source.ReadBigEndianInt16() == 0x4D4D;
      // 42 is the TIFF version number; anything else ends reading with the defaults kept.
      if (ReadUInt16(source, isLittleEndian) != 42)
      {
        return;
      }

      var ifdOffset = ReadUInt32(source, isLittleEndian);
      source.GetBaseStream().Position = this.startPosition + ifdOffset;

      var entries = ReadUInt16(source, isLittleEndian);
      // Every directory entry is 12 bytes: tag, type and count take 8, and the last 4 hold the
      // value or an offset to it. currentEntry is advanced before reading, so jumping to a value
      // elsewhere does not lose the place of the next entry.
      var currentEntry = source.GetBaseStream().Position;

      for (var i = 0; i < entries; ++i)
      {
        source.GetBaseStream().Position = currentEntry;
        currentEntry += 12;

        var tag = ReadUInt16(source, isLittleEndian);
        var type = ReadUInt16(source, isLittleEndian);
        var count = ReadUInt32(source, isLittleEndian);

        // Values larger than 4 bytes are stored elsewhere: more than 4 BYTE or ASCII items, more
        // than 2 SHORTs, more than 1 LONG, or any RATIONAL of 8 bytes. BitsPerSample with 3 SHORTs
        // needs 6 bytes, so its offset is followed, while a count of 1 is read in place. Because
        // && binds tighter than ||, the first clause means type 1 or 2 with count above 4.
        if ((type == 1 || type == 2) && count > 4 || (type == 3 && count > 2) || (type == 4 && count > 1) || (type == 5))
        {
          var valueOffset = ReadUInt32(source, isLittleEndian);
          source.GetBaseStream().Position = this.startPosition + valueOffset;
        }

        // Tags not listed are skipped, and a repeated tag overwrites the earlier value.
        switch (tag)
        {
          case 0x100:
            // Width and length accept SHORT (type 3) or, for any other type, LONG.
            this.imageWidth = type == 3 ? ReadUInt16(source, isLittleEndian) : ReadUInt32(source, isLittleEndian);
            break;
          case 0x101:
            this.imageLength = type == 3 ? ReadUInt16(source, isLittleEndian) : ReadUInt32(source, isLittleEndian);
            break;
          case 0x011a:
            this.xResolution = ReadRational(source, isLittleEndian);
            break;
          case 0x011b:
            this.yResolution = ReadRational(source, isLittleEndian);
            break;
          case 0x0106:
            this.photometric = (PhotometricInterpretation)ReadUInt16(source, isLittleEndian);
            break;
          case 0x0128:
            this.resolutionUnit = (ResolutionUnit)ReadUInt16(source, isLittleEndian);
            break;
          case 0x103:
            this.compression = (CodecInfo)ReadUInt16(source, isLittleEndian);
            break;
          case 0x102:
            this.bitsPerSample = ReadUInt16Array(source, isLittleEndian, count);
            break;
          case 0x011c:
            this.planarConfiguration = (PlanarConfiguration)ReadUInt16(source, isLittleEndian);
            break;
          case 0x0115:
            this.samplesPerPixel = ReadUInt16(source, isLittleEndian);
            break;
          case 0x014C:
            this.inkSet = (InkSet)ReadUInt16(source, isLittleEndian);
            break;
          case 0x014E:
            this.numberOfInks = ReadUInt16(source, isLittleEndian);
            break;
        }
      }
    }

    /// <summary>
    /// Determines whether the data starts with a TIFF byte order mark.
    /// </summary>
    /// <param name="rawdata">
    /// The rawData parameter.
    /// </param>
    /// <returns>
    /// True if the data starts with a TIFF byte order mark.
    /// </returns>
    public static bool IsTiffHeader(byte[] rawdata)
    {
      var returnObj = default(bool);
      using (var ms = new MemoryStream(rawdata))
      {
        returnObj = IsTiffHeader(ms);
      }

      return returnObj;
    }

    /// <summary>
    /// Determines whether the stream starts with a TIFF byte order mark.
    /// </summary>
    /// <param name="stream">
    /// The stream parameter.
    /// </param>
    /// <returns>
    /// True if the stream starts with a TIFF byte order mark.
    /// </returns>
    public static bool IsTiffHeader(Stream stream)
    {
      // Both markers have two equal bytes, so the byte order of ReadInt16 does not matter. The
      // stream advances by two bytes, and fewer than two bytes throw EndOfStreamException.
      var bitOrder = new BinaryReader(stream).ReadInt16();
      return bitOrder == 0x4949 || bitOrder == 0x4D4D;
    }

    private static ushort ReadUInt16(ReaderAdapter input, bool isLittleEndian)
    {
      // Values come from the adapter's big-endian read and pass through BitUtil.ReverseUInt16 only
      // when the flag is false.
      var tag = input.ReadBigEndianUInt16();
      if (!isLittleEndian)
      {
        tag = BitUtil.ReverseUInt16(tag);
      }

      return tag;
    }

    private static uint ReadUInt32(ReaderAdapter input, bool isLittleEndian)
    {
      var count = input.ReadBigEndianUInt32();
      if (!isLittleEndian)
      {
        count = BitUtil.ReverseUInt32(count);
      }

      return count;
    }

    private static ushort[] ReadUInt16Array(ReaderAdapter input, bool isLittleEndian, uint count)
    {
      var stream = input.GetBaseStream();
      // Checks that count SHORTs fit in the remaining bytes before allocating: with 5 bytes left,
      // 5 / 2 = 2, so a count of 3 throws.
      if (count > (stream.Length - stream.Position) / 2)
      {
        throw new EndOfStreamException();
      }

      var returnObj = new ushort[count];

      for (var i = 0; i < returnObj.Length; ++i)
      {
        returnObj[i] = ReadUInt16(input, isLittleEndian);
      }

      return returnObj;
    }

    private static double ReadRational(ReaderAdapter input, bool isLittleEndian)
    {
      var part1 = ReadUInt32(input, isLittleEndian);
      var part2 = ReadUInt32(input, isLittleEndian);

      // This is floating-point division, so a resolution of 300/1 gives 300, while 1/2 gives 0.5. A zero
      // denominator yields 0 instead of throwing.
      return part2 != 0 ? (double)part1 / part2 : 0d;
    }

    /// <summary>
    /// Gets the image width, or 100 when it is not set.
    /// </summary>
    public int GetImageWidth()
    {
      // Zero, whether the tag was missing or held 0, is reported as 100.
      if (this.imageWidth == 0)
      {
        return 100;
      }

      return (int)this.imageWidth;
    }

    /// <summary>
    /// Gets the image length, or 100 when it is not set.
    /// </summary>
    public int GetImageLength()
    {
      if (this.imageLength == 0)
      {
        return 100;
      }

      return (int)this.imageLength;
    }

    /// <summary>
    /// Gets the horizontal resolution.
    /// </summary>
    public double GetXResolution() => this.xResolution;

    /// <summary>
    /// Gets the vertical resolution.
    /// </summary>
    public double GetYResolution() => this.yResolution;

    /// <summary>
    /// Determines whether the image layout is supported.
    /// </summary>
    /// <returns>
    /// True if the resolution unit and the image layout are supported.
    /// </returns>
    public bool IsSupportedLayout()
    {
      // Resolution units other than None, Inch and Centimeter are rejected before the color layout
      // is examined.
      if (this.resolutionUnit != ResolutionUnit.None && this.resolutionUnit != ResolutionUnit.Inch && this.resolutionUnit != ResolutionUnit.Centimeter)
      {
        return false;
      }

      return this.IsBilevel() || this.IsGrayscale() || this.IsPalette() || this.IsRgb() || this.IsCmyk();
    }

    private bool IsBilevel()
    {
      // Bilevel.
      if ((this.photometric == PhotometricInterpretation.WhiteIsZero) || (this.photometric == PhotometricInterpretation.BlackIsZero))
      {
        // Bilevel accepts a depth of 1, or of 0, the default when BitsPerSample is missing, with
        // no compression, CCITT, LZW or PackBits.
        if ((this.bitsPerSample[0] == 0 || this.bitsPerSample[0] == 1))
        {
          if (compression == CodecInfo.None || compression == CodecInfo.CcittHuffman || compression == CodecInfo.CcittFax3 || compression == CodecInfo.CcittFax4 || compression == CodecInfo.Lzw)
          {
            return true;
          }

          if (compression == CodecInfo.PackBits)
          {
            return true;
          }
        }
      }

      return false;
    }

    private bool IsGrayscale()
    {
      // Grayscale.
      if ((this.photometric == PhotometricInterpretation.WhiteIsZero) || (this.photometric == PhotometricInterpretation.BlackIsZero))
      {
        if (this.bitsPerSample[0] == 4 || this.bitsPerSample[0] == 8 || this.bitsPerSample[0] == 16)
        {
          if (compression == CodecInfo.None ||
              compression == CodecInfo.Lzw)
          {
            return true;
          }

          if (compression == CodecInfo.PackBits)
          {
            return true;
          }
        }
      }

      return false;
    }

    private bool IsPalette()
    {
      // Palette.
      if ((this.photometric == PhotometricInterpretation.Palette))
      {
        if (bitsPerSample[0] == 1 ||
            bitsPerSample[0] == 4 ||
            bitsPerSample[0] == 8)
        {
          if (compression == CodecInfo.None || compression == CodecInfo.Lzw || compression == CodecInfo.PackBits)
          {
            return true;
          }
        }
      }

      return false;
    }

    private bool IsRgb()
    {
      // RGB.
      if ((this.photometric == PhotometricInterpretation.Rgb))
      {
        // Needs interleaved samples, one BitsPerSample entry per sample and a uniform depth. So 3
        // samples with 8,8,8 pass, while 3 samples with a single entry do not.
        if ((this.planarConfiguration == PlanarConfiguration.Contiguous) &&
            (this.bitsPerSample.Length == samplesPerPixel) &&
            this.HasUniformBitDepth())
        {
          if (this.compression == CodecInfo.None ||
              this.compression == CodecInfo.Lzw ||
              this.compression == CodecInfo.OJpeg ||
              this.compression == CodecInfo.PackBits)
          {
            return true;
          }
        }
      }

      return false;
    }

    private bool IsCmyk()
    {
      // CMYK.
      if ((this.photometric == PhotometricInterpretation.Separated))
      {
        // CMYK also requires the CMYK ink set with exactly 4 inks, besides the same sample checks
        // as RGB.
        if ((this.planarConfiguration == PlanarConfiguration.Contiguous) &&
            (this.inkSet == InkSet.Cmyk) &&
            (this.numberOfInks == 4) &&
            (this.bitsPerSample.Length == samplesPerPixel) &&
            this.HasUniformBitDepth())
        {
          if (this.compression == CodecInfo.None ||
              this.compression == CodecInfo.Lzw ||
              this.compression == CodecInfo.OJpeg ||
              this.compression == CodecInfo.PackBits)
          {
            return true;
          }
        }
      }

      return false;
    }

    private bool HasUniformBitDepth()
    {
      // True only when the first depth is 8 or 16 and every entry equals it: [8,8,8] and
      // [16,16,16] pass, while [8,8,16] and [4,4,4] fail.
      var returnValue = (this.bitsPerSample[0] == 8 || this.bitsPerSample[0] == 16);
      for (var i = 0; i < this.bitsPerSample.Length; ++i)
      {
        returnValue = returnValue && this.bitsPerSample[i] == this.bitsPerSample[0];
      }

      return returnValue;
    }
  }
}
