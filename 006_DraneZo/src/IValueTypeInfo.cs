/*
 * Reports a value's Type and its size as an int.
 */
using System;

internal interface IValueTypeInfo
{
    int GetSize();
    Type GetValueType();
}
