/// <summary>
/// Single-method filter contract that turns one Output into another Output.
/// </summary>
internal interface IFilter {
    Output Apply(Output input);
}
