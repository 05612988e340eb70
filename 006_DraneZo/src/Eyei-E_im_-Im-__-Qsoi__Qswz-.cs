using System;
using System.Collections.Generic;
internal abstract partial class CharClassMatcher

{
protected string Label;

protected bool Enabled;

protected FontRecord Filter;

protected Appearance Context;

protected System.Collections.Generic.List<IByteWriter2> PendingRanges;
/// <summary>
/// Copies state to the corresponding range-derived object
/// and returns it
/// </summary>
/// <returns>
/// Returns the copy of state.
/// </returns>
public abstract IIdMap CreateRoot();
/// <summary>
/// Creates the range set information for this instance.
/// </summary>
/// <returns>The range set information.</returns>
public abstract CharClassMatcher.LoadOptions2 CreateRangeSetInfo();
protected System.Collections.Generic.List<CharClassMatcher.SingleByteRange> SingleByteRanges = new System.Collections.Generic.List<CharClassMatcher.SingleByteRange>();
protected System.Collections.Generic.List<CharClassMatcher.TwoByteRange> TwoByteRanges = new System.Collections.Generic.List<CharClassMatcher.TwoByteRange>();
protected System.Collections.Generic.List<CharClassMatcher.ThreeByteRange> ThreeByteRanges = new System.Collections.Generic.List<CharClassMatcher.ThreeByteRange>();
protected System.Collections.Generic.List<CharClassMatcher.FourByteRange> FourByteRanges = new System.Collections.Generic.List<CharClassMatcher.FourByteRange>();
/// <summary>
/// Stays Mixed until UpdateMode or SetMode changes it.
/// </summary>
protected CharClassMatcher.MapMode Mode = CharClassMatcher.MapMode.Mixed;
protected CharClassMatcher()

{
}
/// <summary>
/// Gets the appearance context.
/// </summary>
/// <returns>Appearance.</returns>
public Appearance GetContext()

{
return Context;
}
/// <summary>
/// Sets the appearance context.
/// </summary>
/// <param name="gs">The context.</param>
public void SetContext(Appearance gs)

{
	this.Context = gs;
}
/// <summary>
/// Gets the label.
/// </summary>
/// <returns>System.String.</returns>
public string GetLabel()

{
return Label;
}
/// <summary>
/// Sets the label.
/// </summary>
/// <param name="id">The id.</param>
public void SetLabel(string id)

{
	Label = id;
}
/// <summary>
/// Gets whether this table is used.
/// </summary>
/// <returns><c>true</c> if this instance is used; otherwise, <c>false</c>.</returns>
public bool GetEnabled()

{
return Enabled;
}
/// <summary>
/// Sets whether this table is used.
/// </summary>
/// <param name="r">if set to <c>true</c> the table is used.</param>
public void SetEnabled(bool r)

{
	Enabled = r;
}
/// <summary>
/// Gets Font.
/// </summary>
/// <returns>FontRecord.</returns>
public FontRecord GetFilter()

{
return Filter;
}
/// <summary>
/// Sets Font.
/// </summary>
/// <param name="ft">The ft.</param>
public void SetFilter(FontRecord ft)

{
	Filter = ft;
}
/// <summary>
/// Gets list of one-byte char ranges
/// </summary>
/// <returns>The one-byte ranges.</returns>
public System.Collections.Generic.List<CharClassMatcher.SingleByteRange> GetSingleByteRanges()

{
return SingleByteRanges;
}
/// <summary>
/// Gets lists of two-byte char ranges
/// </summary>
/// <returns>The two-byte ranges.</returns>
public System.Collections.Generic.List<CharClassMatcher.TwoByteRange> GetTwoByteRanges()

{
return TwoByteRanges;
}
/// <summary>
/// Gets lists of three-byte char ranges
/// </summary>
/// <returns>The three-byte ranges.</returns>
public System.Collections.Generic.List<CharClassMatcher.ThreeByteRange> GetThreeByteRanges()

{
return ThreeByteRanges;
}
/// <summary>
/// Gets lists of four-byte char ranges
/// </summary>
/// <returns>The four-byte ranges.</returns>
public System.Collections.Generic.List<CharClassMatcher.FourByteRange> GetFourByteRanges()

{
return FourByteRanges;
}
/// <summary>
/// Gets the type of map (one byte, two byte, mixed).
/// </summary>
/// <returns>MapMode.</returns>
public CharClassMatcher.MapMode GetMode()

{
return Mode;
}
/// <summary>
/// Sets the type of map (one byte, two byte, mixed).
/// </summary>
/// <param name="value">The value.</param>
public void SetMode(CharClassMatcher.MapMode value)

{
	Mode = value;
}
/// <summary>
/// Add range of valid values
/// </summary>
/// <param name="tmpLow">The low bounds.</param>
/// <param name="tmpHigh">The high bounds.</param>
public virtual void AddRange(byte[] tmpLow, byte[] tmpHigh)

{
// The length of tmpLow picks the list, and tmpHigh must be at least as long. Lengths outside 1 to
// 4 add nothing and raise no error.
switch (tmpLow.Length)
{
   case 1:
      SingleByteRanges.Add(new CharClassMatcher.SingleByteRange(tmpLow[0], tmpHigh[0]));
      break;
   case 2:
      TwoByteRanges.Add(new CharClassMatcher.TwoByteRange(tmpLow[0], tmpLow[1], tmpHigh[0], tmpHigh[1]));
      break;
   case 3:
      ThreeByteRanges.Add(new CharClassMatcher.ThreeByteRange(tmpLow[0], tmpLow[1], tmpLow[2], tmpHigh[0], tmpHigh[1], tmpHigh[2]));
      break;
   case 4:
      FourByteRanges.Add(new CharClassMatcher.FourByteRange(tmpLow[0], tmpLow[1], tmpLow[2], tmpLow[3], tmpHigh[0], tmpHigh[1], tmpHigh[2], tmpHigh[3]));
      break;
}
}
/// <summary>
/// returns if there is the entry in table that contains this char
/// </summary>
/// <param name="ch">The ch.</param>
/// <returns><c>true</c> if a one-byte range contains the char, <c>false</c> otherwise.</returns>
public virtual bool ContainsChar(char ch)

{
if (SingleByteRanges.Count == 0)
    return false;

foreach (CharClassMatcher.SingleByteRange r in SingleByteRanges)
   if (r.MatchesByte((byte)ch))
      return true;

return false;
}
/// <summary>
/// Determines whether the specified character (array) is contained within the specified length.
/// </summary>
/// <param name="chr">The character (array).</param>
/// <param name="length">The length.</param>
/// <returns><c>true</c> if the specified character (array) is contained within the specified length; otherwise, <c>false</c>.</returns>
public virtual bool MatchesCharsAt(char[] chr, int length)

{
// Lengths outside 1 to 4 return false without reading chr.
switch (length)
{
   case 1:
      return ContainsChar(chr[0]);
   case 2:
   case 3:
   case 4:
      return gspq(chr, length);
}
return false;
}
/// <summary>
/// Determines whether this instance contains the specified UINT.
/// </summary>
/// <param name="uint">The UINT.</param>
/// <returns><c>true</c> if the specified UINT contains; otherwise, <c>false</c>.</returns>
public virtual bool MatchesCodePoint(uint @uint)

{
// Values for which BitUtil.hadm holds are checked against the single-byte ranges only, using their
// low 8 bits.
if (BitUtil.hadm(@uint))
{
   if (SingleByteRanges.Count == 0)
      return false;

	foreach (CharClassMatcher.SingleByteRange r in SingleByteRanges)
      if (r.MatchesByte((byte)@uint))
         return true;

	return false;
}

// GetBytes on a uint always returns four bytes in the platform's byte order, so gspq always
// receives a length of 4. On a little-endian machine 0x00008140 becomes {0x40,0x81,0x00,0x00}.
byte[] res = BitConverter.GetBytes(@uint);
return gspq(res, res.Length);
}
/// <summary>
/// Returns if there is the entry in table that contains this char
/// </summary>
/// <param name="ch">The ch.</param>
/// <returns><c>true</c> if a one-byte range contains the byte, <c>false</c> otherwise.</returns>
public bool ContainsByte(byte ch)

{
return ContainsChar((char)ch);
}
/// <summary>
/// Determines whether the specified byte (array) contains.
/// </summary>
/// <param name="bytes">The bytes.</param>
/// <param name="length">The length.</param>
/// <returns><c>true</c> if the specified byte (array) contains; otherwise, <c>false</c>.</returns>
public virtual bool MatchesBytesAt(byte[] bytes, int length)

{
switch (length)
{
   case 1:
      return ContainsByte(bytes[0]);
   case 2:
   case 3:
   case 4:
      return gspq(bytes, length);
}
return false;
}
/// <summary>
/// Gets the smallest number of bytes per char for which ranges exist.
/// </summary>
/// <returns>System.UInt32.</returns>
public virtual uint GetFirstPopulatedLength()

{
// Check which map type contains least amount of bytes per char
for (int i = 1; i < 5; i++)
   if (HasRangesOfLength(i))
      return (uint)i;

// With no ranges at all this also returns 1, the same result as a table with single-byte ranges.
return 1;
}
/// <summary>
/// Analyses contents of all ranges and determines the map type
/// </summary>
public void UpdateMode()

{
// The mode is reset first so that a table matching neither length does not keep the mode from an
// earlier call or from SetMode.
Mode = CharClassMatcher.MapMode.Mixed;

// The loop stops at 2. A table whose shortest ranges are three or four bytes, or an empty table,
// keeps the Mixed value set above.
for (int i = 1; i < 3; i++)
   if (HasRangesOfLength(i))
   {
      // The shortest populated length decides the mode. Single-byte ranges alone give SingleByte.
      // Two-byte ranges with no single-byte ones give DoubleByte. Any longer range alongside them
      // gives Mixed. So lengths {1,2} give Mixed and {2} alone gives DoubleByte.
      Mode = HasLongerRange(i) ? CharClassMatcher.MapMode.Mixed : (i == 1) ? CharClassMatcher.MapMode.SingleByte : CharClassMatcher.MapMode.DoubleByte;
      break;
   }
}
/// <summary>
/// helper to find range that contains the bytes
/// </summary>
/// <param name="chr">The CHR.</param>
/// <param name="length">The length.</param>
/// <param name="list">The list.</param>
/// <returns><c>true</c> if a range contains the bytes, <c>false</c> otherwise.</returns>
protected bool MatchesAnyBytes<RangeType>(byte[] chr, int length, System.Collections.Generic.IEnumerable<RangeType> list) where RangeType : IByteWriter2

{
// Returns on the first match. The order of the ranges only changes how soon a match is found, not
// the result.
foreach (RangeType rng in list)
   if (rng.MatchesByteSequence(chr, length))
      return true;

return false;
}
/// <summary>
/// helper to find range that contains the chars
/// </summary>
/// <param name="chr">The CHR.</param>
/// <param name="length">The length.</param>
/// <param name="list">The list.</param>
/// <returns><c>true</c> if a range contains the chars, <c>false</c> otherwise.</returns>
protected bool MatchesAnyChars<RangeType>(char[] chr, int length, System.Collections.Generic.IEnumerable<RangeType> list) where RangeType : IByteWriter2

{
foreach (RangeType rng in list)
   if (rng.MatchesCharSequence(chr, length))
      return true;

return false;
}
/// <summary>
/// helper to find range that contains the byte
/// </summary>
/// <param name="by">The by.</param>
/// <param name="list">The list.</param>
/// <returns><c>true</c> if a range contains the byte, <c>false</c> otherwise.</returns>
protected bool MatchesAnyByte<RangeType>(byte by, System.Collections.Generic.IEnumerable<RangeType> list) where RangeType : IByteWriter2

{
foreach (RangeType rng in list)
   if (rng.MatchesByte(by))
      return true;

return false;
}
/// <summary>
/// Gets a value indicating whether ranges with more bytes than the specified type exist.
/// </summary>
/// <param name="type">The type.</param>
/// <returns><c>true</c> if longer ranges exist; otherwise, <c>false</c>.</returns>
protected bool HasLongerRange(int type)

{
// Checks lengths type+1 through 4, so a type of 4 or more always gives false.
for (int i = type + 1; i < 5; i++)
   if (HasRangesOfLength(i))
      return true;

return false;
}
/// <summary>
/// says that some of the ranges of the selected type is existing
/// </summary>
/// <param name="type">The type.</param>
/// <returns><c>true</c> if ranges of that type exist, <c>false</c> otherwise.</returns>
protected virtual bool HasRangesOfLength(int type)

{
switch (type)
{
   case 1:
      return SingleByteRanges.Count != 0;
   case 2:
      return TwoByteRanges.Count != 0;
   case 3:
      return ThreeByteRanges.Count != 0;
   case 4:
      return FourByteRanges.Count != 0;
}
// Lengths outside 1 to 4 count as having no ranges.
return false;
}
/// <summary>
/// Reuses the bound storage and helpers of TwoByteRange. The inherited MatchesByte and MatchesChar
/// still look at the first byte only.
/// </summary>
public sealed class ThreeByteRange : CharClassMatcher.TwoByteRange

{
/// <summary>
/// Initializes a new instance of the <see cref="ThreeByteRange" /> class.
/// </summary>
/// <param name="a">a.</param>
/// <param name="b">The b.</param>
/// <param name="c">The c.</param>
/// <param name="d">The d.</param>
/// <param name="e">The e.</param>
/// <param name="f">The f.</param>
public ThreeByteRange(byte a, byte b, byte c, byte d, byte e, byte f)
: base(default(byte), default(byte), default(byte), default(byte))

{
	// The base constructor built two-byte arrays of zeros. Replacing them here makes GetLength(),
	// MatchesPrefix and CopyBoundsTo work on three bytes.
	SetLowBounds(new byte[3]);
         
	SetHighBounds(new byte[3]);
         
	GetLowBounds()[0] = a;
	GetLowBounds()[1] = b;
	GetLowBounds()[2] = c;
	GetHighBounds()[0] = d;
	GetHighBounds()[1] = e;
	GetHighBounds()[2] = f;
}
/// <summary>
/// Determines whether this instance contains the specified BY array.
/// </summary>
/// <param name="byArray">The by array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified BY contains; otherwise, <c>false</c>.</returns>
public override bool MatchesByteSequence(byte[] byArray, int i)
{
// The length must equal the range width exactly. A three-byte sequence never matches a two- or
// four-byte range, and the reverse holds too.
if (i != 3)
   return false;

// Same per-byte box test as the two-byte case, extended to a third byte.
if (byArray[0] >= GetLowBounds()[0] && byArray[0] <= GetHighBounds()[0] && byArray[1] >= GetLowBounds()[1] && byArray[1] <= GetHighBounds()[1])
   return byArray[2] >= GetLowBounds()[2] && byArray[2] <= GetHighBounds()[2];

return false;
}
/// <summary>
/// Determines whether this instance contains the specified char array.
/// </summary>
/// <param name="chrArray">The BY array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified BY contains; otherwise, <c>false</c>.</returns>
public override bool MatchesCharSequence(char[] chrArray, int i)
{
if (i != 3)
   return false;

if (chrArray[0] >= GetLowBounds()[0] && chrArray[0] <= GetHighBounds()[0] && chrArray[1] >= GetLowBounds()[1] && chrArray[1] <= GetHighBounds()[1])
   return chrArray[2] >= GetLowBounds()[2] && chrArray[2] <= GetHighBounds()[2];

return false;
}
}
/// <summary>
/// Keeps lowBounds and highBounds at equal length. Subclasses swap in longer arrays, so members
/// here take the width from the arrays instead of assuming two.
/// </summary>
public class TwoByteRange : IByteWriter2

{
private byte[] lowBounds;

private byte[] highBounds;
public TwoByteRange(byte a, byte b, byte c, byte d)

{
	SetLowBounds(new byte[2]);
    SetHighBounds(new byte[2]);
    GetLowBounds()[0] = a;
    GetLowBounds()[1] = b;
    GetHighBounds()[0] = c;
    GetHighBounds()[1] = d;
}
/// <summary>
/// Gets the low border
/// </summary>
/// <returns>System.Byte.</returns>
internal byte[] GetLowBounds()

{
return lowBounds;
}
/// <summary>
/// Sets the low border
/// </summary>
/// <param name="value">The value.</param>
internal void SetLowBounds(byte[] value)

{
	lowBounds = value;
}
/// <summary>
/// Gets the high border
/// </summary>
/// <returns>System.Byte.</returns>
internal byte[] GetHighBounds()

{
return highBounds;
}
/// <summary>
/// Sets the high border.
/// </summary>
/// <param name="value">The value.</param>
internal void SetHighBounds(byte[] value)

{
	highBounds = value;
}
/// <summary>
/// Determines whether [contains] [the specified by].
/// </summary>
/// <param name="by">The by.</param>
/// <returns><c>true</c> if [contains] [the specified by]; otherwise, <c>false</c>.</returns>
public bool MatchesByte(byte by)

{
// Only the first bound byte is used, so on a three- or four-byte range this checks the leading
// byte alone.
return by >= GetLowBounds()[0] && by <= GetHighBounds()[0];
}
/// <summary>
/// Determines whether the specified BY array contains.
/// </summary>
/// <param name="byArray">The by array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified BY array contains; otherwise, <c>false</c>.</returns>
public virtual bool MatchesByteSequence(byte[] byArray, int i)
{
if (i != 2)
   return false;

// Each byte is tested only against its own low and high bound, so the range is a box and not a
// span of sequences in order. With low {0x81,0x40} and high {0x9F,0xFC}, the sequence {0x85,0x30}
// fails because its second byte is under 0x40.
if (byArray[0] >= GetLowBounds()[0] && byArray[0] <= GetHighBounds()[0] && byArray[1] >= GetLowBounds()[1])
   return byArray[1] <= GetHighBounds()[1];

return false;
}
/// <summary>
/// Determines whether this instance [contains] the specified by.
/// </summary>
/// <param name="by">The by.</param>
/// <param name="lastByteIndex">Last index of the byte.</param>
/// <returns><c>true</c> if [contains] [the specified by]; otherwise, <c>false</c>.</returns>
public bool MatchesPrefix(byte[] by, int lastByteIndex)

{
// At most GetLength() bytes are compared, and by must hold that many. A lastByteIndex of zero or
// less compares nothing and returns true.
int len = (lastByteIndex > this.GetLowBounds().Length) ? this.GetLowBounds().Length : lastByteIndex;

for (int i = 0; i < len; ++i)
    if (by[i] < this.GetLowBounds()[i] || by[i] > this.GetHighBounds()[i])
        return false;

return true;
}
/// <summary>
/// Gets the low bytes length.
/// </summary>
/// <returns>System.Int32.</returns>
public int GetLength()

{
return GetLowBounds().Length;
}
/// <summary>
/// Get high and low borders as byte arrays
/// </summary>
/// <param name="low_out">The low_out.</param>
/// <param name="high_out">The high_out.</param>
public void CopyBoundsTo(byte[] low_out, byte[] high_out)

{
// Copies GetLength() bytes, so both output arrays must hold at least that many.
for (int i = 0; i < GetLowBounds().Length; ++i)
{
   low_out[i] = GetLowBounds()[i];
   high_out[i] = GetHighBounds()[i];
}
}
/// <summary>
/// char representation
/// </summary>
/// <param name="by">The by.</param>
/// <returns><c>true</c> if the first range contains the char, <c>false</c> otherwise.</returns>
public bool MatchesChar(char by)

{
// The cast drops the high 8 bits, and only the first bound byte is checked, whatever the range
// length.
return MatchesByte((byte)by);
}
/// <summary>
/// Determines whether the specified character array contains.
/// </summary>
/// <param name="chrArray">The character array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified character array contains; otherwise, <c>false</c>.</returns>
public virtual bool MatchesCharSequence(char[] chrArray, int i)
{
if (i != 2)
   return false;

// Char values are compared with the byte bounds directly, so any char above 0xFF fails instead of
// being truncated.
if (chrArray[0] >= GetLowBounds()[0] && chrArray[0] <= GetHighBounds()[0] && chrArray[1] >= GetLowBounds()[1])
   return chrArray[1] <= GetHighBounds()[1];

return false;
}
}
public sealed class FourByteRange : CharClassMatcher.TwoByteRange

{
/// <summary>
/// Initializes a new instance of the <see cref="FourByteRange" /> class.
/// </summary>
/// <param name="a">a.</param>
/// <param name="b">The b.</param>
/// <param name="c">The c.</param>
/// <param name="d">The d.</param>
/// <param name="e">The e.</param>
/// <param name="f">The f.</param>
/// <param name="g">The g.</param>
/// <param name="h">The h.</param>
public FourByteRange(byte a, byte b, byte c, byte d, byte e, byte f, byte g, byte h)
: base(default(byte), default(byte), default(byte), default(byte))

{
	// Replaces the two-byte arrays from the base constructor so the inherited members see four
	// bytes.
	SetLowBounds(new byte[4]);
    SetHighBounds(new byte[4]);
    GetLowBounds()[0] = a;
    GetLowBounds()[1] = b;
    GetLowBounds()[2] = c;
    GetLowBounds()[3] = d;
    GetHighBounds()[0] = e;
    GetHighBounds()[1] = f;
    GetHighBounds()[2] = g;
    GetHighBounds()[3] = h;
}
/// <summary>
/// Determines whether this instance contains the specified BY array.
/// </summary>
/// <param name="byArray">The by array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified BY contains; otherwise, <c>false</c>.</returns>
public override bool MatchesByteSequence(byte[] byArray, int i)
{
if (i != 4)
   return false;

// Per-byte box test over all four bytes; a byte outside its own bounds fails even if the sequence
// as a whole lies between low and high.
if (byArray[0] >= GetLowBounds()[0] && byArray[0] <= GetHighBounds()[0] && byArray[1] >= GetLowBounds()[1] && byArray[1] <= GetHighBounds()[1] && byArray[2] >= GetLowBounds()[2] && byArray[2] <= GetHighBounds()[2] && byArray[3] >= GetLowBounds()[3])
   return byArray[3] <= GetHighBounds()[3];

return false;
}
/// <summary>
/// Determines whether this instance contains the specified char array.
/// </summary>
/// <param name="chrArray">The CHR array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified CHR contains; otherwise, <c>false</c>.</returns>
public override bool MatchesCharSequence(char[] chrArray, int i)
{
if (i != 4)
   return false;

if (chrArray[0] >= this.GetLowBounds()[0] && chrArray[0] <= GetHighBounds()[0] && chrArray[1] >= GetLowBounds()[1] && chrArray[1] <= GetHighBounds()[1] && chrArray[2] >= GetLowBounds()[2] && chrArray[2] <= GetHighBounds()[2] && chrArray[3] >= GetLowBounds()[3])
   return chrArray[3] <= GetHighBounds()[3];

return false;
}
}
public sealed class SingleByteRange : IByteWriter2

{
private byte low;

private byte high;
/// <summary>
/// Initializes a new instance of the <see cref="SingleByteRange" /> class.
/// </summary>
/// <param name="low">The low.</param>
/// <param name="high">The high.</param>
public SingleByteRange(byte low, byte high)

{
this.low = low;
this.high = high;
}
/// <summary>
/// Determines whether [contains] [the specified by].
/// </summary>
/// <param name="by">The by.</param>
/// <returns><c>true</c> if [contains] [the specified by]; otherwise, <c>false</c>.</returns>
public bool MatchesByte(byte by)

{
return by >= low && by <= high;
}
/// <summary>
/// Determines whether the specified BY array contains.
/// </summary>
/// <param name="byArray">The by array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified BY array contains; otherwise, <c>false</c>.</returns>
public bool MatchesByteSequence(byte[] byArray, int i)
{
if (i != 1)
   return false;

if (byArray[0] >= low)
   return byArray[0] <= high;

return false;
}
/// <summary>
/// Determines whether this instance [contains] the specified by.
/// </summary>
/// <param name="by">The by.</param>
/// <param name="lastByteIndex">Last index of the byte.</param>
/// <returns><c>true</c> if [contains] [the specified by]; otherwise, <c>false</c>.</returns>
public bool MatchesPrefix(byte[] by, int lastByteIndex)

{
// A count of zero returns false here, whereas TwoByteRange.MatchesPrefix returns true for it. A
// negative count still tests by[0].
if (lastByteIndex == 0)
    return false;

return this.MatchesByte(by[0]);
}
/// <summary>
/// Gets the low bytes length.
/// </summary>
/// <returns>System.Int32.</returns>
public int GetLength()

{
return 1;
}
/// <summary>
/// Get high and low borders as byte arrays
/// </summary>
/// <param name="low_out">The low_out.</param>
/// <param name="high_out">The high_out.</param>
public void CopyBoundsTo(byte[] low_out, byte[] high_out)

{
// Writes only index 0 of each array.
low_out[0] = low;
high_out[0] = high;
}
/// <summary>
/// Determines whether the specified character contains.
/// </summary>
/// <param name="chrArray">The character.</param>
/// <returns><c>true</c> if the specified character contains; otherwise, <c>false</c>.</returns>
public bool MatchesChar(char chrArray)

{
return chrArray >= low && chrArray <= high;
}
/// <summary>
/// char representation
/// </summary>
/// <param name="byArray">The by array.</param>
/// <param name="i">I.</param>
/// <returns><c>true</c> if the specified by contains; otherwise, <c>false</c>.</returns>
public bool MatchesCharSequence(char[] byArray, int i)
{
if (i != 1)
   return false;

if (byArray[0] >= low)
   return byArray[0] <= high;

return false;
}
}
}
