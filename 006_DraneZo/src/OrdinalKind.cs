/// <summary>
/// Four ordinal positions, First through Fourth, valued 0 to 3.
/// </summary>
internal enum OrdinalKind{First=0,Second=1,Third=2,Fourth=3}
