/// <summary>
/// Makes subclasses supply an origin, a count, a double value and a label.
/// </summary>
internal abstract class MeasureBase : MeasureRoot
{
    public abstract OriginPoint GetOrigin();
    public abstract int GetCount();
    public abstract double GetValue();
    public abstract string GetLabel();
}
