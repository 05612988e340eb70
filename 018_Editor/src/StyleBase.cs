/*
 * Base style holding an optional enabled flag and a list of entries.
 */
using System.Collections.Generic;

internal abstract class StyleBase
{
    protected bool? isEnabled;
    protected readonly List<StyleEntry> entries = new List<StyleEntry>();
}
