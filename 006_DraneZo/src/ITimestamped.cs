/*
 * Disposable holder of a date, a TimeSpan offset and a source text cursor, each settable.
 */
using System;

internal interface ITimestamped : IDisposable
{
  DateTime GetDate();

  void SetDate(DateTime date);

  TimeSpan GetOffset();

  void SetOffset(TimeSpan offset);

  ITextCursor GetSource();

  void SetSource(ITextCursor source);
}
