/// <summary>
/// Three URL forms; Error is zero, so default(UrlForm) equals Error.
/// </summary>
internal enum UrlForm
{
    Error,
    RelativeOrAbsolute,
    Bare
}
