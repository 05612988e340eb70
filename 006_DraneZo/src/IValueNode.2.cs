/// <summary>
/// Tree node contract with parent, child, sibling and root links, a short code, and int, float and
/// text values.
/// </summary>
internal interface IValueNode
{
    short GetCode();
    IValueNode GetParent();
    IValueNode GetChild();
    IValueNode GetSibling();
    int GetInt();
    float GetFloat();
    string GetText();
    string GetName();
    IValueNode GetRoot();
    string GetKind();
}
