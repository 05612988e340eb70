/// <summary>
/// Gives access to a root value and a scope source through two separate getters.
/// </summary>
internal interface IDocumentContext
{
    JsValueKind GetRoot();
    OperandSource GetScope();
}
