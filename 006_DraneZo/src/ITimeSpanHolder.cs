/*
 * COM-visible holder of a TimeSpan value with a getter and a setter.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface ITimeSpanHolder
{
  TimeSpan GetSpan();

  void SetSpan(TimeSpan span);
}
