/// <summary>
/// Abstract cursor: Seek returns null when compact is set and updater.nqh(location, true) holds,
/// else Current2(); Peek is null, IsEmpty false.
/// </summary>
public abstract class BaseNullableLink : ToggleableLayer, IRowCursor, FormulaCopy
{
    public BaseNullableLink(EvalContext3 cs, FormulaValue2 input) : base(cs, input) { }
    public FormulaValue2 Seek(bool compact)
    {
        if (compact && updater.nqh(location, true))
        {
            return null;
        }
        return Current2();
    }
    public FormulaValue2 Peek => null;
    public bool IsEmpty => false;
}
