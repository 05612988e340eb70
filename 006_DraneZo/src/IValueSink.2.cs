/*
 * Accepts any Object through Put and returns nothing.
 */
using System;

internal interface IValueSink
{
    void Put(Object value);
}
