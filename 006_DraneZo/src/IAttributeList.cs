/// <summary>
/// Attributes are read by position or by name. Positions run from 0 to GetCount() minus 1.
/// </summary>
internal interface IAttributeList
{
    int GetCount();

    string GetName(int p0);

    string GetLocalName(int p0);

    string GetNamespace(int p0);

    string GetValue(int p0);

    string GetValue(string p0);
}
