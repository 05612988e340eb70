/*
 * Base for checks that push image bytes through a DeflateCompressor built from a subclass-supplied
 * transform and a ChecksumImpl. It then reports whether the image's data can be written through
 * it, after confirming the image's encoder type matches the one the subclass expects.
 */
using System;

internal abstract class RecordFactoryBase : StreamWriterBase
{
  protected abstract IEncodedInteger CreateTransform();

  protected abstract short GetExpectedType();

  protected RecordFactoryBase(CryptoFactory2 factory, FlagOperand flags)
    : base(factory, flags)
  {
  }

  public override bool Check(CompressedImage image, byte[] data)
  {
    Codec codec = image.GetEncoder();
    // An image with no encoder skips the type check. Otherwise a mismatched Minor() value stops
    // the check with an exception.
    if (codec != null && codec.Minor() != this.GetExpectedType())
      throw new InvalidOperationException(StringTable.xjd(-301378008) + codec);
    IBinaryChannel channel = new DeflateCompressor(this.CreateTransform(), (IByteStream) new ChecksumImpl());
    channel.Configure(false, (CipherParameters) this.DocumentInfo);
    // Without an encoder, only the 20 bytes starting at offset 16 are written, so data must then
    // hold at least 36 bytes.
    if (codec == null)
      channel.WriteBytes(data, 16, 20);
    else
      channel.WriteBytes(data, 0, data.Length);
    return channel.TryWrite(image.GetData());
  }
}
