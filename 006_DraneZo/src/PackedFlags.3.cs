/// <summary>
/// Groups a short rank, a signed byte level and a bool flag.
/// </summary>
internal struct PackedFlags { public short Rank; public sbyte Level; public bool Flag; }
