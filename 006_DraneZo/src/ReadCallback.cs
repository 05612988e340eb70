/*
 * Delegate taking an int, an int array and another int, and returning an int.
 */
#nullable disable
internal delegate int ReadCallback(int p0, int[] p1, int p2);
