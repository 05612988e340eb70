/// <summary>
/// Redeclaring ToString lets interface holders call it; the ToString every object already has
/// satisfies the member.
/// </summary>
internal interface INamedValue : IDomNode
{
    string GetDisplayName();
    string GetKey();
    void SetKey(string key);
    string ToString();
}
