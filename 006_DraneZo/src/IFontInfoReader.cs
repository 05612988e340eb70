/*
 * Reads font info from a paragraph and returns success, filling an int, a double and styles.
 */
using DraneZo.Text;


internal interface IFontInfoReader
{
  bool ReadFontInfo(
    MarkupParagraph p0,
    out int p1,
    out double p2,
    out FontStyles p3);
}
