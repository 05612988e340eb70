/// <summary>
/// Named node whose string value can be read and replaced.
/// </summary>
internal interface INamedValue : INode2
{
    string GetName3();
    string GetValue();
    void SetValue(string value);
    string ToString();
}
