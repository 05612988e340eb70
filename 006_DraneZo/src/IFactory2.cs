/// <summary>
/// Produces an IHandlerRegistry from the given BuildOptions.
/// </summary>
internal interface IFactory2 {
    IHandlerRegistry GetTable(BuildOptions options);
}
