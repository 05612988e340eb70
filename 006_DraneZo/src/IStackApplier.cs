/// <summary>
/// Applies a value stack.
/// </summary>
interface IStackApplier
{
    void Apply(ValueStack stack);
}
