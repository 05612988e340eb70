/*
 * Converts regional 'B'/'b' to 'y' and 'ด' to 'M' when reading a format pattern, one character per
 * call, after flushing cs[toAppendPos..start) to sb. ToRegionalPattern has no mapping and passes
 * every character to KeepCommonPatternField.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{
  internal class RegionalPatternMapTh : AbstractRegionalPatternMap
  {
    
    public RegionalPatternMapTh()
    {
      
    }
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'B':
        case 'b':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('y');
          info.TokenType = 17;
          // Returns -(start + 1) - 1, marking start + 1 as the next position.
          return -start - 2;
        case 'ด':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('M');
          info.TokenType = 18;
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
