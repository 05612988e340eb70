/*
 * Selects files or archive entries by comparing their size in bytes with a threshold, using the
 * configured comparison operator. Both match paths share MatchesSize: a path takes its size from
 * the file system, and an archive item takes it from the entry header.
 */
using GalnoRas.Metadata.Formats.Video;
using System;
using System.IO;
using System.Linq;
using System.Text;

internal sealed class FileSizeFilter : SelectorBase
{
    internal DescribedValue.ComparisonOperator comparisonOperator;

    internal long sizeThreshold;

    public override string ToString()
    {
        // Produces a string-table prefix, then the operator's description, a space and the
        // threshold.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.GetTagName(-510160612));
        builder.Append(EnumFormatter.GetDescription(comparisonOperator)).Append(' ').Append(sizeThreshold.ToString());
        return builder.ToString();
    }

    internal override bool MatchesName(string path)
    {
        // The path must name an existing file, or FileInfo.Length throws FileNotFoundException.
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);
        return MatchesSize(fileInfo.Length);
    }

    private bool MatchesSize(long size)
    {
        switch (comparisonOperator)
        {
            case DescribedValue.ComparisonOperator.GreaterThanOrEqualTo:
                return size >= sizeThreshold;
            case DescribedValue.ComparisonOperator.GreaterThan:
                return size > sizeThreshold;
            case DescribedValue.ComparisonOperator.LesserThanOrEqualTo:
                return size <= sizeThreshold;
            case DescribedValue.ComparisonOperator.LesserThan:
                return size < sizeThreshold;
            case DescribedValue.ComparisonOperator.EqualTo:
                return size == sizeThreshold;
            case DescribedValue.ComparisonOperator.NotEqualTo:
                return size != sizeThreshold;
            // An operator value outside the six named cases throws instead of matching nothing.
            default:
                throw new System.ArgumentException(StringTable.GetTagName(-510160664));
        }
    }

    internal override bool MatchesItem(ArchiveEntryHeader header)
    {
        return MatchesSize(header.lkl());
    }
}
