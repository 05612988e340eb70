/*
 * Maps date and time letters in a format pattern between a regional set and the invariant set, one
 * token per call. On the way in, regional 'é', 'H', 'N', 'ó', 'P' and 'M' become 'y', 'M', 'd',
 * 'h', 'm' and 's'. ToRegionalPattern reverses this. Because an invariant 'm' run can turn into
 * either 'h' or 'p', it uses _isMinute, kept between calls, together with a look-ahead to choose.
 * Characters with no case go to KeepCommonPatternField.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{
  internal class RegionalPatternMapHu : AbstractRegionalPatternMap
  {
    /// <summary>
    /// Set when an hour or second letter is written, and cleared only when a later one- or
    /// two-letter 'm' run takes the 'p' form. It lives on the instance, so it carries across calls.
    /// </summary>
    private bool _isMinute;
    public RegionalPatternMapHu() 
    {
      
    }
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'é':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('y');
          info.TokenType = 17;
          return -start - 2;
        case 'H':
        case 'h':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('M');
          info.TokenType = 18;
          return -start - 2;
        case 'N':
        case 'n':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('d');
          info.TokenType = 19;
          return -start - 2;
        case 'ó':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('h');
          info.TokenType = 25;
          return -start - 2;
        case 'P':
        case 'p':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('m');
          info.TokenType = 26;
          return -start - 2;
        case 'M':
        case 'm':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('s');
          info.TokenType = 27;
          return -start - 2;
        case 'D':
        case 'S':
        case 'Y':
        case 'd':
        case 's':
        case 'y':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // Latin D, S, Y, d, s and y are plain text on the regional side, so they get a backslash
          // in the invariant output.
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
          sb.Append('é');
          info.TokenType = 17;
          return -start - 2;
        case 'M':
        case 'm':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // Counts the whole run of 'M'/'m' (OR 32 gives 109 for either case), and start ends just
          // past it. A run longer than two always becomes 'h' repeated, so "mmm" gives "hhh".
          int num = start;
          start++;
          while (start < end && (cs[start] | 32) == 109)
          {
            start++;
          }
          num = start - num;
          if (num > 2)
          {
            sb.Append(new string('h', num));
            info.TokenType = 18;
            return -start - 1;
          }
          char c = 'h';
          info.TokenType = 18;
          // A preceding hour or second letter makes a short run the 'p' form, so "hh:mm" gives
          // "óó:pp".
          if (_isMinute)
          {
            c = 'p';
            info.TokenType = 26;
            _isMinute = false;
          }
          else
          {
            // Otherwise the code looks ahead: the first D, H, Y, d, h or y keeps 'h', the first S
            // or s selects 'p', and reaching end keeps 'h'. For example, "mm:ss" gives "pp:mm" and
            // "mm.dd" gives "hh.nn".
            int num2 = start;
            while (num2 < end)
            {
              switch (cs[num2])
              {
                case 'D':
                case 'H':
                case 'Y':
                case 'd':
                case 'h':
                case 'y':
                  break;
                case 'S':
                case 's':
                  c = 'p';
                  info.TokenType = 26;
                  _isMinute = false;
                  break;
                default:
                  num2++;
                  continue;
              }
              break;
            }
          }
          sb.Append(c);
          // Here num is 1 or 2, so the output letter count matches the input run.
          if (num > 1)
          {
            sb.Append(c);
          }
          return -start - 1;
        case 'D':
        case 'd':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('n');
          info.TokenType = 19;
          return -start - 2;
        case 'H':
        case 'h':
          _isMinute = true;
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('ó');
          info.TokenType = 25;
          return -start - 2;
        case 'S':
        case 's':
          _isMinute = true;
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('m');
          info.TokenType = 27;
          return -start - 2;
        case 'N':
        case 'P':
        case 'n':
        case 'p':
        case 'é':
        case 'ó':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // Regional letters met in invariant input are literal text, so each is escaped with a
          // backslash.
          sb.Append('\\');
          sb.Append(cs[start]);
          info.TokenType = 48;
          return -start - 2;
      }
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }
  }
}
