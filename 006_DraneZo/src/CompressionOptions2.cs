using System.IO;

///Represents a helper type used when writing PDF file.
internal sealed class CompressionOptions2 : IFilterStage {
  ///Creates an appropriate stream for saving the file.
  internal override Stream WrapStream(Stream output) {
    // The predictor is chosen again on each call so it matches the settings made so far.
    SelectPredictor();

    // PngNone is the initial value and differs from None, so without any setting a predictor stage
    // is still used.
    if (predictor != FilterType.None) {
      return new LzwEncoder(output, predictor, colors, bitsPerComponent, bitsPerPixel);
    }

    return new LzwEncoder(output);
  }

  ///Writes an appropriate filter description for the file.
  internal override void Initialize(ContentWriter3 writer) {
    SelectPredictor();

    writer.WriteNamedString(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290775));

    if (predictor != FilterType.None) {
      writer.WriteRaw(StringDecoder2.GetString(1580290790));
      writer.WriteDictionaryStart();

      writer.WriteNamedInt(StringDecoder2.GetString(1580290803), (int)predictor);

      if (colorsSet) {
        writer.WriteNamedInt(StringDecoder2.GetString(1580290690), colors);
      }

      if (bitsPerComponentSet) {
        writer.WriteNamedInt(StringDecoder2.GetString(1580290681), bitsPerComponent);
      }

      if (bitsPerPixelSet) {
        writer.WriteNamedInt(StringDecoder2.GetString(1580290704), bitsPerPixel);
      }

      writer.WriteDictionaryEnd();
    }
  }

  ///Selects an appropriate predictor type.
  private void SelectPredictor() {
    // Predictors are only chosen once some image parameter was set; three or more colors pick
    // Paeth for indexed images and Optimum otherwise.
    if (indexedSet || colorsSet || bitsPerPixelSet || bitsPerComponentSet) {
      if (isIndexed) {
        if (colors >= 3) {
          predictor = FilterType.PngPaeth;
        }
        else {
          predictor = FilterType.None;
        }
      }
      else {
        if (colors >= 3) {
          predictor = FilterType.PngOptimum;
        }
        else {
          predictor = FilterType.None;
        }
      }
    }
  }

  ///Gets the number of separate color components in image.
  internal int GetCompressionLevel() {
    return colors;
  }

  ///Sets the number of separate color components in image.
  internal void SetCompressionLevel(int value) {
    // Each setter ignores its default value (1, 1, 8), so setting a default does not mark it as
    // set or write it out.
    if (value != 1) {
      colors = value;
      colorsSet = true;
    }
  }

  ///Gets the number of bits per component in image.
  internal int GetWindowBits() {
    return bitsPerComponent;
  }

  ///Sets the number of bits per component in image.
  internal void SetWindowBits(int value) {
    if (value != 1) {
      bitsPerComponent = value;
      bitsPerComponentSet = true;
    }
  }

  ///Gets the number of bits allocated for a pixel in image.
  internal int GetMemoryLevel() {
    return bitsPerPixel;
  }

  ///Sets the number of bits allocated for a pixel in image.
  internal void SetMemoryLevel(int value) {
    if (value != 8) {
      bitsPerPixel = value;
      bitsPerPixelSet = true;
    }
  }

  ///Sets flag if image is color indexed.
  public void SetNoWrap(bool value) {
    isIndexed = value;
    indexedSet = true;
  }

  private FilterType predictor = FilterType.PngNone;
  private int colors = 1;
  private int bitsPerComponent = 1;
  private int bitsPerPixel = 8;
  private bool colorsSet;
  private bool bitsPerComponentSet;
  private bool bitsPerPixelSet;
  private bool isIndexed;
  private bool indexedSet;
 }
