/*
 * Converts packed pixel rows between color layouts, packs variable-width codes into
 * length-prefixed byte blocks, and exposes element and object types to a host binding layer by
 * registering their named attributes, methods and properties. Each ConvertPixels override walks
 * the data the same way: a row starts at sourceOffset plus row times esqg in the source and at row
 * times destinationStride plus destinationOffset in the destination, and each pixel advances both
 * cursors by its byte width. The ElementBinding subclasses supply an element name, usually a
 * namespace, and a RegisterAttributes body whose getters wrap values with cxub or ValueConverter
 * and whose setters convert input with Convert.ChangeType. The TypeRegistrationBase subclasses
 * cache a CLR type in a static constructor and register property-name keys as read-write.
 * BitWriter gathers codes into a buffer, hands full blocks to its ActionHost, and closes the
 * stream with an end block in FinishBlock.
 */
using System;

/// <summary>
/// Reads four bytes per source pixel and writes three destination bytes per pixel, with no alpha.
/// </summary>
internal sealed class CmykToRgb : PixelConverterBase {
  public CmykToRgb() {
  }

  protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height,
    byte[] destination, int destinationOffset, int destinationStride) {
    ColorSpaceInfo.eywn();

    for (int row = 0; row < height; row++) {
      // Each row restarts from sourceOffset plus esqg times row, so padding at the end of a source
      // row never shifts the next row.
      int rowStart = sourceOffset + esqg * row;
      int target = row * destinationStride + destinationOffset;
      int index = rowStart;
      for (int column = 0; column < width; column++) {
        // Each byte is inverted to 1 - byte/255 here, and the formula below inverts it back, so a
        // source byte of 255 gives full intensity and 0 gives none.
        double cyan = 1 - source[index++] / 255.0;
        double magenta = 1 - source[index++] / 255.0;
        double yellow = 1 - source[index++] / 255.0;
        double black = 1 - source[index++] / 255.0;
        // The output is source channel byte times source black byte over 255. For example, cyan
        // byte 255 and black byte 128 give 255 * 1 * 0.502 = 128. The clamp only guards the range,
        // and the cast truncates any fraction.
        destination[target++] = (byte)Clamp(255.0 * (1 - cyan) * (1 - black), 0, 255);
        destination[target++] = (byte)Clamp(255.0 * (1 - magenta) * (1 - black), 0, 255);
        destination[target++] = (byte)Clamp(255.0 * (1 - yellow) * (1 - black), 0, 255);
      }
    }
  }

  private static double Clamp(double value, double min, double max) {
    // Values already inside [min, max] pass through unchanged.
    return value < min ? min : value > max ? max : value;
  }
}
/// <summary>
/// Expands two-byte gray-plus-alpha pixels into three equal RGB bytes.
/// </summary>
internal sealed class GrayAlphaToRgb : PixelConverterBase {
  public GrayAlphaToRgb() {
  }

  protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height,
    byte[] destination, int destinationOffset, int destinationStride) {
    for (int row = 0; row < height; row++) {
      int rowStart = sourceOffset + esqg * row;
      int target = row * destinationStride + destinationOffset;
      int index = rowStart;
      for (int column = 0; column < width; column++) {
        byte gray = source[index++];
        // Steps over the alpha byte. The output has no alpha channel, so transparency is dropped.
        ++index;
        destination[target++] = gray;
        destination[target++] = gray;
        destination[target++] = gray;
      }
    }
  }
}
/// <summary>
/// Turns two-byte 5-5-5 pixels into a gray byte followed by an opaque alpha byte.
/// </summary>
internal sealed class Rgb555ToGrayAlpha : PixelConverterBase {
  public Rgb555ToGrayAlpha() {
  }

  protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height,
    byte[] destination, int destinationOffset, int destinationStride) {
    for (int row = 0; row < height; row++) {
      int rowStart = sourceOffset + esqg * row;
      int target = row * destinationStride + destinationOffset;
      // The offset is relative to rowStart and grows by 2 per pixel, because each source pixel
      // takes two bytes.
      int offset = 0;
      for (int column = 0; column < width; column++) {
        // The first byte is the low half, so bytes 0x1F, 0x00 decode to 31, which is pure blue.
        var pixel = (int)(source[rowStart + offset] | (source[rowStart + offset + 1] << 8));
        // Each 5-bit field (0..31) is scaled by 255/31 and rounded by adding 0.5 before flooring.
        // A field of 31 gives 255, and 16 gives floor(131.6 + 0.5) = 132. The top bit of the
        // 16-bit value is masked out of all three fields.
        byte red = (byte)(Math.Floor(8.225806451612904d * ((pixel & 0b01111100_00000000) >> 10) + 0.5d));
        byte green = (byte)(Math.Floor(8.225806451612904d * ((pixel & 0b00000011_11100000) >> 5) + 0.5d));
        var blue = (byte)(Math.Floor(8.225806451612904d * (pixel & 0b00000000_00011111) + 0.5d));
        // The weights add up to 1, so the gray value stays near 0..255. The cast truncates, so
        // pure red (255, 0, 0) becomes 54, not 54.2.
        destination[target++] = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
        // Every output pixel is fully opaque.
        destination[target++] = 255;
        offset += 2;
      }
    }
  }
}
/// <summary>
/// Describes type gts to the registration base by its property-name keys and base type.
/// </summary>
internal sealed class FillPropertyMapper : TypeRegistrationBase {
  /// <summary>
  /// Set once in the static constructor and returned by ClrType. All instances share it.
  /// </summary>
  private static readonly Type clrType;

  public FillPropertyMapper() {
  }

  static FillPropertyMapper() {
    clrType = typeof(gts);
  }

  public override void RegisterProperties() {
    // Each key is looked up from the string table and registered as read-write. Two of these keys
    // are also registered by the Stroke, Shadow, Effect and Text mappers.
    crpy(StringTable.zlf(-881136263), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
  }

  public override Type ClrType() {
    return clrType;
  }

  protected override Type BaseClrType() {
    // The base type is the shared HostObjectBridge.objectType, not a type of its own.
    return HostObjectBridge.objectType;
  }
}
/// <summary>
/// Follows the FillPropertyMapper pattern for type rtt but registers only the two shared keys.
/// </summary>
internal sealed class StrokePropertyMapper : TypeRegistrationBase {
  private static readonly Type clrType;

  public StrokePropertyMapper() {
  }

  static StrokePropertyMapper() {
    clrType = typeof(rtt);
  }

  public override void RegisterProperties() {
    crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
  }

  public override Type ClrType() {
    return clrType;
  }

  protected override Type BaseClrType() {
    return HostObjectBridge.objectType;
  }
}
/// <summary>
/// Writes four destination bytes per pixel and takes alpha from the source only when there is a
/// fifth byte.
/// </summary>
internal sealed class CmykToRgba : PixelConverterBase {
  public CmykToRgba() {
  }

  protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height,
    byte[] destination, int destinationOffset, int destinationStride) {
    int index;
    int target;
    int row;
    int column;
    double black;

    // eywn is called once before the loops, so every pixel in the call uses the same layout
    // choice.
    bool hasAlpha = ColorSpaceInfo.eywn() == 5;

    for (row = 0; row < height; row++) {
      int rowStart = sourceOffset + esqg * row;
      target = row * destinationStride + destinationOffset;
      index = rowStart;
      for (column = 0; column < width; column++) {
        double cyan = 1 - source[index++] / 255.0;
        double magenta = 1 - source[index++] / 255.0;
        double yellow = 1 - source[index++] / 255.0;
        black = 1 - source[index++] / 255.0;
        // The yellow-derived value goes first and the cyan-derived value third, which is the
        // reverse of CmykToRgb's channel order. The formula per channel is otherwise the same:
        // channel byte times black byte over 255.
        destination[target++] = (byte)Math.Max(0.0, Math.Min(255.0, 255 * (1 - yellow) * (1 - black)));
        destination[target++] = (byte)Math.Max(0.0, Math.Min(255.0, 255 * (1 - magenta) * (1 - black)));
        destination[target++] = (byte)Math.Max(0.0, Math.Min(255.0, 255 * (1 - cyan) * (1 - black)));
        // When alpha is present index advances past it, so the next pixel starts five bytes on.
        destination[target++] = (byte)(hasAlpha ? source[index++] : 255);
      }
    }
  }
}
/// <summary>
/// Maps three input bytes to three output bytes through the inherited table bclh, using fixed-point
/// sums.
/// </summary>
internal sealed class LookupTableConverter : ImageConverterBase {
  public LookupTableConverter() {
  }

  protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height,
    byte[] destination, int destinationOffset, int destinationStride) {
    for (int row = 0; row < height; row++) {
      int rowStart = sourceOffset + esqg * row;
      int target = row * destinationStride + destinationOffset;
      int index = rowStart;
      for (int column = 0; column < width; column++) {
        var first = source[index++];
        var second = source[index++];
        var third = source[index++];
        // Skips the fourth byte of each four-byte source pixel.
        ++index;
        // Each output sums three bclh entries, one per input byte, at offsets that are multiples
        // of 256. It then shifts right by 16, which treats the entries as having 16 fractional
        // bits. For example, a sum of 0x00800000 gives 128.
        destination[target++] = (byte)((bclh[first] + bclh[second + 256] + bclh[third + 512]) >> 16);
        destination[target++] = (byte)((bclh[first + 768] + bclh[second + 1024] + bclh[third + 1280]) >> 16);
        destination[target++] = (byte)((bclh[first + 1280] + bclh[second + 1536] + bclh[third + 1792]) >> 16);
      }
    }
  }
}
/// <summary>
/// Binds CanvasSourceAsset: two numeric size attributes and two methods.
/// </summary>
internal sealed class ViewAdapter : ElementBinding<CanvasSourceAsset> {
  public ViewAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880877762);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880878109);
  }

  protected override void RegisterAttributes(AttributeRegistry<CanvasSourceAsset>.Builder builder) {
    // The setter converts the incoming value to ulong. Convert.ChangeType throws OverflowException
    // for negative or too-large numbers, and InvalidCastException for null.
    builder.cxuh(StringTable.zlf(-881162750), MemberKind.ReadWrite, asset => cxub((object)asset.Width),
(asset, value) => asset.Width = (ulong)Convert.ChangeType(value.apuz(), typeof(ulong)));
    builder.cxuh(StringTable.zlf(-881163022), MemberKind.ReadWrite, asset => cxub((object)asset.Height),
(asset, value) => asset.Height = (ulong)Convert.ChangeType(value.apuz(), typeof(ulong)));
    // The first argument must already be a string, because a direct cast throws on other types.
    // The second goes through Convert.ChangeType, so numeric strings are parsed into the double
    // quality.
    builder.cxug(StringTable.zlf(-880877818),
      (asset, args) => {
        var type = (string)args[0].zoz();
        var quality = (double)Convert.ChangeType(args[1].zoz(), typeof(double));
        string result = asset.cuys(type, quality);
        return cxub(result);
      });
    builder.cxug(StringTable.zlf(-880877802), (asset, args) => {
      var contextId = (string)args[0].zoz();
      // The options array is read only when a second argument exists. Otherwise cuyv receives
      // null.
      var options = args.Length > 1 ? (object[])args[1].zoz() : null;
      var result = asset.cuyv(contextId, options);
      // A result that is not an ElementReference, null included, is returned as the default value
      // instead of being wrapped.
      return result is ElementReference reference ? ValueConverter.dygb(reference, ckio()).dyfz() : default;
    });
  }
}
/// <summary>
/// Binds mcw's X and Y as read-write floats.
/// </summary>
internal sealed class PointAdapter : ElementBinding<mcw> {
  public PointAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880899620);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880900055);
  }

  protected override void RegisterAttributes(AttributeRegistry<mcw>.Builder builder) {
    builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, point => cxub((object)point.X),
(point, value) => point.X = (float)Convert.ChangeType(value.apuz(), typeof(float)));
    builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, point => cxub((object)point.Y),
(point, value) => point.Y = (float)Convert.ChangeType(value.apuz(), typeof(float)));
  }
}
/// <summary>
/// Resolves percentage lengths against a reference length taken from the element geometry.
/// </summary>
internal sealed class PercentLengthCalculator : LengthCalculatorBase {
  public PercentLengthCalculator() {
  }

  protected override LengthValue ComputePercentageLength(ElementGeometry geometry, double percent) {
    var referenceLength = geometry.bzko().bykn().aspq(UnitSystem.adtl);
    // For example, 50 percent of a reference length of 200 gives 0.5 * 200 = 100, which is then
    // passed to dcgx.
    return LengthFactory.dcgx(percent / 100d * referenceLength);
  }
}
/// <summary>
/// Exposes qxv's PreserveAspectRatio and Href as read-only wrapped references.
/// </summary>
internal sealed class ImageAdapter : ElementBinding<qxv> {
  public ImageAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880870956);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880875790);
  }

  protected override void RegisterAttributes(AttributeRegistry<qxv>.Builder builder) {
    builder.cxuh(StringTable.zlf(-880870980), MemberKind.ReadOnly, image => {
      ElementReference reference = image.PreserveAspectRatio;
      // A missing reference is returned as null rather than passed to ValueConverter. The null
      // setter passed after the getter keeps the attribute read-only.
      return reference == null ? null : ValueConverter.dygb(reference, ckio()).dyfz();
    },
null);
    builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadOnly, image => {
      ElementReference reference = image.Href;
      return reference == null ? null : ValueConverter.dygb(reference, ckio()).dyfz();
    }, null);
  }
}
/// <summary>
/// Follows the FillPropertyMapper pattern for type omf with the two shared keys.
/// </summary>
internal sealed class ShadowPropertyMapper : TypeRegistrationBase {
  private static readonly Type clrType;

  public ShadowPropertyMapper() {
  }

  static ShadowPropertyMapper() {
    clrType = typeof(omf);
  }

  public override void RegisterProperties() {
    crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
  }

  public override Type ClrType() {
    return clrType;
  }

  protected override Type BaseClrType() {
    return HostObjectBridge.objectType;
  }
}
/// <summary>
/// Expands two-byte gray samples into opaque RGBA.
/// </summary>
internal sealed class Gray16ToRgba : PixelConverterBase {
  public Gray16ToRgba() {
  }

  protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height,
    byte[] destination, int destinationOffset, int destinationStride) {
    for (int row = 0; row < height; row++) {
      int rowStart = sourceOffset + esqg * row;
      int target = row * destinationStride + destinationOffset;
      int index = rowStart;
      for (int column = 0; column < width; column++) {
        // Only the first byte of each two-byte sample is read. The second byte is skipped by the
        // index += 2 below.
        byte gray = source[index];
        destination[target++] = gray;
        destination[target++] = gray;
        destination[target++] = gray;
        destination[target++] = 255;
        index += 2;
      }
    }
  }
}
/// <summary>
/// Packs codes least-significant bit first into a buffer. It sends the buffer as blocks through
/// output, each prefixed with its length.
/// </summary>
internal class BitWriter : BitWriterBase {
  /// <summary>
  /// This is the number of bytes reserved at the front of buffer for the length prefix.
  /// WriteBlockHeader writes only buffer[0].
  /// </summary>
  private int headerSize;
  private int capacity;
  private byte[] buffer;
  /// <summary>
  /// The count of pending bits in bitBuffer that are not yet stored as a byte. It stays below 8
  /// after WriteBits returns.
  /// </summary>
  private int bitCount;
  private int bitBuffer;
  /// <summary>
  /// The next free index in buffer. It equals headerSize when no payload is waiting.
  /// </summary>
  private int position;
  private ActionHost output;

  /// <summary>
  /// The public constructor uses a one-byte header and default settings for the base.
  /// </summary>
  public BitWriter(ActionHost output, int codeSize) : this(output, codeSize, 1, ActionFlags.None, 0, null, -1) {
  }

  protected BitWriter(ActionHost output, int codeSize, int headerLength, ActionFlags flags, int option, ActionOwner owner,
    int limit) : base(codeSize, flags, option, owner, limit) {
    headerSize = 1;
    this.output = output ?? throw new ArgumentNullException(StringTable.zlf(-881597843));
    headerSize = headerLength;
    // The buffer holds 255 payload bytes after the header, so a block's length always fits in the
    // one-byte prefix.
    buffer = new byte[255 + headerSize];
    position = headerSize;
    capacity = buffer.Length;
  }

  protected byte[] GetBuffer() {
    return buffer;
  }

  protected ActionHost GetOutput() {
    return output;
  }

  /// <summary>
  /// Sends any pending payload and leftover bits, then an end block, then passes code to
  /// output.aird.
  /// </summary>
  public override void FinishBlock(int code) {
    base.FinishBlock(code);
    dhqg(bkli());
    // The buffer still holds unsent payload.
    if (position != headerSize) {
      if (bitCount != 0) {
        // The partial byte fits in the buffer, so it goes out in the same block.
        if (position < capacity) {
          buffer[position++] = (byte)(bitBuffer & 0xFF);
          WriteBlockHeader(position - headerSize);
        }
        else {
          // The buffer is full, so the full block is sent first and the partial byte follows as
          // its own block.
          WriteBlockHeader(position - headerSize);
          WriteRemainingByte();
        }
      }
      else {
        WriteBlockHeader(position - headerSize);
      }
    }
    else if (bitCount != 0) {
      // There is no buffered payload but bits remain, so they are sent alone.
      WriteRemainingByte();
    }
    // The end block goes out last, after all data.
    WriteEndBlock();
    output.aird(code);
  }

  /// <summary>
  /// For example, with 5 pending bits and a 9-bit width, the code lands at bit 5, bitCount becomes
  /// 14, one byte is stored, and 6 bits stay pending.
  /// </summary>
  protected override void WriteBits(int code) {
    // Masking with bklo keeps stray high bits from corrupting later codes placed above this one.
    code &= bklo();
    bitBuffer |= code << bitCount;
    bitCount += bklm();
    while (bitCount >= 8) {
      if (position < capacity) {
        buffer[position++] = (byte)(bitBuffer & 0xFF);
        bitBuffer >>= 8;
        bitCount -= 8;
      }
      else {
        // The block is sent and position is reset. The loop then tries again and stores the
        // pending byte into the emptied buffer.
        WriteBlockHeader(position - headerSize);
        position = headerSize;
      }
    }
  }

  protected virtual void WriteBlockHeader(int length) {
    // The length goes into buffer[0], and length + 1 bytes are sent from the start of the buffer.
    // A full block of 255 sends 256 bytes.
    buffer[0] = (byte)length;
    output.aire(buffer, length + 1);
  }

  protected virtual void WriteEndBlock() {
    // A new one-byte array is zero, so this sends a zero-length block as the terminator.
    output.aire(new byte[1], 1);
  }

  private void WriteRemainingByte() {
    byte[] block;
    // With a header, the leftover byte is sent as a block of length 1. Without one, it is sent
    // raw.
    if (headerSize > 0) {
      block = new byte[2];
      block[0] = 1;
      block[1] = (byte)(bitBuffer & 0xFF);
    }
    else {
      block = new byte[1];
      block[0] = (byte)(bitBuffer & 0xFF);
    }
    output.aire(block, block.Length);
  }
}
/// <summary>
/// Binds miv's alignment, span and width attributes as read-write.
/// </summary>
internal sealed class TableColumnAdapter : ElementBinding<miv> {
  public TableColumnAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880874294);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880878109);
  }

  protected override void RegisterAttributes(AttributeRegistry<miv>.Builder builder) {
    builder.cxuh(StringTable.zlf(-880877989), MemberKind.ReadWrite, column => cxub(column.Align), (column, value) => column.Align = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-881123144), MemberKind.ReadWrite, column => cxub(column.Ch), (column, value) => column.Ch = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880874488), MemberKind.ReadWrite, column => cxub(column.ChOff),
(column, value) => column.ChOff = (string)Convert.ChangeType(value.apuz(), typeof(string)));
    // Span converts to int through Convert.ChangeType, which rounds doubles to the nearest even
    // integer. So 2.5 becomes 2 and 3.5 becomes 4.
    builder.cxuh(StringTable.zlf(-881097374), MemberKind.ReadWrite, column => cxub((object)column.Span), (column, value) => column.Span = (int)Convert.ChangeType(value.apuz(),
        typeof(int)));
    builder.cxuh(StringTable.zlf(-881151343), MemberKind.ReadWrite, column => cxub(column.VAlign), (column, value) => column.VAlign = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-881162750), MemberKind.ReadWrite, column => cxub(column.Width), (column, value) => column.Width = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
  }
}
/// <summary>
/// Binds svl's alignment attributes, a read-only row collection, and two index-based methods.
/// </summary>
internal sealed class TableAdapter : ElementBinding<svl> {
  public TableAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880873946);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880878109);
  }

  protected override void RegisterAttributes(AttributeRegistry<svl>.Builder builder) {
    builder.cxuh(StringTable.zlf(-880877989), MemberKind.ReadWrite, table => cxub(table.Align), (table, value) => table.Align = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-881123144), MemberKind.ReadWrite, table => cxub(table.Ch), (table, value) => table.Ch = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880874488), MemberKind.ReadWrite, table => cxub(table.ChOff),
(table, value) => table.ChOff = (string)Convert.ChangeType(value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-881151343), MemberKind.ReadWrite, table => cxub(table.VAlign), (table, value) => table.VAlign = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880879700), MemberKind.ReadOnly, table => {
      ElementReference rows = table.Rows;
      return rows == null ? null : ValueConverter.dygb(rows, ckio()).dyfz();
    }, null);
    builder.cxug(StringTable.zlf(-880874069), (table, args) => {
      // The index is converted to int, so numeric strings and doubles are accepted.
      var index = (int)Convert.ChangeType(args[0].zoz(), typeof(int));
      ElementReference row = table.eokg(index);
      // eokg returning null makes the method return null.
      if (row == null) {
        return null;
      }
      return ValueConverter.dygb(row, ckio()).dyfz();
    });
    // Converts the index and calls eokh, returning nothing to the caller.
    builder.cxug(StringTable.zlf(-880874053), (table, args) => {
      var index = (int)Convert.ChangeType(args[0].zoz(), typeof(int));
      table.eokh(index);
    });
  }
}
/// <summary>
/// Follows the FillPropertyMapper pattern for type lpc. It registers five keys, including the two
/// shared ones.
/// </summary>
internal sealed class EffectPropertyMapper : TypeRegistrationBase {
  private static readonly Type clrType;

  public EffectPropertyMapper() {
  }

  static EffectPropertyMapper() {
    clrType = typeof(lpc);
  }

  public override void RegisterProperties() {
    crpy(StringTable.zlf(-881744860), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-881838777), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-881732374), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
  }

  public override Type ClrType() {
    return clrType;
  }

  protected override Type BaseClrType() {
    return HostObjectBridge.objectType;
  }
}
/// <summary>
/// Follows the FillPropertyMapper pattern for type pmr with the two shared keys.
/// </summary>
internal sealed class TextPropertyMapper : TypeRegistrationBase {
  private static readonly Type clrType;

  public TextPropertyMapper() {
  }

  static TextPropertyMapper() {
    clrType = typeof(pmr);
  }

  public override void RegisterProperties() {
    crpy(StringTable.zlf(-880829839), RegistrationKind.ReadWrite);
    crpy(StringTable.zlf(-881743377), RegistrationKind.ReadWrite);
  }

  public override Type ClrType() {
    return clrType;
  }

  protected override Type BaseClrType() {
    return HostObjectBridge.objectType;
  }
}
/// <summary>
/// Binds oqn's X, Y and both endpoint coordinate pairs, all as read-write floats.
/// </summary>
internal sealed class LineAdapter : ElementBinding<oqn> {
  public LineAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880899874);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880900055);
  }

  protected override void RegisterAttributes(AttributeRegistry<oqn>.Builder builder) {
    builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, line => cxub((object)line.X),
(line, value) => line.X = (float)Convert.ChangeType(value.apuz(), typeof(float)));
    builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, line => cxub((object)line.Y),
(line, value) => line.Y = (float)Convert.ChangeType(value.apuz(), typeof(float)));
    builder.cxuh(StringTable.zlf(-880873131), MemberKind.ReadWrite, line => cxub((object)line.X1),
(line, value) => line.X1 = (float)Convert.ChangeType(value.apuz(), typeof(float)));
    builder.cxuh(StringTable.zlf(-880873172), MemberKind.ReadWrite, line => cxub((object)line.Y1),
(line, value) => line.Y1 = (float)Convert.ChangeType(value.apuz(), typeof(float)));
    builder.cxuh(StringTable.zlf(-881143517), MemberKind.ReadWrite, line => cxub((object)line.X2),
(line, value) => line.X2 = (float)Convert.ChangeType(value.apuz(), typeof(float)));
    builder.cxuh(StringTable.zlf(-880873177), MemberKind.ReadWrite, line => cxub((object)line.Y2),
(line, value) => line.Y2 = (float)Convert.ChangeType(value.apuz(), typeof(float)));
  }
}
/// <summary>
/// Binds uev's address parts. ElementNamespace is not overridden, so the base value applies.
/// </summary>
internal sealed class UrlAdapter : ElementBinding<uev> {
  public UrlAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880873793);
  }

  protected override void RegisterAttributes(AttributeRegistry<uev>.Builder builder) {
    // Origin is read-only: the null setter means it cannot be assigned.
    builder.cxuh(StringTable.zlf(-880884461), MemberKind.ReadOnly, url => cxub(url.Origin), null);
    builder.cxuh(StringTable.zlf(-880895478), MemberKind.ReadWrite, url => cxub(url.Username), (url, value) => url.Username = (string)
      Convert.ChangeType(value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-881261820), MemberKind.ReadWrite, url => cxub(url.Password), (url, value) => url.Password = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880895461), MemberKind.ReadWrite, url => cxub(url.Protocol),
(url, value) => url.Protocol = (string)Convert.ChangeType(value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880895795), MemberKind.ReadWrite, url => cxub(url.Host), (url, value) => url.Host = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880895256), MemberKind.ReadWrite, url => cxub(url.Hostname),
(url, value) => url.Hostname = (string)Convert.ChangeType(value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880895239), MemberKind.ReadWrite, url => cxub(url.Port), (url, value) => url.Port = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880895246), MemberKind.ReadWrite, url => cxub(url.Pathname),
(url, value) => { url.Pathname = (string)Convert.ChangeType(value.apuz(), typeof(string)); });
    builder.cxuh(StringTable.zlf(-881075831), MemberKind.ReadWrite, url => cxub(url.Search),
(url, value) => url.Search = (string)Convert.ChangeType(value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880895293), MemberKind.ReadWrite, url => cxub(url.Hash), (url, value) => url.Hash = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880895268), MemberKind.ReadOnly, url => {
      // Casting through object with "as" makes the getter return null whenever SearchParams is not
      // an ElementReference.
      var reference = (object)url.SearchParams as ElementReference;
      return reference == null ? null : ValueConverter.dygb(reference, ckio()).dyfz();
    }, null);
    builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadWrite, url => cxub(url.Href), (url, value) => url.Href = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    // The method ignores its arguments and returns the string from ewft wrapped by cxub.
    builder.cxug(StringTable.zlf(-880895327), (url, args) => {
      string text = url.ewft();
      return cxub(text);
    });
  }
}
/// <summary>
/// Binds jxj's Type and CrossOrigin as read-write strings and Href as a read-only reference.
/// </summary>
internal sealed class ScriptAdapter : ElementBinding<jxj> {
  public ScriptAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880901315);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880875790);
  }

  protected override void RegisterAttributes(AttributeRegistry<jxj>.Builder builder) {
    builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadWrite, script => cxub(script.Type), (script, value) => script.Type = (string)Convert.ChangeType(value.apuz(),
        typeof(string)));
    builder.cxuh(StringTable.zlf(-880901374), MemberKind.ReadWrite, script => cxub(script.CrossOrigin),
(script, value) => script.CrossOrigin = (string)Convert.ChangeType(value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadOnly, script => {
      ElementReference reference = script.Href;
      return reference == null ? null : ValueConverter.dygb(reference, ckio()).dyfz();
    }, null);
  }
}
/// <summary>
/// Binds uxb's Href and Target as read-write strings.
/// </summary>
internal sealed class AreaAdapter : ElementBinding<uxb> {
  public AreaAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880877872);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880878109);
  }

  protected override void RegisterAttributes(AttributeRegistry<uxb>.Builder builder) {
    builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadWrite, area => cxub(area.Href), (area, value) => area.Href = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
    builder.cxuh(StringTable.zlf(-880878384), MemberKind.ReadWrite, area => cxub(area.Target), (area, value) => area.Target = (string)Convert.ChangeType(
        value.apuz(), typeof(string)));
  }
}
/// <summary>
/// Exposes sng's In1 as a read-only wrapped reference, returning null when it is absent.
/// </summary>
internal sealed class FilterInputAdapter : ElementBinding<sng> {
  public FilterInputAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880870091);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880875790);
  }

  protected override void RegisterAttributes(AttributeRegistry<sng>.Builder builder) {
    builder.cxuh(StringTable.zlf(-880870361), MemberKind.ReadOnly, filter => {
      ElementReference reference = filter.In1;
      return reference == null ? null : ValueConverter.dygb(reference, ckio()).dyfz();
    }, null);
  }
}
/// <summary>
/// Exposes ppq's Offset as a read-only wrapped reference, returning null when it is absent.
/// </summary>
internal sealed class OffsetAdapter : ElementBinding<ppq> {
  public OffsetAdapter(BindingContext context) : base(context) {
  }

  public override string ElementName() {
    return StringTable.zlf(-880901128);
  }

  public override string ElementNamespace() {
    return StringTable.zlf(-880875790);
  }

  protected override void RegisterAttributes(AttributeRegistry<ppq>.Builder builder) {
    builder.cxuh(StringTable.zlf(-880876941), MemberKind.ReadOnly, element => {
      ElementReference reference = element.Offset;
      return reference == null ? null : ValueConverter.dygb(reference, ckio()).dyfz();
    }, null);
  }
}
