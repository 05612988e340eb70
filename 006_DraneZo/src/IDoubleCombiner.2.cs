/// <summary>
/// Contract that reduces two double values to one; implementers decide how they are combined.
/// </summary>
internal interface IDoubleCombiner
{
	double Combine(double first, double second);
}
