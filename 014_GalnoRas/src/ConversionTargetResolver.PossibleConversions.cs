/*
 * Lazily yields the PossibleConversions value stored under each key of SourceFileTypeMap, one per
 * key, by indexing the map.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;

internal sealed partial class ConversionTargetResolver
{
    private static IEnumerable<PossibleConversions> GetAllPossibleConversions()
    {
        foreach (var fileType in SourceFileTypeMap.Keys)
        {
            yield return SourceFileTypeMap[fileType];
        }
    }
}
