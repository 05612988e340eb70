/*
 * Reads a regional year code in a format pattern: a run of 'R'/'r' of any length becomes "yyyy",
 * and '!' becomes a backslash. ToRegionalPattern does no mapping and hands every character to
 * KeepCommonPatternField.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{

  internal class RegionalPatternMapEa : AbstractRegionalPatternMap
  {
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'R':
        case 'r':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append("yyyy");
          start++;
          // OR with 32 folds 'R' to 'r' (114), so a mixed-case run such as "Rr" is consumed whole,
          // and start ends just past it.
          while (start < end && (cs[start] | 32) == 114)
          {
            start++;
          }
          info.TokenType = 17;
          return -start - 1;
        case '!':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // Only the backslash is written, and the next position is start + 1, so the '!' itself
          // is dropped.
          sb.Append('\\');
          return -start - 2;
      }
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }


    public override int ToRegionalPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }
  }
}
