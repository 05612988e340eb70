/// <summary>
/// Record with an id, a length, a long offset, a count and an int array of values.
/// </summary>
internal sealed class FontTableRecord2 { public int Id; public int Length; public long Offset; public int Count; public int[] Values; }
