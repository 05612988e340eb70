/// <summary>
/// Namespace record with a prefix, a URI and a declaration of type FontFile2.
/// </summary>
internal interface INamespaceInfo
{
    string GetPrefix();
    string GetUri();
    FontFile2 GetDeclaration();
}
