/*
 * Keeps one name string that callers set and read back as is; it is null until SetName.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed class NameHolder2
{
    private string name;

    public string GetName()
    {
        return name;
    }

    public void SetName(string internalData)
    {
        name = internalData;
    }
}
