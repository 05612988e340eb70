/// <summary>
/// Resolves an abdk key to a lib value, given a lib fallback.
/// </summary>
internal interface IResolver6 {
    lib Resolve(abdk key, lib fallback);
}
