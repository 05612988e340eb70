/*
 * A selector that matches a file by one of its times (access, modify or creation) against
 * referenceTime using a comparison operator. MatchesName reads the time from the file system and
 * converts it to UTC, while MatchesItem uses the archive entry's time unchanged. Both paths feed
 * Compare, and an unknown time kind or operator throws ArgumentException.
 */
using System;
using System.Text;

internal sealed class FileTimeCondition : SelectorBase
{
    internal DescribedValue.ComparisonOperator comparisonOperator;

    internal DescribedValue.WhichTime whichTime;

    internal DateTime referenceTime;

    /// <summary>
    /// Formats as the time kind, the operator's description and the reference date only, dropping
    /// its time of day.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append(this.whichTime.ToString()).Append(' ');
        sb.Append(EnumFormatter.GetDescription(this.comparisonOperator)).Append(' ');
        sb.Append(this.referenceTime.ToString("yyyy-MM-dd"));

        return sb.ToString();
    }

    internal override bool MatchesName(string path)
    {
        DateTime dateTime;

        switch (this.whichTime)
        {
            case DescribedValue.WhichTime.atime:
                dateTime = System.IO.File.GetLastAccessTime(path);
                // DateTime comparison ignores Kind and compares ticks, so referenceTime must
                // itself be UTC for these results to hold.
                return Compare(dateTime.ToUniversalTime());

            case DescribedValue.WhichTime.mtime:
                dateTime = System.IO.File.GetLastWriteTime(path);
                return Compare(dateTime.ToUniversalTime());

            case DescribedValue.WhichTime.ctime:
                dateTime = System.IO.File.GetCreationTime(path);
                return Compare(dateTime.ToUniversalTime());

            default:
                throw new ArgumentException("Parameter name");
        }
    }

    private bool Compare(DateTime dateTime)
    {
        var result = false;

        switch (this.comparisonOperator)
        {
            case DescribedValue.ComparisonOperator.GreaterThanOrEqualTo:
                result = dateTime >= this.referenceTime;
                break;

            case DescribedValue.ComparisonOperator.GreaterThan:
                result = dateTime > this.referenceTime;
                break;

            case DescribedValue.ComparisonOperator.LesserThanOrEqualTo:
                result = dateTime <= this.referenceTime;
                break;

            case DescribedValue.ComparisonOperator.LesserThan:
                result = dateTime < this.referenceTime;
                break;

            // Equality is exact to the tick, so a reference holding only a date matches only a
            // time at exactly midnight.
            case DescribedValue.ComparisonOperator.EqualTo:
                result = dateTime == this.referenceTime;
                break;

            case DescribedValue.ComparisonOperator.NotEqualTo:
                result = dateTime != this.referenceTime;
                break;

            default:
                throw new ArgumentException("Parameter name");
        }

        return result;
    }

    internal override bool MatchesItem(ArchiveEntryHeader obj)
    {
        DateTime dateTime;

        switch (this.whichTime)
        {
            case DescribedValue.WhichTime.atime:
                dateTime = obj.GetAccessTime();
                break;

            case DescribedValue.WhichTime.mtime:
                dateTime = obj.GetModifyTime();
                break;

            case DescribedValue.WhichTime.ctime:
                dateTime = obj.GetCreationTime();
                break;

            default:
                throw new ArgumentException("Parameter name");
        }

        // No UTC conversion here: the header's time is compared as returned.
        return Compare(dateTime);
    }
}
