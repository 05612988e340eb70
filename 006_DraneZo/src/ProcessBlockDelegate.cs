/// <summary>
/// Callback signature taking an offset, an int array and a length and returning an int.
/// </summary>
internal delegate int ProcessBlockDelegate(int offset, int[] data, int length);
