/*
 * Declares looking up a name into a tuple of a string and an IStringList, and matching names
 * against a paint context.
 */
using System;

internal interface ILookupService
{
    Tuple<string, IStringList> Lookup(string name, IReadContext context);
    bool Matches(IStringList names, IPaintContext context);
}
