/*
 * Reads range entries from a CMap section into the font source's code map. Each entry gives a
 * start and end code in angle brackets, then a destination. The destination is either a hex value
 * in angle brackets or a decimal token, and an array destination is rejected. Every code in the
 * range is stored with a value that rises by one per code.
 */
using System;
using System.Globalization;
using System.IO;

internal sealed class CMapRangeReader : CMapSectionParser
{
    protected override void ParseRanges(
      StreamReader reader,
      int count,
      string endToken)
    {
      for (int index = 0; index < count; ++index)
      {
        string startHex = ReadDelimited(reader, '<', '>');
        string endHex = ReadDelimited(reader, '<', '>');
        uint start = uint.Parse(startHex, NumberStyles.HexNumber);
        uint end = uint.Parse(endHex, NumberStyles.HexNumber);
        SkipWhitespace(reader);
        int next = reader.Peek();
        // The next character chooses the form: 60 is '<' for a hex destination, and 91 is '[' for
        // an array.
        if (next == 60)
        {
          int value;
          // A hex destination that cannot be parsed falls back to 0. For example, <0041> <0043>
          // <0010> stores 0x41→16, 0x42→17 and 0x43→18.
          if (!int.TryParse(ReadDelimited(reader, '<', '>'), NumberStyles.HexNumber, (IFormatProvider) null, out value))
            value = 0;
          // The counter is a ulong, so an end code of 0xFFFFFFFF still ends the loop instead of
          // wrapping around.
          for (ulong code = start; code <= end; ++code)
            ((KeyGroupIndex) fontSource.GetMap()).Store((uint) code, value++);
        }
        else if (next == 91)
        {
          throw new DraneZo.IncorrectFontUsageException(StringTable5.Lookup(-844155837));
        }
        else
        {
          int value = int.Parse(ReadToken(reader));
          for (ulong code = start; code <= end; ++code)
            ((KeyGroupIndex) fontSource.GetMap()).Store((uint) code, value++);
        }
      }
      // After count entries, tokens are skipped until endToken or the end of the stream, so the
      // reader stops just past the section.
      while (ReadToken(reader) != endToken && !MathHelper.IsAtEnd(reader))
      {
      }
    }

    protected override void StoreMapping(uint code, int value)
    {
      ((KeyGroupIndex) this.fontSource.GetMap()).Store(code, value);
    }

    protected override void MapSingleCode(uint code, int value)
    {
      this.StoreMapping(code, value);
    }

    protected override void MapCodeOffset(uint code, int value)
    {
      this.StoreMapping(code, value);
    }

    protected override void MapCodeFromHex(uint code, string hexValue)
    {
      // The hex text is read in base 16, so "1F" stores 31.
      this.StoreMapping(code, Convert.ToInt32(hexValue, 16));
    }
}
