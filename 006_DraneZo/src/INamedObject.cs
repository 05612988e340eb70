/// <summary>
/// PdfObject with a name value, a settable display name and a string form.
/// </summary>
internal interface INamedObject : PdfObject {
string GetNameValue();
string GetDisplayName();
void SetDisplayName(string p0);
string ToString();
};
