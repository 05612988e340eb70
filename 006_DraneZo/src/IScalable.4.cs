/// <summary>
/// Produces a qlo scaled by a float factor.
/// </summary>
internal interface IScalable
{
	qlo Scale(float p0);
}
