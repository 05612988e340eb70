/// <summary>
/// Combines two double values into one double result.
/// </summary>
internal interface IDoubleCombiner
{
    double Combine(double p0, double p1);
}
