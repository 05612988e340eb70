using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal interface IHeaderInfo
{
    /// <summary>
    /// Exposes a header's name, kind, value, numeric code and required flag.
    /// </summary>
    string GetName();
    HeaderKind GetKind();
    string GetValue();
    ushort GetCode();
    bool IsRequired();
}
