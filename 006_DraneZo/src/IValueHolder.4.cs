/*
 * Node holding a single untyped Object value, with get and set.
 */
using System;

internal interface IValueHolder : INode2
{
    Object GetValue();

    void SetValue(Object value);
}
