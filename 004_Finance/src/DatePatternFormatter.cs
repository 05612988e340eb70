/// <summary>
/// Parses a date/time number-format section into an ordered list of sub-formatters, then renders a
/// date value by joining their outputs. ProcessChars runs first. It tokenizes the pattern and
/// groups runs of plain date letters into strings that become LocalizedDateFormatter instances. It
/// also builds dedicated elements for elapsed-time brackets, narrow months, fractional seconds, day
/// periods and weekday runs, and attaches fill/pad and literal text through the SaveElement
/// overloads. ConvertDateTime later walks the same elements array in order, and the milliseconds
/// field links the two passes: parsing chooses a rounding shift and conversion applies it.
/// </summary>
internal sealed class DatePatternFormatter : DateFormatBase
{
/// <summary>
/// Built once at the end of ProcessChars; text elements are FormatPattern instances and the rest
/// are cast to DateFormatBase in ConvertDateTime, so every non-text element must derive from it.
/// </summary>
private IObjectBinder[] elements;
private bool hasElapsedTimeSpecifier;
private bool formatIsDateTime;
/// <summary>
/// Offsets gathered from fill/pad patterns in parse order; ProcessChars assigns it only when at
/// least one offset was found.
/// </summary>
private int[] hmsSpecifiers;
/// <summary>
/// Half of the smallest displayed time unit in milliseconds: 500 for whole seconds, 50 for one
/// decimal, 5 for two, 0 for three or more.
/// </summary>
private int milliseconds;
internal DatePatternFormatter(ColorParser owner, string pattern) : base(owner, pattern)
{
}
[System.Runtime.CompilerServices.SpecialName]
internal override int[] GetOffsets()
{
return hmsSpecifiers;
}
internal override FormatResult ConvertDateTime(SectionMarkerSettings settings, System.DateTime value, double number, bool roundMilliseconds)
{
// The shift is added only when rounding is requested and the format counts as a date; e.g. "ss.0"
// adds 50 ms before formatting.
if (roundMilliseconds && milliseconds != 0 && AllowsPositiveOffset())
{
value = value.AddMilliseconds(milliseconds);
}
// A category other than None from the base conversion means it already produced the final result,
// so the element walk is skipped.
FormatResult returnValue = base.ConvertDateTime(settings, value, number, false);
if (returnValue.GetCategory() != CellFormatCategory.None)
{
return returnValue;
}
if (hmsSpecifiers != null)
{
returnValue.SetOffsets(hmsSpecifiers);
}
System.Text.StringBuilder returnString = new System.Text.StringBuilder();
// Running position shared across text segments; AppendSegments returns the value for the next one.
int i = 0;
for (int j = 0; j < elements.Length; j++)
{
FormatResult res;
CellFormatCategory type = elements[j].GetSourceName();
if (type == CellFormatCategory.Text)
{
// Text elements are bound as a Double of 0 rather than the date, and their segments are appended
// to both the result and the builder.
i = AppendSegments(returnValue, ((FormatPattern)elements[j]).BindTyped(settings, System.TypeCode.Double, 0d), returnString, i);
}
else
{
// Date elements receive the value already shifted above and false, so no element applies the
// millisecond shift a second time.
res = ((DateFormatBase)elements[j]).ConvertDateTime(settings, value, number, false);
returnString.Append(res.GetText());
}
}
returnValue.SetResult(CellFormatCategory.DateTime, returnString.ToString());
return returnValue;
}
protected override void ProcessChars(char[] chars, int offset, int count)
{
// Parse state is reset first, so a reused formatter starts again from whole-second rounding with
// no elapsed or date flags.
hasElapsedTimeSpecifier = false;
formatIsDateTime = false;
milliseconds = 500;
System.Text.StringBuilder buffer;
bool fillPending;
System.Collections.ArrayList elementList;
bool previousCharacterIsLetter = false;
fillPending = false;
System.Collections.ArrayList offsetList;
int i;
char ch;
bool hasAmPmSpecifier = false;
elementList = new System.Collections.ArrayList(3);
offsetList = new System.Collections.ArrayList(3);
buffer = new System.Text.StringBuilder(count - offset);
// ParseTokens writes a normalized copy of the range into buffer; the loop below scans that copy
// from index 0, not the caller's array.
ParseTokens(chars, offset, count, buffer);
chars = buffer.ToString().ToCharArray();
buffer.Length = 0;
offset = 0;
count = chars.Length;
while (offset < count)
{
ch = chars[offset];
switch (ch)
{
case '[':
{
// [h], [m] or [s] in either case becomes an elapsed-time element; any other bracket content goes
// to ParseColorToken.
if ((offset + 1) < count)
{
int hIx = -1;
char useChar = chars[(offset + 1)];
switch (useChar)
{
case 'H':
case 'h':
hIx = 0;
break;
case 'M':
case 'm':
hIx = 1;
break;
case 'S':
case 's':
hIx = 2;
break;
}
if (hIx > -1)
{
hasElapsedTimeSpecifier = true;
// A time specifier surrounded by brackets.
offset += 2;
int chIx = offset;
while (offset < count && chars[offset] != ']')
{
offset++;
}
// offset now points to ']'
offset++;
// Width counts from the second character through the closing bracket: "[h]" gives 1 and "[hh]"
// gives 2.
SaveElement(elementList, offsetList, buffer, previousCharacterIsLetter,
fillPending, new TimeUnitFormatter(source, null, null, hIx, (offset - chIx)));
previousCharacterIsLetter = false;
fillPending = false;
continue;
}
}
// Other bracket content.
offset = source.ParseColorToken(chars, offset, count, buffer, false);
continue;
}
case 'G':
case 'H':
case 'd':
case 'g':
case 'h':
case 'm':
case 's':
case 'y':
// A pending fill or pad must be closed as its own FormatPattern before date letters start a new
// run.
if (fillPending)
{
SaveElement(elementList, offsetList, buffer);
fillPending = false;
}
previousCharacterIsLetter = true;
buffer.Append(chars[offset]);
offset++;
continue;
case 'M':
{
// Start of a month or minutes element. Check for MMMMM (narrow month)
int pIx = offset;
offset++;
while (offset < count && chars[offset] == 'M')
{
offset++;
}
// Exactly five M's make a narrow month; runs of any other length, such as six, are copied back
// into the letter run unchanged.
if ((offset - pIx) == 5)
{
// MMMMM (narrow month)
SaveElement(elementList, offsetList, buffer, previousCharacterIsLetter,
fillPending, new MonthLetterFormatter(source, null, null));
previousCharacterIsLetter = false;
fillPending = false;
continue;
}
if (fillPending)
{
SaveElement(elementList, offsetList, buffer);
fillPending = false;
}
previousCharacterIsLetter = true;
while (pIx < offset)
{
buffer.Append('M');
pIx++;
}
continue;
}
case '*':
case '_':
// Letters gathered so far are saved as a string element, so the fill marker starts a fresh buffer.
if (previousCharacterIsLetter)
{
elementList.Add(buffer.ToString());
buffer.Length = 0;
previousCharacterIsLetter = false;
}
fillPending = true;
buffer.Append(chars[offset]);
// Fill and pad always consume the following character too; a marker at the very end of the pattern
// has none to consume.
offset++;
if (offset < count)
{
buffer.Append(chars[offset]);
offset++;
}
continue;
case '.':
// A dot counts as fractional seconds only right after 's'; e.g. "ss.00" yields a two-digit token
// and lowers milliseconds to 5.
if (offset > 0 && chars[(offset - 1)] == 's')
{
offset++;
int start = offset;
while (offset < count && chars[offset] == '0')
offset++;
int fractionalDigitCount = offset - start;
if (fractionalDigitCount > 0)
{
SaveElement(elementList, offsetList, buffer, previousCharacterIsLetter,
fillPending, new FractionalSecondsToken(source, null, null, fractionalDigitCount));
previousCharacterIsLetter = false;
fillPending = false;
switch (fractionalDigitCount)
{
case 1:
// seconds with one decimal
milliseconds = System.Math.Min(50, milliseconds);
break;
case 2:
// seconds with two decimals
milliseconds = System.Math.Min(5, milliseconds);
break;
default:
// three or more decimals, precision is enough.
milliseconds = 0;
break;
}
continue;
}
// No zeros follow, and offset has already moved past the dot, so only the dot is kept as text.
buffer.Append('.');
continue;
}
buffer.Append('.');
offset++;
continue;
case 'A':
case 'a':
if ((offset + 2) < chars.Length)
{
switch (chars[offset + 1])
{
case 'A':
case 'a':
{
int addr = offset;
offset = (offset + 2);
for (; offset < chars.Length; offset++)
{
char chs = chars[offset];
if (chs != 'A' && chs != 'a')
{
break;
}
}
// Three or more a's build a weekday element, and its flag is true once there are four or more
// letters.
if (offset - addr > 2)
{
SaveElement(elementList, offsetList, buffer, previousCharacterIsLetter,
fillPending, new ChineseWeekdayFormatter(source, null, null, (offset - addr > 3)));
previousCharacterIsLetter = false;
fillPending = false;
continue;
}
// Two letters only, a literal
buffer.Append(chars[offset - 2]);
buffer.Append(chars[offset - 1]);
continue;
}
case 'M':
case 'm':
// Am/Pm specifier
if (chars[(offset + 2)] == '/' && (offset + 4) < chars.Length)
{
// AM/PM matches in any letter case; both halves are passed on exactly as written in the pattern.
if ((chars[(offset + 3)] == 'p' || chars[(offset + 3)] == 'P') && (chars[(offset + 4)] == 'm' || chars[(offset + 4)] == 'M'))
{
SaveElement(elementList, offsetList, buffer, previousCharacterIsLetter,
fillPending, new DayPeriodFormatter(source, null, null, (new string(chars, offset, 2)), (new string(chars, (offset + 3), 2))));
previousCharacterIsLetter = false;
fillPending = false;
hasAmPmSpecifier = true;
offset = offset + 5;
continue;
}
}
// An AM/PM lookalike that does not complete keeps only the first letter; the following M is
// handled on the next pass.
buffer.Append(chars[offset]);
offset++;
continue;
case '/':
// A/p specifier
if (chars[(offset + 2)] == 'p' || chars[(offset + 2)] == 'P')
{
// A/P takes one letter on each side; any other third character keeps "a/" as literal text and
// skips both characters.
SaveElement(elementList, offsetList, buffer, previousCharacterIsLetter,
fillPending, new DayPeriodFormatter(source, null, null, (new string(chars, offset, 1)), (new string(chars, (offset + 2), 1))));
previousCharacterIsLetter = false;
fillPending = false;
hasAmPmSpecifier = true;
offset = offset + 3;
continue;
}
// Appended a/ literal
buffer.Append(chars[offset]);
buffer.Append('/');
offset = offset + 2;
continue;
}
}
// Tails too short for any specifier, and unmatched second characters, leave the A as a single
// literal.
buffer.Append(chars[offset]);
offset++;
continue;
case '上':
// Asian AM/PM specifier.
if ((offset + 5) < chars.Length && chars[offset + 1] == OfficeConstants.AmMarker[1] && chars[offset + 2] == '/' && chars[offset + 3] == OfficeConstants.PmMarker[0] && chars[offset + 4] == OfficeConstants.PmMarker[1])
{
SaveElement(elementList, offsetList, buffer, previousCharacterIsLetter,
fillPending, new DayPeriodFormatter(source, null, null, (new string(chars, offset, 2)), (new string(chars, (offset + 3), 2))));
previousCharacterIsLetter = false;
fillPending = false;
hasAmPmSpecifier = true;
// Skips both two-character markers and the slash between them.
offset += 5;
continue;
}
buffer.Append(chars[offset]);
offset++;
continue;
default:
// CopyToken consumes any other character or token into the buffer and returns the next index.
offset = FormatterBase.CopyToken(chars, offset, count, buffer);
continue;
}
}
// Append last string
if (previousCharacterIsLetter)
{
// A trailing letter run becomes a date string element; the buffer is not cleared because parsing
// ends here.
elementList.Add(buffer.ToString());
}
else if (fillPending)
{
SaveElement(elementList, offsetList, buffer);
fillPending = false;
}
else if (buffer.Length > 0)
{
// Trailing literal text becomes the suffix of the last element, or a lone string element when
// nothing else was parsed.
if (elementList.Count > 0)
{
((DecoratedTextElement)elementList[elementList.Count - 1]).SetSuffix(FixTextLiteral(buffer));
}
else
{
elementList.Add(buffer.ToString());
}
}
if (elementList.Count > 0)
{
elements = new IObjectBinder[elementList.Count];
for (i = 0; i < elements.Length; i++)
{
// String elements hold letter runs; hour letters are made lower case when a day-period element
// exists and upper case otherwise.
if (elementList[i] is string)
{
string fs = (string)elementList[i];
if (hasAmPmSpecifier)
{
fs = fs.Replace('H', 'h');
}
else
{
fs = fs.Replace('h', 'H');
}
elements[i] = new LocalizedDateFormatter(source, fs, false);
// Any letter-run element marks the format as a date, and later elements cannot clear the flag.
formatIsDateTime = true;
}
else
{
elements[i] = (IObjectBinder)elementList[i];
if (!formatIsDateTime && elements[i].GetSourceName() == CellFormatCategory.DateTime)
{
// Without a letter run, the first DateTime-category element's own AllowsPositiveOffset decides.
formatIsDateTime = ((DateFormatBase)elements[i]).AllowsPositiveOffset();
}
}
}
}
// Offsets come only from FormatPatterns created by the three-argument SaveElement.
if (offsetList.Count > 0)
{
hmsSpecifiers = new int[offsetList.Count];
for (int j = 0; j < hmsSpecifiers.Length; j++)
{
hmsSpecifiers[j] = (int)offsetList[j];
}
}
}
/// <summary>
/// Flushes whatever is pending before appending newElement, checking in order: a letter run becomes
/// a string element, a fill becomes a FormatPattern, and plain literal text becomes newElement's
/// prefix. Only one of these branches runs.
/// </summary>
private void SaveElement(System.Collections.ArrayList element, System.Collections.ArrayList offsetList, System.Text.StringBuilder fixedBuilder,
bool previousCharacterIsLetter, bool fillPending, DecoratedTextElement newElement)
{
if (previousCharacterIsLetter)
{
element.Add(fixedBuilder.ToString());
fixedBuilder.Length = 0;
}
else if (fillPending)
{
SaveElement(element, offsetList, fixedBuilder);
}
else if (fixedBuilder.Length > 0)
{
newElement.SetPrefix(FixTextLiteral(fixedBuilder));
}
element.Add(newElement);
}
/// <summary>
/// Turns the buffer into a FormatPattern, clears the buffer, and records the pattern's offsets in
/// order.
/// </summary>
private void SaveElement(System.Collections.ArrayList element, System.Collections.ArrayList offsetList, System.Text.StringBuilder fixedBuilder)
{
FormatPattern pattern = new FormatPattern(source, fixedBuilder.ToString());
fixedBuilder.Length = 0;
element.Add(pattern);
foreach (int i in pattern.GetOffsets())
{
offsetList.Add(i);
}
}
/// <summary>
/// Strips the quotes around quoted runs and removes backslash escapes, then empties the builder. In
/// "\-" the index steps past the escaped character, leaving "-"; "\"at \"" yields "at ".
/// </summary>
private string FixTextLiteral(System.Text.StringBuilder input)
{
int index;
string temp;
for (index = 0; index < input.Length; index++)
{
char qt = input[index];
if (qt == '"')
{
input.Remove(index, 1);
for (; index < input.Length; index++)
{
if (input[index] == '"')
{
input.Remove(index, 1);
index--;
break;
}
}
}
else if (qt == '\\')
{
input.Remove(index, 1);
}
}
temp = input.ToString();
input.Length = 0;
return temp;
}
[System.Runtime.CompilerServices.SpecialName]
public override bool UsesDateBase()
{
// True only when the last parse found a bracketed [h], [m] or [s] element.
return hasElapsedTimeSpecifier;
}
[System.Runtime.CompilerServices.SpecialName]
public override bool AllowsPositiveOffset()
{
// Set during ProcessChars; ConvertDateTime also uses it to decide whether to apply the millisecond
// shift.
return formatIsDateTime;
}
[System.Runtime.CompilerServices.SpecialName]
public override CellFormatCategory GetSourceName()
{
return CellFormatCategory.DateTime;
}
public override void Release(FormatSettings list)
{
// Forwards the release to each element in parse order.
foreach (IObjectBinder elem in elements)
{
elem.Release(list);
}
}
}
