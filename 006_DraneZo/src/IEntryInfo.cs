/*
 * Reports an entry's index and its runtime type.
 */
using System;

internal interface IEntryInfo
{
    int GetIndex();
    Type GetEntryType();
}
