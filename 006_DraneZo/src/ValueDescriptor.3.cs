/// <summary>
/// Abstract dms that describes a value by its agk kind, count, ratio and label.
/// </summary>
internal abstract class ValueDescriptor : dms
{
    public abstract agk GetKind();

    public abstract int GetCount();

    public abstract double GetRatio();

    public abstract string GetLabel();
}
