/// <summary>
/// Abstract provider that reports a value type and produces an ItemType collection for a parent
/// scope.
/// </summary>
internal abstract class ValueProvider2
{
    public abstract System.Type GetValueType();

    public abstract ItemCollection<ItemType> GetValues(ValueContext.Scope parent);
}
