/*
 * String-keyed dictionary document object whose getters return its name, items, owner, state,
 * type, data, root and theme; the interface declares no setters.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IDocumentModel : PdfDictionary, IDocumentObject, IDomNode, IEnumerable<KeyValuePair<string, IDocumentObject>>, IEnumerable
{
  ITextRun GetModelName();

  qub GetModelItems();

  INumeric GetModelOwner();

  lvy GetModelState();

  niz GetModelType();

  dzc GetModelData();

  INumeric GetModelRoot();

  IToggleable GetModelTheme();
}
