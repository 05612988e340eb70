/*
 * Reports a value's size and its runtime Type.
 */
using System;

internal interface ITypedValue {
    int GetSize();
    Type GetValueType();
}
