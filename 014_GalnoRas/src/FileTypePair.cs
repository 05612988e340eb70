using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Pair of source and target file types
/// </summary>
internal sealed partial class FileTypePair : ValueObject
{
    /// <summary>
    /// Pairs every source file type with every target file type as primary pairs
    /// </summary>
    internal static IEnumerable<FileTypePair> All(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        // Example: 2 sources and 3 targets give 6 pairs, all marked primary.
        foreach (var source in sources)
        {
            foreach (var target in targets)
            {
                yield return new FileTypePair(source, target, true);
            }
        }
    }

    /// <summary>
    /// Pairs every source file type with every target file type as non-primary pairs
    /// </summary>
    internal static IEnumerable<FileTypePair> Targets(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        // Same pairing as All, but every pair is marked non-primary.
        foreach (var source in sources)
        {
            foreach (var target in targets)
            {
                yield return new FileTypePair(source, target, false);
            }
        }
    }

    /// <summary>
    /// The primary flag is part of equality, so the same source and target with different flags
    /// compare unequal.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return GetSource();
        yield return GetTarget();
        yield return IsPrimary();
    }
}
