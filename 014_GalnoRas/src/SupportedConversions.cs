using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Conversion Map 
/// </summary>
internal sealed partial class SupportedConversions
{
    /// <summary>
    /// Returns possible conversions
    /// </summary>
    /// <returns>Returns a list of file types that can convert</returns>
    public static IEnumerable<PossibleConversions> GetPossibleConversions()
    {
        // Yields one entry per source key, in the map's key order, looking each value up by its
        // key.
        foreach (var key in SourceFileTypeMap.Keys)
        {
            yield return SourceFileTypeMap[key];
        }
    }
}
