/*
 * Parses a hexadecimal range and tests single characters or integer codes against its inclusive
 * bounds.
 */
using System;
using System.Collections.Immutable;
using System.Drawing.Imaging;
using System.Text;

internal sealed class HexRangeFilter
{
private int lower;

private int upper;

public HexRangeFilter(string range) {
// The first two characters are dropped after the prefix check. A failed check or invalid hex sets
// both bounds to -1, so only code -1 matches.
if (range . StartsWith(StringDecoder2 . GetString(1580466490)) && range . Length > 2) {
range = range . Substring(2);
int dash = range . IndexOf('-');
string start;
string end;
if (dash != -1) {
start = range . Substring(0, dash);
end = range . Substring(dash + 1);
} else {
start = range;
end = range;
// Without a dash, '?' widens the single value: '4?' gives 0x40 to 0x4F, which is 64 to 79.
if (range . IndexOf('?') != -1) {
start = start . Replace('?', '0');
end = end . Replace('?', 'F');
}
}

try {
lower = System . Convert . ToInt32(start, 16);
upper = System . Convert . ToInt32(end, 16);
}catch (Exception) {
lower = (-1);
upper = (-1);
}
} else {
lower = (-1);
upper = (-1);
}
}
public bool Matches(string text) {
if (text . Length == 1) {
return Matches(text[0]);
}
return false;
}
public bool Matches(int code) {
if (code >= lower) {
return code <= upper;
}
return false;
}}
