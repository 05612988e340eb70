/*
 * Builds the cross product of source and target file types as ConversionPair value objects flagged
 * supported or unsupported. FilteredPairs is the same product with listed (source, target) pairs
 * removed. Equality compares Source, Target and IsSupported, so these pairs can be deduplicated or
 * compared by value.
 */
using System.Runtime.Versioning;
using System.Collections.Generic;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System.Collections;

internal sealed partial class ConversionPair : ValueObject
{
    /// <summary>
    /// Yields sources × targets in source-major order; for example, sources {A,B} and targets
    /// {X,Y,Z} give A→X, A→Y, A→Z, B→X, B→Y, B→Z. The targets sequence is enumerated again for each
    /// source, so it must support repeated enumeration.
    /// </summary>
    public static IEnumerable<ConversionPair> SupportedPairs(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        using (var enumerator = sources.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var fileType = enumerator.Current;
                using (var enumerator3 = targets.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        var fileType3 = enumerator3.Current;
                        yield return new ConversionPair(fileType, fileType3, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the supported pairs that are not listed in the exclusions.
    /// </summary>
    public static IEnumerable<ConversionPair> FilteredPairs(IEnumerable<FileType> sources, IEnumerable<FileType> targets, KeyValuePair<FileType, FileType>[] exclusions)
    {
        using (var enumerator = sources.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var fileType = enumerator.Current;
                using (var enumerator2 = targets.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        var fileType2 = enumerator2.Current;
                        bool flag = false;
                        // The whole exclusion array is scanned even after a match, so duplicate
                        // exclusions are harmless. For example, with sources {A,B}, targets {X,Y}
                        // and exclusions [(A,Y)], the yielded pairs are A→X, B→X and B→Y.
                        foreach (KeyValuePair<FileType, FileType> keyValuePair in exclusions)
                        {
                            // The match is directional: an exclusion (Y,A) would not remove A→Y.
                            if (keyValuePair.Key == fileType && keyValuePair.Value == fileType2)
                            {
                                flag = true;
                            }
                        }
                        if (flag)
                        {
                            continue;
                        }
                        yield return new ConversionPair(fileType, fileType2, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the unsupported pairs.
    /// </summary>
    public static IEnumerable<ConversionPair> UnsupportedPairs(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        using (var enumerator = sources.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                var fileType = enumerator.Current;
                using (var enumerator2 = targets.GetEnumerator())
                {
                    while (enumerator2.MoveNext())
                    {
                        var fileType2 = enumerator2.Current;
                        // Produces the same product as SupportedPairs, but each pair is marked
                        // unsupported.
                        yield return new ConversionPair(fileType, fileType2, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Because IsSupported is a component, A→X supported and A→X unsupported are not equal.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Source;
        yield return this.Target;
        yield return this.IsSupported;
    }
}
