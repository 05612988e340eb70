/*
 * Serializes a header/footer's margins, font and color into a fixed 244-byte record and hands it
 * to a RecordWriter2. Every field goes to a fixed offset: the margins at 123 and 132, the font
 * block from 140, the face name from 168 and the color from 232. Values marked unset (an Undefined
 * unit, int.MinValue or BOOL.False) are handled in one of two ways. Units and the font height get
 * fallbacks, and an empty face name falls back to a string from StringTable. The other unset
 * values are simply not written, so they stay zero.
 */
using System;
using Aspose.Diagram;

#nullable disable
internal sealed class HeaderFooterWriter4
{
  private HeaderFooter headerFooter;
  private RecordWriter2 writer;

  public HeaderFooterWriter4(HeaderFooter headerFooter, RecordWriter2 writer)
  {
    this.headerFooter = headerFooter;
    this.writer = writer;
  }

  internal void WriteHeaderFooter()
  {
    // A new byte array is zero-filled, so any field skipped below appears as zero bytes in the
    // written record, and offsets 235 to 243 are never touched.
    byte[] destinationArray = new byte[244];
    // A margin with an Undefined unit is written as IN_F, so the record always carries a concrete
    // unit.
    MeasureConst unit1 = this.headerFooter.HeaderMargin.Unit;
    if (unit1 == MeasureConst.Undefined)
      unit1 = MeasureConst.IN_F;
    MeasureConst unit2 = this.headerFooter.FooterMargin.Unit;
    if (unit2 == MeasureConst.Undefined)
      unit2 = MeasureConst.IN_F;
    DiagramRecordBuilder.WriteMeasure(destinationArray, 123, unit1, this.headerFooter.HeaderMargin.Value, MeasureConst.Undefined);
    DiagramRecordBuilder.WriteMeasure(destinationArray, 132, unit2, this.headerFooter.FooterMargin.Value, MeasureConst.Undefined);
    // The font block is laid out from 140 as follows: height, width, escapement, orientation and
    // weight as 4-byte ints at 140, 144, 148, 152 and 156; italic, underline and strikeout flags
    // at 160, 161 and 162; charset, output precision, clip precision, quality and pitch/family
    // bytes at 163 to 167.
    int num1 = 140;
    int height = this.headerFooter.HeaderFooterFont.Height;
    // An int.MinValue height means unset, and -16 is written in its place, unlike width through
    // weight, which are left zero.
    if (this.headerFooter.HeaderFooterFont.Height == int.MinValue)
      height = -16;
    // BitConverter.GetBytes uses the machine's byte order for each 4-byte value.
    Array.Copy((Array) BitConverter.GetBytes(height), 0, (Array) destinationArray, num1, 4);
    int num2 = num1 + 4;
    if (this.headerFooter.HeaderFooterFont.Width != int.MinValue)
      Array.Copy((Array) BitConverter.GetBytes(this.headerFooter.HeaderFooterFont.Width), 0, (Array) destinationArray, num2, 4);
    int num3 = num2 + 4;
    if (this.headerFooter.HeaderFooterFont.Escapement != int.MinValue)
      Array.Copy((Array) BitConverter.GetBytes(this.headerFooter.HeaderFooterFont.Escapement), 0, (Array) destinationArray, num3, 4);
    int num4 = num3 + 4;
    if (this.headerFooter.HeaderFooterFont.Orientation != int.MinValue)
      Array.Copy((Array) BitConverter.GetBytes(this.headerFooter.HeaderFooterFont.Orientation), 0, (Array) destinationArray, num4, 4);
    int num5 = num4 + 4;
    if (this.headerFooter.HeaderFooterFont.Weight != int.MinValue)
      Array.Copy((Array) BitConverter.GetBytes(this.headerFooter.HeaderFooterFont.Weight), 0, (Array) destinationArray, num5, 4);
    int num6 = num5 + 4;
    // A flag equal to BOOL.False is skipped, which leaves the zero byte already in place.
    if (this.headerFooter.HeaderFooterFont.Italic != BOOL.False)
      DiagramRecordBuilder.WriteBool(destinationArray, num6, this.headerFooter.HeaderFooterFont.Italic);
    int num7 = num6 + 1;
    if (this.headerFooter.HeaderFooterFont.Underline != BOOL.False)
      DiagramRecordBuilder.WriteBool(destinationArray, num7, this.headerFooter.HeaderFooterFont.Underline);
    int num8 = num7 + 1;
    if (this.headerFooter.HeaderFooterFont.StrikeOut != BOOL.False)
      DiagramRecordBuilder.WriteBool(destinationArray, num8, this.headerFooter.HeaderFooterFont.StrikeOut);
    int unit3 = num8 + 1;
    // Each of these casts keeps only the low 8 bits of the property value.
    destinationArray[unit3] = (byte) this.headerFooter.HeaderFooterFont.CharSet;
    int unit4 = unit3 + 1;
    destinationArray[unit4] = (byte) this.headerFooter.HeaderFooterFont.OutPrecision;
    int unit5 = unit4 + 1;
    destinationArray[unit5] = (byte) this.headerFooter.HeaderFooterFont.ClipPrecision;
    int unit6 = unit5 + 1;
    destinationArray[unit6] = (byte) this.headerFooter.HeaderFooterFont.Quality;
    int num9 = unit6 + 1;
    destinationArray[num9] = (byte) this.headerFooter.HeaderFooterFont.PitchAndFamily;
    int num10 = 168;
    // The face name fills the slot from 168 up to the color at 232, which is 64 bytes or 32 UTF-16
    // code units, copied as s.Length * 2 bytes.
    string s = this.headerFooter.HeaderFooterFont.FaceName.Length == 0 ? StringTable.GetString2(-231423235) : this.headerFooter.HeaderFooterFont.FaceName;
    Array.Copy((Array) System.Text.Encoding.Unicode.GetBytes(s), 0, (Array) destinationArray, num10, s.Length * 2);
    // The color is written as three bytes in R, G, B order at 232, 233 and 234.
    int index = 232;
    byte[] numArray1 = destinationArray;
    int unit7 = index;
    int num11 = unit7 + 1;
    int r = (int) this.headerFooter.HeaderFooterColor.R;
    numArray1[unit7] = (byte) r;
    byte[] numArray2 = destinationArray;
    int unit8 = num11;
    int num12 = unit8 + 1;
    int g = (int) this.headerFooter.HeaderFooterColor.G;
    numArray2[unit8] = (byte) g;
    byte[] numArray3 = destinationArray;
    int unit9 = num12;
    int num13 = unit9 + 1;
    int b = (int) this.headerFooter.HeaderFooterColor.B;
    numArray3[unit9] = (byte) b;
    // The whole buffer is passed to the writer's yun, and yup is called only after it.
    this.writer.yun(destinationArray, 0, destinationArray.Length);
    this.writer.yup();
  }
}
