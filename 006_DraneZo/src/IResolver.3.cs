/// <summary>
/// Resolves a name with options into a bounds object.
/// </summary>
internal interface IResolver {
    IBoundsBase Resolve(string name, IOptions options);
}
