/*
 * Disposable date-time value with a time span and an attached PDF action, each of which can be
 * read and replaced.
 */
using System;
internal interface IDateTimeValue : IDisposable
{
    DateTime GetValue();
    void SetValue(DateTime value);
    TimeSpan GetSpan();
    void SetSpan(TimeSpan span);
    IPdfAction GetAction();
    void SetAction(IPdfAction action);
}
