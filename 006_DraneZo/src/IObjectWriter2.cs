using System;

internal interface IObjectWriter2
{
    /// <summary>
    /// Passing the Type separately keeps it available even when value is null.
    /// </summary>
    void WriteTyped(IVisitor visitor, object value, Type type);
}
