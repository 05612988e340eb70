/*
 * Disposable BlockBox content writer with a getter and setter for a boolean.
 */
using System;

#nullable disable
internal interface IPageSource : BlockBox, IContentWriter, IPropertySet, IDisposable
{
  bool IsEnabled2();

  void SetEnabled2(bool p0);
}
