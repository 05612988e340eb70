/*
 * Tests a file's length against Threshold using the comparison held in Operator, and renders the
 * condition as text. The length is either read from disk by path or taken from an entry. The
 * caller sets Operator and Threshold directly, and both Matches overloads share one switch, so
 * they apply the same rules.
 */
using System;
using System.IO;
using System.Text;

/// <summary><b>internal</b>This class holds a condition on a file's size</summary>
internal sealed class FileSizeCondition : SelectorBase
{
    internal ComparisonOperator2 Operator;

    internal Int64 Threshold;

    public FileSizeCondition()
    {
    }

    public override String ToString()
    {
        // Builds a string-table prefix, then the operator's description, a space and the threshold
        // digits.
        StringBuilder stringBuilder = new StringBuilder(StringTable2.fmp(1901445425));
        stringBuilder.Append(EnumDescriptions.GetDescription(Operator)).Append(' ').Append((Threshold.ToString()));
        return stringBuilder.ToString();
    }

    internal override Boolean Matches(String filePath)
    {
        // FileInfo.Length throws FileNotFoundException when the path is missing or names a
        // directory.
        FileInfo fileInfo = new FileInfo(filePath);
        return MatchFileLength(fileInfo.Length);
    }

    private Boolean MatchFileLength(Int64 length)
    {
        Boolean retVal = false;
        switch (Operator)
        {
            case ComparisonOperator2.GreaterThanOrEqualTo:
                retVal = length >= Threshold;
                break;
            case ComparisonOperator2.GreaterThan:
                retVal = length > Threshold;
                break;
            case ComparisonOperator2.LesserThanOrEqualTo:
                retVal = length <= Threshold;
                break;
            case ComparisonOperator2.LesserThan:
                retVal = length < Threshold;
                break;
            case ComparisonOperator2.EqualTo:
                retVal = length == Threshold;
                break;
            case ComparisonOperator2.NotEqualTo:
                retVal = !(length == Threshold);
                break;
            default:
                // An Operator value outside the six handled cases throws ArgumentException instead
                // of returning false.
                throw new ArgumentException(StringTable2.fmp(1901445437));
        }

        return retVal;
    }

    internal override Boolean Matches(FileEntry entry)
    {
        return MatchFileLength(entry.mty());
    }
}
