/// <summary>
/// Constant holding one public double, set at construction and writable afterwards.
/// </summary>
internal sealed class DoubleValueHolder : ConstantBase
{
	public double Value;

	public DoubleValueHolder(double initValue)
	{
		Value = initValue;
	}
}
