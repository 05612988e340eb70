/*
 * Disposable element node with an enabled flag that can be read and set.
 */
using System;

#nullable disable


internal interface IPageSettings : eyh, IElementNode, IDisposable
{
  bool IsEnabled2();

  void SetEnabled(
    bool p0);
}
