/*
 * Looks up a yyr entry using a key of any object type.
 */
using System;

internal interface IEntryLookup
{
    yyr Find(Object key);
}
