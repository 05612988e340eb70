/// <summary>
/// Style context whose push, pop and exclude calls return a builder for chaining.
/// </summary>
internal interface IStyleBuilder : IStyleContext2 {
    IStyleBuilder Push(INamedValue2 name);
    IStyleBuilder Pop();
    IStyleBuilder Exclude(INamedValue2 name);
    IStyleBuilder Push(INamedValue2 name, ISymbolMap map);
}
