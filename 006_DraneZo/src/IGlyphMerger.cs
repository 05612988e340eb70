/*
 * Merges two collections into a named ProjectHost2. The overloads accept FilterStep arrays, uint
 * arrays, or dictionaries that map uint keys to FilterStep values.
 */
using System.Collections.Generic;

internal interface IGlyphMerger
{
    ProjectHost2 Merge(FilterStep[] first, FilterStep[] second, string name);
    ProjectHost2 Merge(uint[] first, uint[] second, string name);
    ProjectHost2 Merge(IDictionary<uint, FilterStep> first, IDictionary<uint, FilterStep> second, string name);
}
