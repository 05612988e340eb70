/*
 * A file selector that tests one of three file times (access, write or creation) against a fixed
 * threshold using a ComparisonOperator2. Matches(string) reads the time from the file system and
 * converts it to UTC before comparing. Matches(FileEntry) uses the time as the row stores it. An
 * unknown time kind or operator throws ArgumentException. ToString renders the kind, the
 * operator's description and the formatted threshold.
 */
using System;
using System.IO;
using System.Text;

internal sealed class DateTimeFilter : SelectorBase {
    internal ComparisonOperator2 operatorKind;
    internal FileTimeKind timeKind;
    internal DateTime threshold;
    public DateTimeFilter() : base() {
    }
    public override string ToString() {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(this.timeKind.ToString()).Append(' ').Append(EnumDescriptions.GetDescription(this.operatorKind)).Append(' ').Append(this.threshold.ToString(StringTable2.fmp(1901446989)));
        return stringBuilder.ToString();
    }
    internal override bool Matches(string filePath) {
        DateTime value;
        if (this.timeKind == FileTimeKind.atime) {
            DateTime lastAccessTime = File.GetLastAccessTime(filePath);
            value = lastAccessTime.ToUniversalTime();
        } else if (this.timeKind == FileTimeKind.mtime) {
            DateTime lastWriteTime = File.GetLastWriteTime(filePath);
            value = lastWriteTime.ToUniversalTime();
        } else {
            if (this.timeKind != FileTimeKind.ctime) {
                throw new ArgumentException(StringTable2.fmp(1901445437));
            }
            value = File.GetCreationTime(filePath).ToUniversalTime();
        }
        return this.CompareTime(value);
    }
    /// <summary>
    /// DateTime operators compare ticks only and ignore Kind, so the threshold must use the same
    /// time base as the file time. EqualTo and NotEqualTo need identical tick counts.
    /// </summary>
    private bool CompareTime(DateTime fileTime) {
        bool result = false;
        switch (this.operatorKind) {
        case ComparisonOperator2.GreaterThanOrEqualTo:
            result = (fileTime >= this.threshold);
            break;
        case ComparisonOperator2.GreaterThan:
            result = (fileTime > this.threshold);
            break;
        case ComparisonOperator2.LesserThanOrEqualTo:
            result = (fileTime <= this.threshold);
            break;
        case ComparisonOperator2.LesserThan:
            result = (fileTime < this.threshold);
            break;
        case ComparisonOperator2.EqualTo:
            result = (fileTime == this.threshold);
            break;
        case ComparisonOperator2.NotEqualTo:
            result = (fileTime != this.threshold);
            break;
        default:
            throw new ArgumentException(StringTable2.fmp(1901445437));
        }
        return result;
    }
    internal override bool Matches(FileEntry fileRow) {
        DateTime value;
        if (this.timeKind == FileTimeKind.atime) {
            value = fileRow.bar();
        } else if (this.timeKind == FileTimeKind.mtime) {
            value = fileRow.bap();
        } else {
            if (this.timeKind != FileTimeKind.ctime) {
                throw new ArgumentException(StringTable2.fmp(1901445418));
            }
            value = fileRow.bas();
        }
        return this.CompareTime(value);
    }
}
