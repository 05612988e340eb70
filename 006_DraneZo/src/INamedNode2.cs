/// <summary>
/// PDF object carrying a settable string name, a GetPrevious string and ToString.
/// </summary>
internal interface INamedNode2 : IPdfObject
{
    string GetName();

    string GetPrevious();
    void SetName(string name);

    string ToString();
}
