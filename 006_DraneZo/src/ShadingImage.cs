/*
 * Decodes sampled image data into a Bitmap and draws it through the stack's graphics.
 * ReadFromStream accepts either a dictionary operand (type 1, or type 3 whose mask dictionary
 * becomes softMask) or five positional operands, builds an instance, and replaces the top operand
 * with it. Execute walks rows, columns and components, reads bytes from the streams, scales each
 * sample through the decode ranges in colorFunction, and writes pixels or mask bits. When a
 * function source runs dry, it pushes that function and returns false. Because the row, column and
 * sample cursors are fields, the next Execute call resumes at the same sample.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Linq;

[Serializable]
internal partial class ShadingImage : ThrowingNode
{
    protected internal bool isMask;

    protected internal int width;

    protected internal int height;

    protected internal System.Drawing.Drawing2D.Matrix matrix;

    /// <summary>
    /// One entry per data item when the data are functions; the matching streams entry is filled
    /// later from the stack.
    /// </summary>
    protected internal ValueList3[] functions;

    protected internal IStreamSource[] streams;

    /// <summary>
    /// True when each colour component has its own source; Execute then uses sampleIndex as the
    /// source index.
    /// </summary>
    protected internal bool hasMultipleStreams;

    protected internal int bitsPerSample;

    /// <summary>
    /// Decode array with two entries, low and high, per component.
    /// </summary>
    protected internal ValueList3 colorFunction;

    protected internal bool isIndexed;

    protected internal bool hasAlpha;

    protected internal ShadingImage softMask;

    protected internal System.Drawing.Bitmap output;

    protected internal int bitsPerPixel;

    protected internal int rowStride;

    protected internal int componentCount;

    /// <summary>
    /// Scaled values of the pixel currently being decoded, one per component.
    /// </summary>
    protected internal float[] sampleValues;

    /// <summary>
    /// columnIndex, rowIndex and sampleIndex persist across Execute calls so decoding can resume
    /// after a function is pushed.
    /// </summary>
    protected internal int columnIndex;

    protected internal int rowIndex;

    protected internal int sampleIndex;

    /// <summary>
    /// Set when Execute has pushed a function for more data; the next Execute then expects a
    /// TextSegment6 result on the stack.
    /// </summary>
    protected internal bool needsRecompute;

    /// <summary>
    /// One bit per pixel, rowStride bytes per row, filled with 255 at construction. Execute clears
    /// bits for zero samples.
    /// </summary>
    protected internal byte[] maskBuffer;

    private GlyphShape host;

    protected internal readonly int byteBits = 8;

    /// <summary>
    /// Three RGB slots by default; the constructor replaces it with four when the image uses a
    /// mask, to hold alpha.
    /// </summary>
    protected internal int[] pixelComponents = new int[3];

    #region ISerializable Members
    public ShadingImage(SerializationInfo info, StreamingContext context)
    {
    }
    #endregion

    protected internal ShadingImage()
    {
    }

    /// <summary>
    /// Validates the bit depth, captures the data sources and decode ranges, allocates the output
    /// bitmap and computes the row layout. The cursors start at zero.
    /// </summary>
    protected internal ShadingImage(bool image_mask, int image_width, int image_height, int image_bits_per_comp, ValueList3 image_matrix, DocumentItem[] data, ValueList3 decoding, bool image_indexed, bool image_packed, bool image_usesmask)
    {
      this.hasAlpha = image_usesmask;
      this.isMask = image_mask;
      this.width = image_width;
      this.height = image_height;

      // Only 1, 2, 4 and 8 bits per component are accepted. The ArgumentException is caught by
      // ReadFromStream and reported as an error.
      if (image_bits_per_comp != 1 && image_bits_per_comp != 2 && image_bits_per_comp != 4 && image_bits_per_comp != 8)
      {
          throw new ArgumentException();
      }

      this.bitsPerSample = image_bits_per_comp;

      float[] temp = image_matrix.ToFloatArray();
      // The matrix array must supply at least six numbers.
      this.matrix = new System.Drawing.Drawing2D.Matrix(temp[0], temp[1], temp[2], temp[3], temp[4], temp[5]);
      this.hasMultipleStreams = data.Length > 1;
      this.functions = new ValueList3[data.Length];
      this.streams = new IStreamSource[data.Length];

      // The type of the first entry decides how every entry is stored; a later entry of the other
      // kind fails the cast.
      if (data[0] is ValueList3)
      {
        for (int i = 0; i < data.Length; i++)
        {
          this.functions[i] = (ValueList3)data[i];
        }
      }
      else if (data[0] is IStreamSource)
      {
          for (int i = 0; i < data.Length; i++)
          {
              this.streams[i] = (IStreamSource)data[i];
          }
      } else {
        throw new System.ArgumentException();
      }

      this.colorFunction = decoding;
      // Two decode entries per component. For example, six entries give three components and three
      // sampleValues slots.
      this.componentCount = colorFunction.Size() / 2;
      this.sampleValues = new float[componentCount];

      this.isIndexed = image_indexed;

      // With a mask the bitmap carries alpha in 32bpp ARGB; otherwise it is 24bpp RGB.
      if (image_usesmask)
      {
          this.output = new System.Drawing.Bitmap(this.width, this.height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
          this.pixelComponents = new int[4];
      }
      else
      {
          this.output = new System.Drawing.Bitmap(this.width, this.height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
      }

      this.bitsPerPixel = bitsPerSample * componentCount;
      // Bytes per row, rounded up. For example, width 10 with three 8-bit components gives 240
      // bits, so 30 bytes.
      this.rowStride = (int)System.Math.Ceiling((double)(this.width * this.bitsPerPixel) / byteBits);

      // Sub-byte pixels are recomputed. Width 10 at 1 bit is 10 bits, which rounds up to 2 bytes.
      // Unpacked data are padded to a multiple of 4: 4*(2/4)+4-2 = 2 extra bytes, giving 4.
      if (this.bitsPerPixel < byteBits)//less than byte
      {
        this.rowStride = (this.width * this.bitsPerPixel) / 8;
        if ((this.width * this.bitsPerPixel) % 8 > 0)
          rowStride++;
        if (!image_packed)
        {
          if (this.rowStride % 4 > 0)
          {
            int padding = 4 * (this.rowStride / 4) + 4 - this.rowStride;
            rowStride += padding;
          }
        }
        if (this.isMask)
          maskBuffer = Enumerable.ToArray(Enumerable.Repeat((byte)255, this.rowStride * output.Height));
      }

      this.needsRecompute = false;

      this.columnIndex = this.rowIndex = this.sampleIndex = 0;
    }

    public override string GetName()
    {
      return StringTable5.Lookup(-845026271);
    }

    /// <summary>
    /// Returns true when an error was reported and false when a new image replaced the top operand.
    /// </summary>
    public virtual bool ReadFromStream(EvalStack parser, bool nonInlineImage)
    {
      if (parser.MatchesTypes(typeof(ConfigSection)))
      {
        ConfigSection dic = parser.PeekAsBinding();
        try
        {
          ShadingImage image = null;
          // Only types 1 and 3 are handled; any other value reports an EmptyResultMarker error.
          int imageType = dic.GetInt(StringTable5.Lookup(-845026243));
          if (imageType == 1 || imageType == 3)
          {
            try
            {
              if (imageType == 1)
              {
                image = CreateFunction(dic, nonInlineImage, null, false, parser);
              }
              else
              {
                // For type 3, the picture is built from a nested dictionary with usesAlpha true,
                // so its bitmap is allocated with an alpha channel.
                image = CreateFunction(dic.GetNode(StringTable5.Lookup(-845026099)), false, null, true, parser);
              }
            }
            catch (Exception ex)
            {
              // The message thrown by CreateFunction for inline-dictionary restrictions becomes a
              // DisplayNameProvider error; any other failure is wrapped in a new Exception.
              if (ex.Message.Equals(StringTable5.Lookup(-845026082)))
              {
                DocumentItem.ReportError(parser, new DisplayNameProvider());
                return true;
              }
              throw new Exception(StringTable5.Lookup(-845048999), ex);
            }

            if (imageType == 3)
            {
              // A second integer entry must equal 3 before the mask dictionary is read; otherwise
              // an optional console message is written and an error is reported.
              if (dic.GetInt(StringTable5.Lookup(-845026067)) != 3)
              {
                if (ContentLoader.GetGlobalSuppress())
                {
                  Console.WriteLine(StringTable5.Lookup(-845026167));
                }
                DocumentItem.ReportError(parser, new EmptyResultMarker());
                return true;
              }

              ConfigSection maskDic = dic.GetNode(StringTable5.Lookup(-845026056));
              try
              {
                // Passing the picture as parent makes CreateFunction attach the mask as its
                // softMask and return the same picture.
                image = CreateFunction(maskDic, false, image, false, parser);
              }
              catch (Exception ex)
              {
                if (ex.Message.Equals(StringTable5.Lookup(-845026082)))
                {
                  DocumentItem.ReportError(parser, new DisplayNameProvider());
                  return true;
                }
                throw new Exception(StringTable5.Lookup(-845048999), ex);
              }
            }

            // Only the dictionary operand is left, and the finished image takes its place.
            parser.GetOperands().Pop();
            ((ObjectList)parser.GetOperands()).Push(image);
            return false;
          }

          if (ContentLoader.GetGlobalSuppress())
          {
            Console.Write(StringTable5.Lookup(-845025963));
          }
          DocumentItem.ReportError(parser, new EmptyResultMarker());
          return true;
        }
        catch (NullReferenceException)
        {
          DocumentItem.ReportError(parser, new EmptyResultMarker());
          return true;
        }
        catch (ArgumentException)
        {
          DocumentItem.ReportError(parser, new EmptyResultMarker());
          return true;
        }
      }
      else if (parser.MatchesTypes(typeof(IntegerValue), typeof(IntegerValue), typeof(DocumentItem), typeof(ValueList3), typeof(DocumentItem)))
      {
        // Operands are taken from the top down: data, matrix, then the mask invert flag or the bit
        // depth, then height and width.
        DocumentItem[] data = new DocumentItem[1];
        data[0] = parser.PopItem();
        ValueList3 image_matrix = parser.PeekAsOperation();
        ValueList3 decoding;
        int bits_per_comp;
        // In mask mode the depth is fixed at 1 bit; a true flag gives decode [1, 0], which inverts
        // the samples.
        bool image_mask = nonInlineImage;
        if (image_mask)
        {
          bits_per_comp = 1;
          if (parser.PeekAsBoolValue().GetValue())
          {
            decoding = new ValueList3(new double[2] { 1, 0 }, parser.IsBusy());
          }
          else
          {
            decoding = new ValueList3(new double[2] { 0, 1 }, parser.IsBusy());
          }
        }
        else
        {
          bits_per_comp = parser.PeekAsIntValue().GetInt();
          decoding = new ValueList3(new double[2] { 0, 1 }, parser.IsBusy());
        }

        int image_height = parser.PeekAsIntValue().GetInt();
        int image_width = parser.PeekAsIntValue().GetInt();

        try
        {
          // Type errors from bad operands surface as ArgumentException or InvalidCastException and
          // are reported as UnsupportedError.
          ShadingImage image = new ShadingImage(image_mask, image_width, image_height, bits_per_comp, image_matrix, data, decoding, false, IsTerminal(parser));

          // The remaining top operand is replaced by the new image.
          parser.GetOperands().Pop();
          ((ObjectList)parser.GetOperands()).Push(image);
        }
        catch (ArgumentException)
        {
            DocumentItem.ReportError(parser, new UnsupportedError());
            return true;
        }
        catch (InvalidCastException)
        {
            DocumentItem.ReportError(parser, new UnsupportedError());
            return true;
        }
        return false;
      }
      else
      {
        DocumentItem.ReportError(parser, new UnsupportedError());
        return true;
      }
    }

    /// <summary>
    /// Builds an image from dictionary entries. A true flag entry means the data entry is an array
    /// of per-component sources; otherwise it is a single item. Inline dictionaries reject multiple
    /// sources and any depth other than 1.
    /// </summary>
    protected ShadingImage CreateFunction(ConfigSection dic, bool inlineImageDict,
                   ShadingImage parent, bool usesAlpha, EvalStack parser)
    {
      DocumentItem[] data;
      int image_width = dic.GetInt(StringTable5.Lookup(-844737428));
      int image_height = dic.GetInt(StringTable5.Lookup(-844739764));
      ValueList3 image_matrix = dic.GetArray(StringTable5.Lookup(-845026033));

      DocumentItem temp = dic.GetEntryByName(StringTable5.Lookup(-845026019));

      if (temp != null && ((BoolValue)temp).GetValue())
      {
        if (inlineImageDict)
        {
            throw new Exception(StringTable5.Lookup(-845026082));
        }
        data = dic.GetArray(StringTable5.Lookup(-845033608)).ToItemArray();
      }
      else
      {
        data = new DocumentItem[1];
        data[0] = dic.GetEntryByName(StringTable5.Lookup(-845033608));
      }

      int bits_per_comp = dic.GetInt(StringTable5.Lookup(-845034253));
      if (inlineImageDict && bits_per_comp != 1)
      {
          throw new Exception(StringTable5.Lookup(-845026082));
      }

      ValueList3 decoding = dic.GetArray(StringTable5.Lookup(-845037291));

      BoolValue is_indexed = (BoolValue)dic.GetEntryByName(StringTable5.Lookup(-845025997));
      bool image_indexed = is_indexed != null ? is_indexed.GetValue() : false;
      // Without a parent, the new image is returned. With one, it is stored as the parent's
      // softMask and the parent is returned.
      if (parent == null)
      {
          return new ShadingImage(inlineImageDict, image_width, image_height, bits_per_comp, image_matrix, data,
                decoding, image_indexed, IsTerminal(parser), usesAlpha);
      }

      parent.softMask = new ShadingImage(inlineImageDict, image_width, image_height, bits_per_comp, image_matrix, data,
            decoding, image_indexed, IsTerminal(parser));
      return parent;
    }

    public GlyphShape GetHost()
    {
        return host;
    }

    public void SetHost(GlyphShape value)
    {
        host = value;
    }

    public override bool Execute(EvalStack stack)
    {
      // When the current colour space matches this name, one-component samples are treated as
      // palette indices.
      bool isPaletteSpace = stack.GetGraphics().GetColorSpaceName().Equals(StringTable5.Lookup(-845087210));
      bool endOfData = false;
      int streamIndex = hasMultipleStreams ? sampleIndex : 0;
      // Re-entry after a pushed function: the result on the stack becomes that source's stream,
      // and an empty segment ends the data.
      if (functions[streamIndex] != null && needsRecompute)
      {
        if (!stack.MatchesTypes(typeof(TextSegment6)))
        {
          DocumentItem.ReportError(stack, new UnsupportedError());
          return true;
        }
        TextSegment6 segment = stack.PeekAsArrayRef();
        if (segment.GetCount() <= 0)
        {
          endOfData = true;
        }
        streams[streamIndex] = segment;
      }
      // Flate or preview sources are swapped for in-memory streams before reading.
      PrepareStream(streams, streamIndex);

      IEnumerator<bool> maskBits = null;
      int maskPadding = 0;
      // Mask rows are padded to whole bytes. Width 10 needs 2 bytes, or 16 bits, so 6 padding bits
      // are skipped at each row end.
      if (softMask != null)
      {
        maskBits = new BitReader2(softMask.streams[0].GetStream()).GetEnumerator();
        int maskRowBytes = width / 8;
        if (width % 8 > 0)
        {
          maskRowBytes++;
        }
        maskPadding = maskRowBytes * 8 - width;
      }

      int currentByte = -1;
      // One offset per possible source, all -1, so the first sample of each source reads a byte.
      int[] offsets = new int[4];
      ResetOffsets(offsets);
      try
      {
        while (rowIndex < height && !endOfData)
        {
          while (columnIndex < width && !endOfData)
          {
            while (sampleIndex < componentCount && !endOfData)
            {
              // Bit position of the sample. With 4-bit gray at column 3, bitOffset is 12,
              // byteOffset is row*rowStride+1 and shift is 8-4-4 = 0, giving the low nibble.
              // Column 2 gives shift 4, the high nibble.
              int bitOffset = columnIndex * bitsPerPixel + sampleIndex * bitsPerSample;
              int byteOffset = rowIndex * rowStride + bitOffset / byteBits;
              int shift = byteBits - (bitOffset & (byteBits - 1)) - bitsPerSample;
              streamIndex = hasMultipleStreams ? sampleIndex : 0;
              // A new byte is fetched only when the sample lies past the last byte read from that
              // source, so one byte serves several sub-byte samples.
              if (byteOffset > offsets[streamIndex])
              {
                offsets[streamIndex] = byteOffset;
                if (functions[streamIndex] != null)
                {
                  // A negative value from GetVersion means this source has no byte left.
                  currentByte = streams[streamIndex] != null ? streams[streamIndex].GetVersion() : -1;
                  if (currentByte < 0)
                  {
                    // Pushes a copy of the function, or the first TextSegment6 item of an enabled
                    // ArrayNode, and returns false so the caller can run it and call Execute
                    // again. The cursor fields keep the position.
                    needsRecompute = true;
                    ValueList3 function = (ValueList3)functions[streamIndex].Clone();
                    if (function is ArrayNode && !function.IsDisabled())
                    {
                      if (((ArrayNode)function).Length > 1)
                      {
                        DocumentItem.ReportError(stack, new ThrottleStep());
                      }
                      DocumentItem item = function.Items[function.Offset];
                      if (item is TextSegment6)
                      {
                        ((ObjectList)stack.GetOperands()).Push(item);
                      }
                      else
                      {
                        DocumentItem.ReportError(stack, new ThrottleStep());
                      }
                    }
                    else
                    {
                      ((ObjectList)stack.GetOperands()).Push(function);
                    }
                    return false;
                  }
                  needsRecompute = false;
                }
                else
                {
                  currentByte = streams[streamIndex].GetVersion();
                  if (currentByte < 0)
                  {
                    // A TextSegment6 source is reset and read again; any other exhausted source
                    // ends the data, leaving the remaining pixels unwritten.
                    if (streams[streamIndex] is TextSegment6)
                    {
                      streams[streamIndex].Reset();
                      currentByte = streams[streamIndex].GetVersion();
                    }
                    else
                    {
                      endOfData = true;
                    }
                  }
                }
              }

              // Isolates the sample bits. With byte 167 (10100111), shift 4 and 4 bits: 167>>4 =
              // 10, and 10 & 15 = 10.
              int sample = (currentByte >> shift) & ((1 << bitsPerSample) - 1);
              float low = ((ActionTypeBase)colorFunction.GetItem(sampleIndex * 2)).GetFloat();
              float high = ((ActionTypeBase)colorFunction.GetItem(sampleIndex * 2 + 1)).GetFloat();
              // Maps the sample linearly into the decode range. With decode [0, 1] and 4 bits,
              // sample 10 gives 10/15 ≈ 0.667.
              sampleValues[sampleIndex] = low + sample * (high - low) / ((1 << bitsPerSample) - 1);
              sampleIndex++;
            }

            if (isMask)
            {
              // A zero sample clears the pixel's bit in maskBuffer, and any other value sets it.
              // Column 10 addresses byte 1 of the row with bit 128>>2 = 32.
              float bit = sampleValues[0] == 0f ? 1f : 0f;
              int maskOffset = rowIndex * rowStride + (columnIndex >> 3);
              byte maskBit = (byte)(128 >> (columnIndex & 7));
              if (bit == 0f)
              {
                maskBuffer[maskOffset] |= maskBit;
              }
              else
              {
                maskBuffer[maskOffset] &= (byte)(maskBit ^ 255);
              }
            }
            else
            {
              float[] rgb;
              // One component goes through the palette or a single-channel conversion, three or
              // four through their own conversions; any other count reports an error and stops.
              switch (componentCount)
              {
                case 1:
                  if (isPaletteSpace)
                  {
                    if (stack.GetGraphics().GetColorSpace().HasSource())
                    {
                      rgb = ((ColorPalette5)stack.GetGraphics().GetColorSpace()).GetColorComponents((int)sampleValues[0], stack);
                    }
                    else
                    {
                      rgb = ColorConvert.ToNormalizedRgb(((ColorPalette5)stack.GetGraphics().GetColorSpace()).GetColor((int)sampleValues[0]));
                    }
                  }
                  else
                  {
                    rgb = ColorConvert.ConvertToRgb(sampleValues, StringTable5.Lookup(-844685079));
                  }
                  break;
                case 3:
                  rgb = ColorConvert.ConvertToRgb(sampleValues, StringTable5.Lookup(-844685064));
                  break;
                case 4:
                  rgb = ColorConvert.ConvertToRgb(sampleValues, StringTable5.Lookup(-844685094));
                  break;
                default:
                  DocumentItem.ReportError(stack, new DisplayNameProvider());
                  return true;
              }

              float alpha = 1f;
              if (softMask != null)
              {
                alpha = ReadMaskAlpha(maskBits);
              }
              // Normalized RGB in 0..1 is scaled to 0..255 and truncated.
              pixelComponents[0] = (int)(rgb[0] * 255f);
              pixelComponents[1] = (int)(rgb[1] * 255f);
              pixelComponents[2] = (int)(rgb[2] * 255f);
              if (softMask != null)
              {
                pixelComponents[3] = (int)(alpha * 255f);
                output.SetPixel(columnIndex, rowIndex, Color.FromArgb(pixelComponents[3], pixelComponents[0], pixelComponents[1], pixelComponents[2]));
              }
              else
              {
                output.SetPixel(columnIndex, rowIndex, Color.FromArgb(pixelComponents[0], pixelComponents[1], pixelComponents[2]));
              }
            }

            sampleIndex = 0;
            columnIndex++;
          }

          // Skips the mask's row padding bits so the next row starts at a byte boundary.
          if (softMask != null)
          {
            for (int skip = 0; skip < maskPadding; skip++)
            {
              maskBits.MoveNext();
            }
          }
          columnIndex = 0;
          ResetOffsets(offsets);
          rowIndex++;
        }

        if (isMask)
        {
          // The mask bitmap is replaced by a 1bpp indexed image, and each maskBuffer row of
          // rowStride bytes is copied to the matching scanline.
          output = new Bitmap(output.Width, output.Height, PixelFormat.Format1bppIndexed);
          BitmapData bits = output.LockBits(new Rectangle(0, 0, output.Width, output.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);
          for (int row = 0; row < output.Height; row++)
          {
            Marshal.Copy(maskBuffer, row * rowStride, new IntPtr(bits.Scan0.ToInt64() + row * bits.Stride), rowStride);
          }
          output.UnlockBits(bits);
        }

        // When buffered data remain after decoding, one more byte is read with state 3 and
        // committed; if the data end, the buffer is restored.
        if (streams[0] is DocumentStream)
        {
          BufferedStreamBase buffered = (BufferedStreamBase)streams[0].GetStream();
          if (buffered.HasBufferedData())
          {
            buffered.SetState(3);
            try
            {
              streams[0].GetStream().ReadByte();
              if (streams[0].GetStream() is BufferedStreamBase)
              {
                ((BufferedStreamBase)streams[0].GetStream()).Commit();
              }
            }
            catch (EndOfDataException)
            {
              buffered.Restore();
            }
          }
          if (streams[0].GetStream() is IFlagProvider)
          {
            streams[0].GetStream().Flush();
          }
        }

        // With a host glyph, the bitmap and matrix are stored on it and drawn as a tagged image;
        // otherwise the image is drawn directly.
        if (host != null)
        {
          host.SetIcon(output);
          host.SetTransform(matrix);
          stack.GetGraphics().DrawTaggedImage(host.GetCode(), host.GetLabel(), output, matrix);
        }
        else
        {
          stack.GetGraphics().DrawImage(output, matrix);
        }
      }
      catch (IOException)
      {
        DocumentItem.ReportError(stack, new ErrorInfo());
      }
      catch (InvalidCastException)
      {
        DocumentItem.ReportError(stack, new UnsupportedError());
      }
      // Returns true once the image has been drawn and also after an IO or cast error has been
      // reported.
      return true;
    }

    private static void ResetOffsets(int[] offsets)
    {
      for (int i = 0; i < offsets.Length; i++)
      {
        offsets[i] = -1;
      }
    }

    /// <summary>
    /// Replaces the source at index with a DocumentStream over decoded bytes. Flate data are
    /// decompressed here unless the decode array has exactly six entries, in which case the
    /// encoder's decoded data are used. Preview sources contribute their compressed bytes.
    /// </summary>
    private void PrepareStream(IStreamSource[] sources, int index)
    {
      if (sources[index] != null)
      {
        if (sources[index].GetStream() is FlateEncoder)
        {
          if (colorFunction.Size() != 6)
          {
            MemoryStream encoded = new MemoryStream(((FlateEncoder)sources[index].GetStream()).GetEncodedData());
            MemoryStream decoded = new MemoryStream();
            FlateDecoder decoder = new FlateDecoder();
            decoder.Decompress(encoded, decoded);
            decoded.Position = 0L;
            sources[index] = new DocumentStream(new ByteArrayStream(decoded), true);
            return;
          }
          byte[] raw = ((FlateEncoder)sources[index].GetStream()).GetDecodedData();
          sources[index] = new DocumentStream(new ByteArrayStream(raw), true);
          return;
        }
        if (sources[index].GetStream() is PreviewProvider)
        {
          byte[] raw = ((PreviewProvider)sources[index].GetStream()).ReadCompressedData();
          sources[index] = new DocumentStream(new ByteArrayStream(raw), true);
        }
      }
    }

    /// <summary>
    /// Reads one mask bit per pixel: a set bit gives 0 and a clear bit gives 1, mapped through the
    /// mask's decode pair. With [0, 1] a set bit yields alpha 0. Throws when the mask runs out of
    /// bits.
    /// </summary>
    private float ReadMaskAlpha(IEnumerator<bool> maskBits)
    {
      float alpha = 1f;
      if (!maskBits.MoveNext())
      {
        throw new Exception(StringTable5.Lookup(-845025855));
      }
      if (maskBits.Current)
      {
        alpha = 0f;
      }
      float low = ((ActionTypeBase)softMask.colorFunction.GetItem(0)).GetFloat();
      float high = ((ActionTypeBase)softMask.colorFunction.GetItem(1)).GetFloat();
      alpha = low + alpha * (high - low);
      return alpha;
    }
}
