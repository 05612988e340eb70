/*
 * Most constructors just forward to ProtectedStreamBase. The four-argument string constructor
 * checks its arguments, resolves fontName to an ObjectIdentifier, and picks how azft is built. It
 * then stores charset, typeface and chain together in azfs. GetHash reads from azfs, and SetBytes
 * and SetBuffer replace azfu.
 */
using System;
using System.IO;

#nullable disable
internal sealed class PasswordProtectedStream : ProtectedStreamBase
{
  protected PasswordProtectedStream()
  {
  }

  public PasswordProtectedStream(byte[] data)
    : base(data)
  {
  }

  public PasswordProtectedStream(Asn1Collection collection)
    : base(collection)
  {
  }

  public PasswordProtectedStream(Stream stream)
    : base(stream)
  {
  }

  public PasswordProtectedStream(string fontName, ConfigDefaults charset, FlagOperand fontFamily, Chain chain, FlagOperand style)
    : base(fontName, charset, fontFamily, chain, style)
  {
  }

  public PasswordProtectedStream(string fontName, ConfigDefaults charset, ValueWrapper typeface, Chain chain, FlagOperand style)
    : base(fontName, charset, typeface, chain, style)
  {
  }

  /// <summary>
  /// CreateTypeface runs before the target constructor's body, so a null or rejected fontFamily
  /// throws before fontName or charset are checked.
  /// </summary>
  public PasswordProtectedStream(string fontName, ConfigDefaults charset, FlagOperand fontFamily, Chain chain)
    : this(fontName, charset, PasswordProtectedStream.CreateTypeface(fontFamily), chain)
  {
  }

  public PasswordProtectedStream(string fontName, ConfigDefaults charset, ValueWrapper typeface, Chain chain)
  {
    if (fontName == null)
      throw new ArgumentNullException("fontName");
    if (charset == null)
      throw new ArgumentNullException("charset");
    if (typeface == null)
      throw new ArgumentNullException("typeface");
    ObjectIdentifier identifier;
    // fontName is first looked up in the ovf table and only then tried by ObjectIdentifier.aush.
    // If both fail, ArgumentException is thrown.
    if (!ProtectedStreamBase.ovf.TryGetValue(fontName, out identifier) && !ObjectIdentifier.aush(fontName, out identifier))
      throw new ArgumentException("Invalid font name!");
    // Identifiers in the ovi set get a FunctionWrapper with no content.
    if (ProtectedStreamBase.ovi.Contains(identifier))
    {
      this.azft = new FunctionWrapper(identifier);
    }
    else
    {
      WritableContent content;
      // Otherwise the content comes from ovg by name, or falls back to ByteBufferFactory.Instance.
      if (ProtectedStreamBase.ovg.TryGetValue(fontName, out content))
        this.azft = new FunctionWrapper(identifier, content);
      else
        this.azft = new FunctionWrapper(identifier, (WritableContent) ByteBufferFactory.Instance);
    }
    this.azfs = new CompositeRecord(charset, typeface, chain);
  }

  public byte[] GetHash() => this.azfs.azph();

  public void SetBytes(byte[] data) => this.azfu = new ByteBuffer4(data);

  public void SetBuffer(ByteBuffer4 buffer) => this.azfu = buffer;

  private static ValueWrapper CreateTypeface(FlagOperand fontFamily)
  {
    if (fontFamily == null)
      throw new ArgumentNullException("fontFamily");
    // A family whose GetFlag is true is rejected before lbg is called.
    if (fontFamily.GetFlag())
      throw new ArgumentException("Can not create font instance from font family that does not support current font style!", "fontFamily");
    return EcPointEncoder.lbg(fontFamily);
  }
}
