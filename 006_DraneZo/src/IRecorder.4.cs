/*
 * Disposable recorder with Start and Stop calls and ComputedStyle reads, either overall or by
 * name.
 */
using System;

#nullable disable
#pragma warning disable CS1591
internal interface IRecorder : IDisposable
{
  void Start();

  ComputedStyle GetStyle();

  ComputedStyle GetStyle(string name);

  void Stop();
}
