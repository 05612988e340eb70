/// <summary>
/// Resolves a name string to an rfj value.
/// </summary>
internal interface IFontResolver {
  rfj Resolve(string name);
}
