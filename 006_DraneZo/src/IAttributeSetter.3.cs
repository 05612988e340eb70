/// <summary>
/// Sets values on a target object through separate channels: plain and named attributes and
/// properties, style, class, hidden, title, indexed values and attributes, tagged values and
/// boolean flags. Every method takes the target object as its first argument and an IVersionInfo as
/// its last. The interface also extends LogBase.
/// </summary>
internal interface IAttributeSetter : LogBase
{
    void SetAttribute(object p0, IVersionInfo p1);
    void SetProperty(object p0, IVersionInfo p1);
    void SetNamedAttribute(object p0, string p1, IVersionInfo p2);
    void SetNamedProperty(object p0, string p1, IVersionInfo p2);
    void SetStyle(object p0, IVersionInfo p1);
    void SetClass(object p0, IVersionInfo p1);
    void SetIndexedValue(object p0, string p1, int p2, IVersionInfo p3);
    void SetHidden(object p0, IVersionInfo p1);
    void SetTitle(object p0, string p1, IVersionInfo p2);
    void SetIndexedAttribute(object p0, string p1, int p2, IVersionInfo p3);
    void SetTagged(object p0, string p1, object p2, int p3, IVersionInfo p4);
    void SetFlag(object p0, string p1, bool p2, IVersionInfo p3);
}
