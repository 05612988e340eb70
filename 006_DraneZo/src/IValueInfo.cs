/*
 * Reports a value's size in bytes and its runtime type.
 */
using System;

internal interface IValueInfo
{
    int GetByteSize();
    Type GetValueType();
}
