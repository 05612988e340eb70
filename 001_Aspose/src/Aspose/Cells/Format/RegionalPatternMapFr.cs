/*
 * Maps format pattern letters between a regional form and the invariant one: 'A'/'a' to 'y' and
 * 'J'/'j' to 'd', with ToRegionalPattern writing lowercase 'a' and 'j' back. Letters that are
 * codes only on the target side get a backslash so they stay literal. ToInvariantGroupSeparator
 * works differently: it rewrites space-like group separators in cs itself into ',' and writes
 * nothing to sb.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{
  internal class RegionalPatternMapFr : AbstractRegionalPatternMap
  {
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'A':
        case 'a':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('y');
          info.TokenType = 17;
          // Consumes one character; returning -(start + 1) - 1 encodes start + 1 as the next
          // position.
          return -start - 2;
        case 'J':
        case 'j':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('d');
          info.TokenType = 19;
          return -start - 2;
        case 'D':
        case 'Y':
        case 'd':
        case 'y':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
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
          sb.Append('j');
          info.TokenType = 19;
          return -start - 2;
        case 'A':
        case 'J':
        case 'a':
        case 'j':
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

    public override int ToInvariantGroupSeparator(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      // Only a space, a no-break space or a narrow no-break space starts a separator. Any other
      // character returns start unchanged, so nothing is consumed.
      switch (cs[start])
      {
        case ' ':
        case '\u00A0':
        case '\u202F':
          break;
        default:
          return start;
      }
      // Each separator character is replaced by ',' once the character after it is known not to be
      // '€'. For example, "# ##0" with start 1 sets cs[1] to ',' and returns 2, and a space at the
      // very end also becomes ','.
      while (true)
      {
        start++;
        if (start == end)
        {
          cs[start - 1] = ',';
          return start;
        }
        switch (cs[start])
        {
          case '€':
            // A separator directly before '€' is left as it is, and the returned position skips
            // past the '€'. Earlier spaces in the same run have already been turned into commas.
            return start + 1;
          default:
            cs[start - 1] = ',';
            switch (cs[start])
            {
              case ' ':
              case '\u00A0':
              case '\u202F':
                break;
              default:
                return start;
            }
            break;
        }
      }
    }
  }
}
