/*
 * Reports a value's size as an int and its runtime Type.
 */
using System;

interface ITypedValue
{
    int GetSize();
    Type GetValueType();
}
