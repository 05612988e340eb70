/*
 * Dictionary node that can be enumerated as string-keyed node pairs, adding flags, an engine, a
 * page tree, link metrics and tags.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IPropertyMap2 : IPdfDictionary, IDocumentNode3, IChildCollection, IEnumerable<KeyValuePair<string, IDocumentNode3>>, IEnumerable
{
  PropertyFlags GetFlags();

  IEngine GetSpec();

  IPageTree GetValues();

  IRectangleMetrics GetLinks();

  IToggleable3 GetTags();
}
