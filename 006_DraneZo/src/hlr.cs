/// <summary>
/// Takes two doubles, an object array and an object, and returns an IByteCursor.
/// </summary>
internal delegate IByteCursor ChartArea(double p0, double p1, object[] p2, object p3);
