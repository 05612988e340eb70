/*
 * Stores an array of four-int entries for a region filter. The test method succeeds when the base
 * test does, or when the context returns non-null for any entry's first value. BuildPalette adds
 * context-derived keys for the first two entries under 3072 and 2560.
 */
using System;
internal sealed class ClipRectangles: RegionFilterBase
{
private int[][] rectangles;
public void SetRectangles(int[][] a)
{
int b;
if (a == null)
{
throw new System.NullReferenceException();
}
// Every entry is checked before the field is assigned, so one bad entry leaves the previous array
// in place.
for (b = 0; b < a.Length; b++)
{
int[] c = a[b];
if (c == null || c.Length != 4)
{
throw new System.ArgumentException(StringTable2.GetString2(2121126237) + b + StringTable2.GetString2(2122303913));
}
}
rectangles = a;
}
public override bool __n48a0a89c05cdce5c360529b2(FilterContext a)
{
int b;
if (base.__n48a0a89c05cdce5c360529b2(a))
{
return true;
}
for (b = 0; b < rectangles.Length; b++)
{
int c = rectangles[b][0];
if (a.__n17a42e53e39a73bba5667511(c) != null)
{
return true;
}
}
return false;
}
public override KeyBase BuildPalette(FilterContext a)
{
KeyBase b = base.BuildPalette(a);
if (b == null)
{
b = PaletteHelper.__ne9bf80f52f730351366f7e72(a);
}
// This needs at least two entries, and SetRectangles must have run first, because the field starts
// null.
int c = a.dnnj(rectangles[0][0], rectangles[0][1], rectangles[0][2], rectangles[0][3]);
KeyBase d = a.dnne(c);
if (d != null)
{
PaletteHelper.__n4bff4390843c1c1a6585c4be(b, 3072, d);
}
c = a.dnnj(rectangles[1][0], rectangles[1][1], rectangles[1][2], rectangles[1][3]);
d = a.dnne(c);
if (d != null)
{
PaletteHelper.__n4bff4390843c1c1a6585c4be(b, 2560, d);
}
return b;
}
}
