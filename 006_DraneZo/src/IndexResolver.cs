/// <summary>
/// Resolver shape that takes an int, an int array and an int, and returns an int.
/// </summary>
internal delegate int IndexResolver(int p0, int[] p1, int p2);
