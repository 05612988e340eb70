/*
 * Keyed PDF-object map that also exposes its fields, its first and last attribute groups, and an
 * integer count.
 */
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal interface IAttributeMap : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
  INamedNode GetFields();

  IElementGroup GetFirstAttribute();

  IElementGroup GetLastAttribute();

  PdfIntegerValue GetCount();
}
