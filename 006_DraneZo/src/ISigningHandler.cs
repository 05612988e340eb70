/// <summary>
/// Signing contract taking properties, a certificate and detached and timestamp flags, returning a
/// message through an out parameter.
/// </summary>
internal interface ISigningHandler
{
    zhs Sign(IPropertyBag properties, apv certificate, bool detached, bool timestamp, out string message);
}
