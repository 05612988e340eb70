/// <summary>
/// Combines one IColor with an array of IColor values into a single IColor.
/// </summary>
internal interface IMatrixCombiner
{
	IColor Combine(IColor color, IColor[] colors);
}
