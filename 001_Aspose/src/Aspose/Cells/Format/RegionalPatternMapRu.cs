/*
 * Maps format pattern letters between a Cyrillic regional set and the invariant set. 'Г', 'Д', 'ч'
 * and 'C'/'c' pair with 'y', 'd', 'h' and 's', while 'М' and 'м' cover the invariant 'm'/'M'
 * letters. ToRegionalPattern chooses between 'М' and 'м' for each one- or two-letter 'm' run,
 * using _isMinute from earlier calls and a look-ahead. It also rewrites 'm' inside square brackets
 * as 'м'. Latin code letters are escaped, and everything else goes to KeepCommonPatternField.
 */
using Aspose.Cells;



namespace Aspose.Cells.Format
{
  internal class RegionalPatternMapRu : AbstractRegionalPatternMap
  {
    /// <summary>
    /// Set by an hour or second letter, and cleared only when a later short 'm' run uses the 'м'
    /// form. It persists on the instance between calls.
    /// </summary>
    private bool _isMinute;
    public RegionalPatternMapRu() 
    {
       
    }
    public override int ToInvariantPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        case 'Г':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('y');
          info.TokenType = 17;
          return -start - 2;
        case 'М':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('m');
          info.TokenType = 18;
          return -start - 2;
        case 'Д':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('d');
          info.TokenType = 19;
          return -start - 2;
        case 'ч':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('h');
          info.TokenType = 25;
          return -start - 2;
        case 'м':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('M');
          info.TokenType = 26;
          return -start - 2;
        case 'C':
        case 'c':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('s');
          info.TokenType = 27;
          return -start - 2;
        case 'D':
        case 'H':
        case 'M':
        case 'S':
        case 'Y':
        case 'd':
        case 'h':
        case 'm':
        case 's':
        case 'y':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // Latin code letters in regional input are literal, so each is written with a backslash
          // in front.
          sb.Append('\\');
          sb.Append(cs[start]);
          info.TokenType = 48;
          return -start - 2;
      }
      return AbstractCellsFormatter.KeepCommonPatternField(cs, start, end, toAppendPos, sb);
    }


    public override int ToRegionalPattern(char[] cs, int start, int end, int toAppendPos, System.Text.StringBuilder sb, FormatPatternTokenInfo info)
    {
      switch (cs[start])
      {
        // Scans a bracketed section and copies it through, except that each 'M'/'m' becomes 'м'
        // with token type 26. For example, "[mm]" flushes "[", writes "мм", copies "]" and returns
        // -5, which encodes position 4.
        case '[':
          bool flag = false;
          int num = start + 1;
          while (num < end)
          {
            switch (cs[num])
            {
              case 'M':
              case 'm':
                if (toAppendPos < num)
                {
                  sb.Append(cs, toAppendPos, num - toAppendPos);
                }
                sb.Append('м');
                num++;
                toAppendPos = num;
                flag = true;
                info.TokenType = 26;
                break;
              case ']':
                num++;
                // With no 'm' inside, nothing is written, and the non-negative position after ']'
                // is returned.
                if (!flag)
                {
                  return num;
                }
                sb.Append(cs, toAppendPos, num - toAppendPos);
                return -num - 1;
              default:
                num++;
                break;
            }
          }
          // Without a closing ']' the scan runs to end, and the rest is flushed only if some 'm'
          // was replaced.
          if (flag)
          {
            sb.Append(cs, toAppendPos, end - toAppendPos);
            return -end - 1;
          }
          return end;
        case 'Y':
        case 'y':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('Г');
          info.TokenType = 17;
          return -start - 2;
        case 'M':
        case 'm':
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          // Gives the length of the 'M'/'m' run. A run longer than two always takes the 'М' form,
          // so "mmmm" gives "ММММ".
          int num2 = start;
          start++;
          while (start < end && (cs[start] | 32) == 109)
          {
            start++;
          }
          num2 = start - num2;
          if (num2 > 2)
          {
            sb.Append(new string('М', num2));
            info.TokenType = 18;
            return -start - 1;
          }
          char c = 'М';
          info.TokenType = 18;
          // After 'h' or 's' a short run takes the 'м' form, so "hh:mm" gives "чч:мм".
          if (_isMinute)
          {
            c = 'м';
            info.TokenType = 26;
            _isMinute = false;
          }
          else
          {
            // Otherwise the first D, H, Y, d, h or y ahead keeps 'М', the first S or s switches to
            // 'м', and reaching end keeps 'М'. For example, "mm:ss" gives "мм:cc" and "dd.mm.yyyy"
            // gives "ДД.ММ.ГГГГ".
            int num3 = start;
            while (num3 < end)
            {
              switch (cs[num3])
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
                  c = 'м';
                  info.TokenType = 26;
                  _isMinute = false;
                  break;
                default:
                  num3++;
                  continue;
              }
              break;
            }
          }
          sb.Append(c);
          // Here num2 is 1 or 2, so the letter is doubled only for a two-letter run.
          if (num2 > 1)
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
          sb.Append('Д');
          info.TokenType = 19;
          return -start - 2;
        case 'H':
        case 'h':
          _isMinute = true;
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('ч');
          info.TokenType = 25;
          return -start - 2;
        case 'S':
        case 's':
          _isMinute = true;
          if (toAppendPos < start)
          {
            sb.Append(cs, toAppendPos, start - toAppendPos);
          }
          sb.Append('c');
          info.TokenType = 27;
          return -start - 2;
        case 'C':
        case 'c':
        case 'Г':
        case 'Д':
        case 'М':
        case 'м':
        case 'ч':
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
