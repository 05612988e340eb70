/*
 * Wraps a newly numbered stream dictionary that holds two text values and an integer, and reads
 * them back as typed values. The constructor rejects null text, takes the next object number from
 * the document's owner with generation 0, builds the dictionary and stores the three entries under
 * decoded keys. The properties look up the same keys through GetValue and convert whatever object
 * is found there.
 */
using System;

internal sealed class BoundValue : LazyPdfObject, FontDescriptorData, IChannelState, IStreamObject, DocumentContext
{
  internal BoundValue(DocumentContext pdfDocumentElement, string name, string description, int afrelationship)
    : base(pdfDocumentElement, pdfDocumentElement.GetOwner().GetNextObjectNumber(), 0)
  {
    if (name == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581146969));
    if (description == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1581146962));
    // The dictionary is installed first, because the SetChild calls below reach it through
    // GetHelper.
    this.Value(PdfObjectFactory.CreateStreamDictionary(pdfDocumentElement, default(bool?)));
    this.GetHelper().SetChild(StringDecoder2.GetString(1580228704), (IStreamObject) PdfObjectFactory.CreateStringObjectFromText(name, pdfDocumentElement));
    this.GetHelper().SetChild(StringDecoder2.GetString(1580228691), (IStreamObject) PdfObjectFactory.CreateStringObjectFromText(description, pdfDocumentElement));
    this.GetHelper().SetChild(StringDecoder2.GetString(1580228721), (IStreamObject) PdfObjectFactory.CreateNumber(afrelationship));
  }

  private INamedValueMap GetHelper()
  {
    return (INamedValueMap) (object) this.Resolve();
  }

  /// <summary>
  /// Returns null when the key is absent; otherwise the stored child is passed through
  /// NodeTraversal2.GetOwnerOrSelf before it is returned.
  /// </summary>
  private IStreamObject GetValue(string key)
  {
    if (this.GetHelper().ContainsKey(key))
      return NodeTraversal2.GetOwnerOrSelf(this.GetHelper().GetChild(key));
    return null;
  }

  public ITextCursor Label
  {
    get => this.GetValue(StringDecoder2.GetString(1580228704)).GetEpg();
  }

  public ITextCursor Tag => this.GetValue(StringDecoder2.GetString(1580228691)).GetEpg();

  public INumericValue Weight
  {
    get => this.GetValue(StringDecoder2.GetString(1580228721)).GetSm();
  }
}
