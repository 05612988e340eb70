/// <summary>
/// Prefix and local name pair tied to a FontProgram document.
/// </summary>
internal interface IQualifiedName
{
    string Prefix();
    string LocalName();
    FontProgram Document();
}
