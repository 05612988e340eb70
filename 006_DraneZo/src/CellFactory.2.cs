/*
 * Delegate type that builds an IByteCell from two doubles, an object array and an object.
 */
#nullable disable
internal delegate IByteCell CellFactory(double p0, double p1, object[] p2, object p3);
