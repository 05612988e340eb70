using System;
using System.IO;
using System.Text;
using Aspose.Slides;
using GalnoRas.Metadata.Exceptions;

/// <summary>
/// Wraps a Slides presentation. Properties can be read without a full load, and text is extracted
/// straight from the source stream.
/// </summary>
internal sealed class PresentationDocument : DocumentLoader2<Aspose.Slides.Presentation>
{
  private static readonly object licenseHandler;
  private FormatInfo formatInfo;

  /// <summary>
  /// Runs once per process, and every instance shares the handler it finds.
  /// </summary>
  static PresentationDocument()
  {
    object[] keyParts = new object[] { 0L, 0L, 0L, 0L };
    Type[] keyTypes = new Type[] { typeof(long), typeof(long), typeof(long), typeof(long) };
    PresentationDocument.licenseHandler = ReflectionHelper2.FindAndCreateInstance(typeof(Aspose.Slides.Presentation).Assembly, keyTypes, keyParts);
  }

  public PresentationDocument(Stream stream, FormatInfo format, GalnoRas.Metadata.Options.LoadOptions loadOptions)
    : base(stream, loadOptions)
  {
    this.SetPresentationOptions(format);
  }

  public FormatInfo GetPresentationOptions()
  {
    return this.formatInfo;
  }

  private void SetPresentationOptions(FormatInfo value) => this.formatInfo = value;

  public Aspose.Slides.IDocumentProperties GetDocumentProperties()
  {
    // When nothing is loaded and no password is set, properties come from the stream's info, which
    // avoids a full load. Encrypted files fall through to the full load.
    if (!this.IsLoaded() && !this.HasPassword())
    {
      // Rewind first, because an earlier read may have moved the position.
      this.GetSourceStream().Seek(0L, SeekOrigin.Begin);
      IPresentationInfo presentationInfo = PresentationFactory.Instance.GetPresentationInfo(this.GetSourceStream());
      if (!presentationInfo.IsEncrypted)
        return presentationInfo.ReadDocumentProperties();
    }
    return this.GetDocument().DocumentProperties;
  }

  public void SaveToStream(Stream stream)
  {
    this.GetDocument().Save(stream, this.GetPresentationOptions().ToSaveFormat());
  }

  public Aspose.Slides.IPresentationText GetPresentationText()
  {
    PresentationFactory instance = PresentationFactory.Instance;
    // Text extraction reads the source stream itself, so it must start from the beginning whether
    // or not the document was loaded.
    this.GetSourceStream().Seek(0L, SeekOrigin.Begin);
    Stream stream = this.GetSourceStream();
    return instance.GetPresentationText(stream, TextExtractionArrangingMode.Unarranged, this.CreateLoadOptions());
  }

  protected override Aspose.Slides.Presentation CreateDocument()
  {
    try
    {
      return new Aspose.Slides.Presentation(this.GetSourceStream(), this.CreateLoadOptions());
    }
    catch (InvalidPasswordException)
    {
      // Callers see the tool's own protection error rather than the library's password error.
      throw new DocumentProtectedException();
    }
  }

  protected override void ReleaseDocument(Aspose.Slides.Presentation document) => document.Dispose();

  private LoadOptions CreateLoadOptions()
  {
    LoadOptions options = new LoadOptions(this.GetPresentationOptions().GetLoadFormat());
    // The password is passed only when the format's flag allows it and one was given.
    if (this.GetPresentationOptions().GetFlag() && this.HasPassword())
      options.Password = this.GetLoadOptions().Password;
    string key = (string) null;
    PresentationDocument.ApplyLicense(options, true, key);
    return options;
  }

  private static void ApplyLicense(LoadOptions options, bool enabled, string key) => PresentationDocument.licenseHandler.Equals((object) new object[3]
  {
    (object) options,
    (object) enabled,
    (object) PresentationDocument.EncodeKey(key)
  });

  /// <summary>
  /// Reverses the UTF-8 bytes and XORs each with its position, and returns null for null or empty
  /// input. For example "ab" (0x61, 0x62) becomes 0x62, 0x60.
  /// </summary>
  private static byte[] EncodeKey(string key)
  {
    if (string.IsNullOrEmpty(key))
      return (byte[]) null;
    byte[] bytes = Encoding.UTF8.GetBytes(key);
    byte[] numArray = new byte[bytes.Length];
    for (int index = 0; index < bytes.Length; ++index)
      numArray[index] = (byte) ((uint) bytes[bytes.Length - index - 1] ^ (uint) index);
    return numArray;
  }
}
