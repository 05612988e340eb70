/// <summary>
/// Compute returns value unchanged; Apply adds delta into afiq at index and sets the afit entry
/// there to true.
/// </summary>
internal sealed class AccumulatingTransform : MathOperationBase
{
	public override double Compute(double value, double delta)
	{
		return value;
	}

	public override void Apply(OutlineData data, int index, double delta)
	{
		data.afiq[index] += delta;
		data.afit[index] = true;
	}
}
