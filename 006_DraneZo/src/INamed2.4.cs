/// <summary>
/// Reports a namespace URI string.
/// </summary>
internal interface INamed2
{
    string GetNamespaceUri();
}
