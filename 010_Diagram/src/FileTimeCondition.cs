using System;
using System.IO;
using System.Text;

/// <summary>
/// Selects files or entries by comparing one of their timestamps with Threshold using Operator;
/// TimeField chooses access, write or creation time. Both IsSelected overloads pick the time and
/// share Compare. The path overload reads the file system and converts the time to UTC, while the
/// ContentSource overload compares the entry's time as returned. ToString renders the condition as
/// text.
/// </summary>
internal sealed class FileTimeCondition : SelectorBase
{
    internal ComparisonOperator Operator;

    internal FileTimeKind TimeField;

    internal DateTime Threshold;

    public FileTimeCondition()
    {
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        // Threshold is written with the current culture's full date and long time pattern ("F").
        stringBuilder.Append(TimeField.ToString()).Append(' ')
            .Append(EnumFormatter.Format(Operator))
            .Append(' ')
            .Append(Threshold.ToString("F"));
        return stringBuilder.ToString();
    }

    internal override bool IsSelected(string name)
    {
        DateTime result;
        // Each branch converts the local file-system time to UTC. DateTime comparison ignores Kind
        // and uses ticks alone, so Threshold is effectively read as UTC here.
        switch (TimeField)
        {
            case FileTimeKind.atime:
            {
                DateTime lastAccessTime = File.GetLastAccessTime(name);
                result = lastAccessTime.ToUniversalTime();
                break;
            }
            case FileTimeKind.mtime:
            {
                DateTime lastWriteTime = File.GetLastWriteTime(name);
                result = lastWriteTime.ToUniversalTime();
                break;
            }
            case FileTimeKind.ctime:
                result = File.GetCreationTime(name).ToUniversalTime();
                break;
            default:
                // Any other TimeField value, including an undefined cast, throws before any file
                // is read.
                throw new ArgumentException("invalid time type");
        }

        return Compare(result);
    }

    private bool Compare(DateTime time)
    {
        bool result = false;
        // EqualTo and NotEqualTo test exact tick equality. An operator outside these six throws
        // ArgumentException with the same message as a bad time field.
        switch (Operator)
        {
            case ComparisonOperator.GreaterThanOrEqualTo:
                result = time >= Threshold;
                break;
            case ComparisonOperator.GreaterThan:
                result = time > Threshold;
                break;
            case ComparisonOperator.LesserThanOrEqualTo:
                result = time <= Threshold;
                break;
            case ComparisonOperator.LesserThan:
                result = time < Threshold;
                break;
            case ComparisonOperator.EqualTo:
                result = time == Threshold;
                break;
            case ComparisonOperator.NotEqualTo:
                result = time != Threshold;
                break;
            default:
                throw new ArgumentException("invalid time type");
        }

        return result;
    }

    internal override bool IsSelected(ContentSource entry)
    {
        DateTime time;
        // Times are taken from the entry without conversion, unlike in the path overload.
        switch (TimeField)
        {
            case FileTimeKind.atime:
                time = entry.GetLastAccessTime();
                break;
            case FileTimeKind.mtime:
                time = entry.GetLastWriteTime();
                break;
            case FileTimeKind.ctime:
                time = entry.GetCreationTime();
                break;
            default:
                throw new ArgumentException("Unhandled time type");
        }

        return Compare(time);
    }
}
