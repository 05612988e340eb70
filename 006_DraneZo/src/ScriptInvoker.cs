/// <summary>
/// Delegate that takes two doubles, an object array and an object, and returns an IByteCell.
/// </summary>
internal delegate IByteCell ScriptInvoker(double p0, double p1, object[] p2, object p3);
