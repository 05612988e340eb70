/*
 * Stores a position, a bounding rectangle, an orientation flag and a mode byte. The orientation
 * decides whether GetPrimary, GetOrigin and GetRightEdge read the x axis or the y axis.
 */
using System.Collections.Immutable;
using System.Xml.Linq;
using System.Drawing;

internal sealed class LayoutNode4
{
internal bool horizontal;

internal float x;

internal float y;

internal RectangleF bounds = new RectangleF();

internal byte flags;

public LayoutNode4(float position, RectangleF area, byte mode) {
bounds = area;
// This constructor always makes a horizontal node with y at 0.
y = 0;
horizontal = true;
x = position;
flags = mode;
}
public LayoutNode4(bool isHorizontal, float left, float top, RectangleF area, byte mode) {
bounds = area;
x = left;
y = top;
flags = mode;
horizontal = isHorizontal;
}

public static byte ModeFirst = 0;

public static byte ModeSecond = 1;

public static byte ModeThird = 2;

public static byte ModeFourth = 3;

public static byte ModeFifth = 4;
public float GetRightEdge() {
if (horizontal) {
// Example: x 100 with bounds X 10 and width 50 gives 40. A position short of the box's right edge
// gives a negative result.
return x - bounds . X - bounds . Width;
}
return y - bounds . Y - bounds . Height;
}
public int GetFlags() {
return flags;
}
public bool IsModeFirst() {
// The low two bits pick one of four modes. IsModeFifth tests bit 4 separately, so flags 5 counts
// as both the second and the fifth mode.
return (flags & 3) == ModeFirst;
}
public bool IsModeSecond() {
return (flags & 3) == ModeSecond;
}
public bool IsModeThird() {
return (flags & 3) == ModeThird;
}
public bool IsModeFourth() {
return (flags & 3) == ModeFourth;
}
public bool IsModeFifth() {
return (flags & 4) == ModeFifth;
}
public float GetPrimary() {
if (horizontal) {
return x;
}
return y;
}
public float GetX() {
return x;
}
public float GetY() {
return y;
}
public RectangleF GetBoundsAt() {
return new RectangleF(bounds . X, bounds . Y, bounds . Width, bounds . Height);
}
public float GetOrigin() {
if (horizontal) {
return bounds . X;
}
return bounds . Y;
}
}
