/// <summary>
/// Callback receiving a starting offset, an int array and a count, returning an int.
/// </summary>
internal delegate int ChunkCallback(int offset, int[] values, int count);
