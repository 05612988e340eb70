/// <summary>
/// Groups a short array, an int array and three integers; the constructor stores the arrays as
/// given, without copying them. Static readonly fields hold two further short arrays and three
/// shared instances.
/// </summary>
internal sealed class LookupTable4
{
	internal static readonly short[] PrimaryValues;

	internal static readonly short[] SecondaryValues;

	internal static readonly LookupTable4 FirstTable;

	internal static readonly LookupTable4 SecondTable;

	internal static readonly LookupTable4 ThirdTable;

	internal short[] ShortData;

	internal int[] IntData;

	internal int FirstValue;

	internal int SecondValue;

	internal int ThirdValue;

	internal LookupTable4(short[] shortData, int[] intData, int firstValue, int secondValue, int thirdValue)
	{
		ShortData = shortData;
		IntData = intData;
		FirstValue = firstValue;
		SecondValue = secondValue;
		ThirdValue = thirdValue;
	}
}
