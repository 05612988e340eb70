/// <summary>
/// Returns one double value through a parameterless getter.
/// </summary>
internal interface IDoubleProvider
{
	double GetValue();
}
