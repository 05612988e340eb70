/*
 * Disposable layout state with a boolean enabled getter and setter.
 */
using System;

#nullable disable
internal interface IPrintable : ILayoutState, IPropertySet, IDisposable
{
  bool GetEnabled();

  void SetEnabled(bool p0);
}
