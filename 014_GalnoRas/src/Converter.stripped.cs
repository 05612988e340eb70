/*
 * Describes one source-to-target format conversion and whether it is supported, as a value
 * compared by source, target and support flag. The private setters are called only by the
 * constructor, and instances come from the Supported and Unsupported factories or from iterator
 * helpers that build the cross product of source and target lists. SupportedWithExclusions drops
 * the pairs named in its exclusion array. The Null instance pairs Unknown with Unknown and is
 * marked supported.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;

internal sealed class ConversionPair : ValueObject
{
    private FileType sourceType;
    private FileType targetType;
    private bool isSupported;

    private ConversionPair(FileType source, FileType target, bool supported)
    {
        this.SetSource(source);
        this.SetTarget(target);
        this.SetSupported(supported);
    }

    public static readonly ConversionPair Null = new ConversionPair(FileType.Unknown, FileType.Unknown, true);

    public FileType Source()
    {
        return this.sourceType;
    }

    private void SetSource(FileType source)
    {
        this.sourceType = source;
    }

    public FileType Target()
    {
        return this.targetType;
    }

    private void SetTarget(FileType target)
    {
        this.targetType = target;
    }

    public bool IsSupported()
    {
        return this.isSupported;
    }

    private void SetSupported(bool supported)
    {
        this.isSupported = supported;
    }

    internal static ConversionPair Supported(FileType source, FileType target)
    {
        return new ConversionPair(source, target, true);
    }

    /// <summary>
    /// Lazy cross product in source-major order: sources {A, B} with targets {X, Y} yield A→X, A→Y,
    /// B→X, B→Y. The targets sequence is enumerated again for each source.
    /// </summary>
    internal static IEnumerable<ConversionPair> SupportedFrom(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        foreach (FileType source in sources)
        {
            foreach (FileType target in targets)
            {
                yield return Supported(source, target);
            }
        }
    }

    internal static IEnumerable<ConversionPair> SupportedWithExclusions(IEnumerable<FileType> sources, IEnumerable<FileType> targets, KeyValuePair<FileType, FileType>[] exclusions)
    {
        foreach (FileType source in sources)
        {
            foreach (FileType target in targets)
            {
                // Each candidate is matched against every exclusion on both key and value, so the
                // cost grows with sources × targets × exclusions, and an empty array excludes
                // nothing.
                if (exclusions.Any(pair => pair.Key.Equals(source) && pair.Value.Equals(target)))
                {
                    continue;
                }

                yield return Supported(source, target);
            }
        }
    }

    internal static ConversionPair Unsupported(FileType source, FileType target)
    {
        return new ConversionPair(source, target, false);
    }

    internal static IEnumerable<ConversionPair> UnsupportedFrom(IEnumerable<FileType> sources, IEnumerable<FileType> targets)
    {
        foreach (FileType source in sources)
        {
            foreach (FileType target in targets)
            {
                yield return Unsupported(source, target);
            }
        }
    }

    /// <summary>
    /// Equality needs all three parts to match, so a supported pair and an unsupported pair for the
    /// same two formats are not equal.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.Source();
        yield return this.Target();
        yield return this.IsSupported();
    }

    public override string ToString()
    {
        // Fills a resource format string with the two extensions and one of two resource strings
        // chosen by the support flag.
        return string.Format(ResourceStrings.GetString(1061116204), this.Source().Extension, this.Target().Extension,
            IsSupported() ? ResourceStrings.GetString(1061116405) : ResourceStrings.GetString(1061116357));
    }
}
