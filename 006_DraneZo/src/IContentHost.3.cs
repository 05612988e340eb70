/*
 * Holds a settable list of eqk items, a tqm layout and a settable euu state, and is disposable.
 */
using System;
using System.Collections.Generic;

internal interface IContentHost : IDocumentScope, IGraphicsState4, IDisposable
{
  List<eqk> GetItems2();

  void SetItems(List<eqk> items);

  tqm GetLayout();

  euu GetState();

  void SetState(euu state);
}
