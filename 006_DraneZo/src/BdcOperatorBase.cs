/// <summary>
/// Base class whose subclasses implement Process on a DraneZo.Operators.BDC instance.
/// </summary>
internal abstract class BdcOperatorBase
{
	internal abstract void Process(DraneZo.Operators.BDC bdc);
}
