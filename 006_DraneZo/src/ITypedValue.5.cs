/*
 * Reports an integer index and the runtime Type of a value.
 */
using System;

internal interface ITypedValue
{
    int GetIndex();

    Type GetValueType();
}
