using System;

/// <summary>
/// Base for numeric operands. Processing one pushes it onto the context.
/// </summary>
internal abstract class NumericValue3 : ConformanceLevelBase, IComparable<object>
{
    public abstract int CompareTo(object other);

    public abstract double ToDouble();

    public abstract int ToInt32();

    public abstract long ToInt64();

    /// <summary>
    /// The value is narrowed through double, so precision beyond float is lost.
    /// </summary>
    public virtual float ToSingle()
    {
        return (float)ToDouble();
    }

    public override bool Process(ExecutionContext context)
    {
        context.Append(this);
        return true;
    }
}
