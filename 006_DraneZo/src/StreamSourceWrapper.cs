/// <summary>
/// Sealed xcs subclass that holds another xcs in its internal Inner field.
/// </summary>
internal sealed class StreamSourceWrapper : xcs
{
    internal xcs Inner;
}
