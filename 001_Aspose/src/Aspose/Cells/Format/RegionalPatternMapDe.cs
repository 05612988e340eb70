/*
 * Converts single characters of a number format pattern between a regional lettering and the
 * invariant one. ToInvariantPattern turns 'T'/'t' into 'd' and 'J'/'j' into 'y', and
 * ToRegionalPattern writes uppercase 'T' and 'J' back. Each handled case first flushes
 * cs[toAppendPos..start) to sb and then writes its replacement. Any character with no case here
 * goes to KeepCommonPatternField.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{
  internal class RegionalPatternMapDe : AbstractRegionalPatternMap
  {
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'T':
        case 't':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('d');
          info.TokenType = 19;
          // Returns -(start + 1) - 1, which encodes start + 1 as the next position, so a run such
          // as "TT" is converted one letter per call into "dd".
          return -start - 2;
        case 'J':
        case 'j':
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
          // On this side D, Y, d and y are plain text, so a backslash keeps them literal in the
          // invariant output; for example, "d" becomes "\d".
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
          sb.Append('J');
          info.TokenType = 17;
          return -start - 2;
        case 'D':
        case 'd':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('T');
          info.TokenType = 19;
          return -start - 2;
        case 'J':
        case 'T':
        case 'j':
        case 't':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('\\');
          sb.Append(cs[start]);
          info.TokenType = 48;
          return -start - 2;
      }
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }
  }
}
