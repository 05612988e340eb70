/*
 * Builds conversion pairs as the cross product of source and target file types, each flagged
 * supported or not, and can drop listed combinations. Pairs are produced lazily, with sources as
 * the outer loop.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class ConversionPair : ValueObject
{
    /// <summary>
    /// For sources {A, B} and targets {X, Y} this yields (A,X), (A,Y), (B,X), (B,Y), all marked
    /// supported. An empty input on either side yields nothing.
    /// </summary>
    public static IEnumerable<ConversionPair> SupportedFrom(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        foreach (var source in sources)
        {
            foreach (var target in targets)
            {
                yield return new ConversionPair(source, target, true);
            }
        }
    }

    /// <summary>
    /// Same order as SupportedFrom, but every pair is flagged unsupported.
    /// </summary>
    public static IEnumerable<ConversionPair> UnsupportedFrom(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        foreach (var source in sources)
        {
            foreach (var target in targets)
            {
                yield return new ConversionPair(source, target, false);
            }
        }
    }

    public static IEnumerable<ConversionPair> SupportedWithExclusions(IEnumerable<FileType> sources, IEnumerable<FileType> targets, KeyValuePair<FileType, FileType>[] exclusions)
    {
        foreach (var source in sources)
        {
            foreach (var target in targets)
            {
                var excluded = false;
                // Scans the whole exclusion array for each pair, so repeated exclusions change
                // nothing.
                foreach (var exclusion in exclusions)
                {
                    if (exclusion.Key == source && exclusion.Value == target)
                    {
                        excluded = true;
                    }
                }

                // Excluded combinations are left out entirely rather than yielded as unsupported.
                if (excluded)
                {
                    continue;
                }

                yield return new ConversionPair(source, target, true);
            }
        }
    }

    /// <summary>
    /// Equality covers the support flag too, so a supported pair and an unsupported pair of the
    /// same types differ.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Source();
        yield return Target();
        yield return IsSupported();
    }
}
