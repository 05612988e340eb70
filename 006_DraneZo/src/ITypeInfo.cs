/*
 * Reports an int size and a Type.
 */
using System;

internal interface ITypeInfo
{
    int GetSize();

    Type GetType();
}
