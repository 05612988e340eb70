/*
 * Converts day and year letters of a format pattern: regional 'G'/'g' and 'A'/'a' become 'd' and
 * 'y', and ToRegionalPattern writes 'g' and 'a' back. Letters that would be codes on the target
 * side are escaped with a backslash, and anything else goes to KeepCommonPatternField. Each
 * handled case flushes cs[toAppendPos..start) to sb, consumes one character and returns -(start +
 * 1) - 1.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{
  internal class RegionalPatternMapIt : AbstractRegionalPatternMap
  {
    
    public RegionalPatternMapIt()
    {
      
    }
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'G':
        case 'g':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('d');
          info.TokenType = 19;
          return -start - 2;
        case 'A':
        case 'a':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('y');
          info.TokenType = 17;
          return -start - 2;
        case 'D':
        case 'Y':
        case 'd':
        case 'y':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // The backslash keeps D, Y, d and y literal in the invariant output; for example, "d"
          // becomes "\d".
          sb.Append('\\');
          sb.Append(cs[start]);
          info.TokenType = 48;
          return -(start + 2);
      }
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }


    public override int ToRegionalPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'Y':
        case 'y':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('a');
          info.TokenType = 17;
          return -start - 2;
        case 'D':
        case 'd':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('g');
          info.TokenType = 19;
          return -start - 2;
        case 'A':
        case 'a':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('\\');
          sb.Append(cs[start]);
          info.TokenType = 48;
          return -start - 2;
        case 'G':
        case 'g':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // Invariant 'G'/'g' is not escaped the way 'A'/'a' is. It is written as 'x' with token
          // type 20, and ToInvariantPattern has no case for 'x', so on the way back it goes to
          // KeepCommonPatternField.
          sb.Append('x');
          info.TokenType = 20;
          return -start - 2;
      }
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }
  }
}
