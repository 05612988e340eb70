/// <summary>
/// Supplies separate X and Y float scale factors.
/// </summary>
internal interface IScalePair
{
	float GetScaleX();

	float GetScaleY();
}
