/*
 * Exposes an int code and a System.Type for the value.
 */
using System;

internal interface ITypedValue
{
    int GetCode();
    Type GetValueType();
}
