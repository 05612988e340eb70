internal interface IPdfResolver
{
    /// <summary>
    /// Resolves an untyped source under the given options.
    /// </summary>
    ResolvedObject Resolve(object source, ResolveOptions options);
}
