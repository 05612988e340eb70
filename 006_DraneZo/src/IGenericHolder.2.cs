/*
 * Holds one value that can be read as object, cast through the generic Cast method, or tested for
 * null.
 */
using System;

internal interface IGenericHolder : IDynamicInvoker, IMarker
{
    object     Cast<T>();
    bool     IsNull();
    System.Object     GetValue();
}
