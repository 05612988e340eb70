/// <summary>
/// Sets a chain of positions on a FontParseState and emits them. The end position is
/// fontContext.cyg, plus ClockTimer.kuw() minus p_tmp_off, plus fontContext.cyf, plus 100. Start,
/// last-touch and lower limit each add a fontContext field to the one before; the lower limit is 0
/// when fontContext.cxw.gnz() is null. geb receives codes 16, 15 and 17, and ged receives the
/// int-cast upper and lower limits with code 18.
/// </summary>
internal sealed class TableOffsetWriter : FontDictionaryWriter
{
    #region Overrides

    protected override void WriteContent(FontParseState font, long p_tmp_off)
    {
      long newFontSize = ClockTimer.kuw() - p_tmp_off;
      long offset = fontContext.cyg + newFontSize + fontContext.cyf + 100L;
      font.SetEndPosition(offset);
      font.SetStartPosition(font.EndPosition() + fontContext.cxx);
      font.SetLastTouch(font.StartPosition() + fontContext.cxy);

      if (fontContext.cxw.gnz() != null)
      {
          font.SetLowerLimit(font.LastTouch() + fontContext.cxz);
      }
      else
      {
          font.SetLowerLimit(0);
      }

      font.SetUpperLimit(fontContext.cya);

      if (font.EndPosition() != 0)
      {
          this.geb(font.EndPosition(), 16, false);
      }

      if (font.StartPosition() != 0)
      {
          this.geb(font.StartPosition(), 15, false);
      }

      if (font.LastTouch() != long.MinValue)
      {
          this.geb(font.LastTouch(), 17, false);
      }

      this.ged(new int[] { (int)font.UpperLimit(), (int)font.LowerLimit() }, 18, false);         
    }

    #endregion
}
