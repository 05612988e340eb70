/// <summary>
/// PDF object with a settable name, a title and a redeclared ToString.
/// </summary>
internal interface INamedObject :
    PdfObject
{
    string GetName();
    string GetTitle();
    void SetName(string name);
    string ToString();
}
