/*
 * Counter contract with reset, advance, peek, push and pop operations, a settable start and step,
 * a count, and formatting.
 */
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;

internal interface ICounter4
{
    void Reset();
    int Advance(int _callId);
    int Peek();
    int Pop();
    void Push(int _callId);
    void Push();
    void SetStart(int _value);
    void SetStep(int _value);
    int GetCount();
    string Format();
}
