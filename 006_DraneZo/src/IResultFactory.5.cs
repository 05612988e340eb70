/// <summary>
/// Creates czb results from a message or an exception, and creates event listeners bound by name or
/// by value.
/// </summary>
internal interface IResultFactory
{
    czb CreateFromMessage(string message);

    czb CreateFromException(global::System.Exception exception, bool flag);

    IEventListener CreateBinding(hqe target, SymbolScope scope, string name);

    IEventListener CreateBinding(hqe target, SymbolScope scope, object value);
}
