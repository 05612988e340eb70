/// <summary>
/// Delegate that resolves a string, an ncc value and an ncc array to an ncc result.
/// </summary>
internal delegate ncc ResolveHandler(string p0, ncc p1, ncc[] p2);
