/*
 * A dictionary node that seeds one child with a name object at construction and exposes lazy
 * accessors over its entries. GetDocument re-creates that child if it has been removed before
 * reading it. GetFirst and GetLast build field nodes from their entries and cache them. GetCount
 * falls back to one shared zero number when its key is absent.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal class SymbolTable3 : DictionaryNode, IDocumentCollection, INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
  private IDataNode first;
  private IDataNode last;

  internal SymbolTable3(DocumentContext a)
    : base(a)
  {
    this.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject) PdfObjectFactory.CreateName(StringDecoder2.GetString(1580205862)));
  }

  private static readonly INumericValue DefaultCount = PdfObjectFactory.CreateNumber(0);

  [SpecialName]
  public INamedValue GetDocument()
  {
    if (this.ContainsKey(StringDecoder2.GetString(1580725613)))
      return this.GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
    this.SetChild(StringDecoder2.GetString(1580725613), (IStreamObject) PdfObjectFactory.CreateName(StringDecoder2.GetString(1580205862)));
    return this.GetChild(StringDecoder2.GetString(1580725613)).GetYuv();
  }

  [SpecialName]
  public IDataNode GetFirst()
  {
    // The field is built only while the cache is null and the key exists. A missing key is
    // therefore looked up again on every call. Once the field is cached, later changes to that
    // child are not seen.
    if (this.first == null && this.ContainsKey(StringDecoder2.GetString(1580231978)))
      this.first = PdfObjectFactory.CreateFieldFromWidget(this.GetChild(StringDecoder2.GetString(1580231978)).GetWav());
    return this.first;
  }

  [SpecialName]
  public IDataNode GetLast()
  {
    if (this.last == null && this.ContainsKey(StringDecoder2.GetString(1580231998)))
      this.last = PdfObjectFactory.CreateFieldFromWidget(this.GetChild(StringDecoder2.GetString(1580231998)).GetWav());
    return this.last;
  }

  [SpecialName]
  public virtual INumericValue GetCount()
  {
    // The fallback zero is a single static instance shared by every table.
    return this.ContainsKey(StringDecoder2.GetString(1580219903)) ? this.GetChild(StringDecoder2.GetString(1580219903)).GetSm() : SymbolTable3.DefaultCount;
  }
}
