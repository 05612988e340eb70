/*
 * Log sink that emits or records messages from a source object, with an optional category, and
 * that supports position, flush, close and clear.
 */
using System;
internal interface ILogSink3
{
    void Clear();
    object Value();
    long Position();
    void Flush();
    void Close();
    void Emit(Object source, string message);
    void Emit(Object source, string message, string category);
    void Record(Object source, string message);
    void Record(Object source, string message, string category);
    void Clear(int count);
}
