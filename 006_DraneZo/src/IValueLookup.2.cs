/// <summary>
/// Try-pattern lookup of an operand source by key within a context.
/// </summary>
internal interface IValueLookup
{
    bool TryGetValue(hwe key, object context, out OperandSource value);
}
