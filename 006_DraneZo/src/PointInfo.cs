using System; internal struct PointInfo { public int X; public int Y; public byte Flags; }
