/*
 * Disposable resource carrying a settable timestamp, duration and ITextSource owner.
 */
using System;

internal interface ITimedResource : IDisposable
{
  DateTime GetTimestamp();

  void SetTimestamp(DateTime value);

  TimeSpan GetDuration();

  void SetDuration(TimeSpan value);

  ITextSource GetOwner();

  void SetOwner(ITextSource owner);
}
