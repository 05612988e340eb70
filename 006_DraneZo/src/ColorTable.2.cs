using System.IO; using System; internal sealed class ColorTable { public ushort Count; public byte[] Data; }
