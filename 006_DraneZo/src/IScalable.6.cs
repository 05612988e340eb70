/// <summary>
/// Scales by a single float factor.
/// </summary>
internal interface IScalable
{
	void Scale(float factor);
}
