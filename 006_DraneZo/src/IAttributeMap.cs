/*
 * Map from string keys to IStreamObject values, enumerable as key-value pairs, with getters that
 * return typed sub-entries such as widths, resources and metrics.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IAttributeMap : INamedValueMap, IStreamObject, DocumentContext, IEnumerable<KeyValuePair<string, IStreamObject>>, IEnumerable
{
  INamedValue GetStream2();

  INamedValueMapEx GetFont();

  IAttributeMap GetWidths();

  IAttributeMap GetResources();

  IPageContext GetFontFile();

  IAxisRange GetMetrics();
}
