/*
 * Delegate that takes two ints and an int array and returns an int.
 */
#nullable disable
internal delegate int BufferCallback(int p0, int[] p1, int p2);
