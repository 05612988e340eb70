using System.IO; using System; internal sealed class FontTableEntry { public string Name; public uint Checksum; public uint Offset; public uint Length; }
