/*
 * Resolves a field name to a string and a string list, and matches lists against a style sheet
 * host.
 */
using System;

interface IFieldResolver
{
    Tuple<string, IStringList> ResolveField(string name, BrowsingContext context);
    bool Matches(IStringList values, IStyleSheetHost2 host);
}
