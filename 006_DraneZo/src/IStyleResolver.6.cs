/// <summary>
/// Resolves an sdh source into a tgk result.
/// </summary>
internal interface IStyleResolver {
    tgk Resolve(sdh source);
}
