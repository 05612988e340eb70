/// <summary>
/// Abstract base whose subclasses must supply handling for the BDC operator type from
/// DraneZo.Operators.
/// </summary>
internal abstract class ContentOperatorHandler
{
	internal abstract void HandleBdc(DraneZo.Operators.BDC op);
}
