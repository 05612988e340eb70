/// <summary>
/// An immutable holder of two integers and a flag, all set once by the constructor.
/// </summary>
internal sealed class LayoutOptions
{
	private readonly int firstValue;

	private readonly int secondValue;

	private readonly bool enabled;

	public LayoutOptions(int A_0, int A_1, bool A_2)
	{
		firstValue = A_0;
		secondValue = A_1;
		enabled = A_2;
	}
}
