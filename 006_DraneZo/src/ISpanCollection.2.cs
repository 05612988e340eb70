/*
 * Disposable span collection. Each Append overload returns an ISpanCollection, which allows calls
 * to be chained, and the overloads add one or two boolean flags. Items are enumerated as nodes,
 * and pairs are looked up by SpanKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;

internal interface ISpanCollection : IDocumentNode5, IDisposable
{
  ISpanCollection Append(SpanTree.SpanNode node);

  ISpanCollection Append(SpanTree.SpanNode node, bool firstFlag);

  ISpanCollection Append(SpanTree.SpanNode node, bool firstFlag, bool secondFlag);

  IEnumerable<IDocumentNode5> GetItems();

  IGradientStops GetHead();

  void SetFlags(bool firstFlag, bool secondFlag);

  void Attach(SpanObserver observer);

  IEnumerable<Tuple<SpanKey, IDocumentNode5>> GetPairs(SpanKey key);
}
