/*
 * Contract for objects that can be told to flush.
 */
using DraneZo;

internal interface IFlushable
{
    void Flush();
}
