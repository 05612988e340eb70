/*
 * ToInvariantPattern collapses a run of 'A'/'a' of any length into "yyyy", so "aa" and "aaaa" both
 * give "yyyy". Other characters, and every character given to ToRegionalPattern, go to
 * KeepCommonPatternField.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{
  internal class RegionalPatternMapEs : AbstractRegionalPatternMap
  {
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      if ((cs[start] | 32) == 97)
      {
        if (toAppendPos < start)
        {
          sb.Append(cs, toAppendPos, start - toAppendPos);
        }
        sb.Append("yyyy");
        start++;
        // (cs[start] | 32) == 97 matches 'a' or 'A'. The loop stops at end or at the first other
        // character, and -start - 1 encodes that position as the next one.
        while (start < end && (cs[start] | 32) == 97)
        {
          start++;
        }
        info.TokenType = 17;
        return -start - 1;
      }
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }


    public override int ToRegionalPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }
  }
}
