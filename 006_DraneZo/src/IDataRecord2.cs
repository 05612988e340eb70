/*
 * Keyed PDF-object map extended with typed accessors for fields, a header, first and last integer
 * values, metadata and items.
 */
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal interface IDataRecord2 : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
  INamedNode GetFields();

  uqw GetHeader();

  PdfIntegerValue GetFirst();

  prinolor GetSecond();

  rzn GetThird();

  eha GetMeta();

  PdfIntegerValue GetLast();

  IToggleable GetItems();
}
