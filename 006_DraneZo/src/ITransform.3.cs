/// <summary>
/// Turns the Symbol at an index into a Symbol, given a jeg state and a Scope2 scope.
/// </summary>
internal interface ITransform
{
    Symbol Transform(int index, Symbol symbol, jeg state, Scope2 scope);
}
