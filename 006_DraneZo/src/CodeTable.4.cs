/// <summary>
/// Static holder for one shared array of 16-bit codes; readonly fixes only the array reference, not
/// its elements.
/// </summary>
internal static class CodeTable
{
	public static readonly short[] Codes;
}
