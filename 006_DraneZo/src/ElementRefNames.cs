/*
 * Static two-way lookup between names and ElementRef values, held in two dictionaries.
 */
using System.Collections.Generic;

internal static class ElementRefNames
{
    private static readonly IDictionary<string, ElementRef> nameToRef;

    private static readonly IDictionary<ElementRef, string> refToName;
}
