/*
 * Writes a value, with an explicit Type, onto an IAttachable2 target.
 */
using System;

internal interface IValueWriter
{
    void Write(IAttachable2 target, object value, Type type);
}
