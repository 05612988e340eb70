/// <summary>
/// Calculates an nhi result from a float size.
/// </summary>
internal interface ISizeCalculator
{
	nhi Calculate(float size);
}
