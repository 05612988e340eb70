/// <summary>
/// Pair of shorts; the handle constructor sets both fields to zero.
/// </summary>
internal struct ShortPair2
{
public short first;
public short second;

public ShortPair2(System.IntPtr handle) {
first = 0;
second = 0;
}
}
