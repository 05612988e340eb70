/*
 * Selects entries by comparing a size against Threshold with the chosen operator. For a path, the
 * size is the file's length on disk; for a ContentSource, it is qlu(). ToString writes a fixed
 * prefix, the operator's formatted name, a space and the threshold.
 */
using System;
using System.IO;
using System.Text;

internal sealed class FileSizeFilter : SelectorBase
{
  internal ComparisonOperator Operator;
  internal long Threshold;

  public FileSizeFilter()
  {
  }

  public override string ToString()
  {
    StringBuilder stringBuilder = new StringBuilder(StringTable.GetString2(-231380649));
    stringBuilder.Append(EnumFormatter.ymv((Enum) this.Operator)).Append(' ').Append(this.Threshold.ToString());
    return stringBuilder.ToString();
  }

  internal override bool __n712786caee8c7f2fa8c7c5fe(string data)
  {
    // FileInfo.Length throws FileNotFoundException when no file exists at the path, so a missing
    // file raises an error instead of giving false.
    return this.Matches(new FileInfo(data).Length);
  }

  private bool Matches(long value)
  {
    bool flag = false;
    switch (this.Operator)
    {
      case ComparisonOperator.GreaterThanOrEqualTo:
        flag = value >= this.Threshold;
        break;
      case ComparisonOperator.GreaterThan:
        flag = value > this.Threshold;
        break;
      case ComparisonOperator.LesserThanOrEqualTo:
        flag = value <= this.Threshold;
        break;
      case ComparisonOperator.LesserThan:
        flag = value < this.Threshold;
        break;
      case ComparisonOperator.EqualTo:
        flag = value == this.Threshold;
        break;
      case ComparisonOperator.NotEqualTo:
        flag = value != this.Threshold;
        break;
      default:
        // Any Operator value outside the six handled cases throws instead of returning false.
        throw new ArgumentException(StringTable.GetString2(-231380693));
    }
    return flag;
  }

  internal override bool __n712786caee8c7f2fa8c7c5fe(ContentSource sref)
  {
    // Same comparison as the path overload, with the size taken from the source.
    return this.Matches(sref.qlu());
  }
}
