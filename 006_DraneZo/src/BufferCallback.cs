/// <summary>
/// Delegate that takes an offset, an int buffer and a count, and returns an int.
/// </summary>
internal delegate int BufferCallback(int offset, int[] buffer, int count);
