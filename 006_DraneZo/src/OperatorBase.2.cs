/// <summary>
/// Makes subclasses execute against a DraneZo.Operators.BDC instance.
/// </summary>
internal abstract class OperatorBase
{
    internal abstract void Execute(DraneZo.Operators.BDC op);
}
