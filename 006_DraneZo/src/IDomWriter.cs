/// <summary>
/// Declares a writer whose members all take an untyped object as their first parameter, followed by
/// strings naming attributes, styles, names, values, links, roles, namespaces, types and positions.
/// Every member except Detach ends with an IDimensions2 argument. The members that take a bool pair
/// it with string values, while SetAttribute, SetStyleProperty, SetCallback and SetPosition take a
/// gmj, InsertElement a mog and SetObject an iwq. ClearAttribute, ResetAttribute, ResetAll and
/// SetScope take only the object, one string and the dimensions argument, and RemoveListener takes
/// no string. The interface also inherits the members of ITypeResolver.
/// </summary>
internal interface IDomWriter : ITypeResolver
{
    void SetAttribute(object p0, string p1, gmj p2, IDimensions2 p3);

    void SetAttributeNs(object p0, string p1, string p2, string p3, bool p4, IDimensions2 p5);

    void SetStyleProperty(object p0, string p1, gmj p2, string p3, IDimensions2 p4);

    void SetOptionalFlag(object p0, string p1, string p2, bool p3, IDimensions2 p4);

    void SetName(object p0, string p1, string p2, IDimensions2 p3);

    void SetEnabledFlag(object p0, string p1, string p2, bool p3, IDimensions2 p4);

    void SetValue(object p0, string p1, string p2, IDimensions2 p3);

    void SetLabel(object p0, string p1, string p2, IDimensions2 p3);

    void RemoveListener(object p0, IDimensions2 p1);

    void SetHref(object p0, string p1, string p2, IDimensions2 p3);

    void SetTitle(object p0, string p1, string p2, IDimensions2 p3);

    void SetCallback(object p0, string p1, gmj p2, bool p3, IDimensions2 p4);

    void InsertElement(object p0, string p1, string p2, string p3, mog p4, IDimensions2 p5);

    void SetRole(object p0, string p1, string p2, IDimensions2 p3);

    void ClearAttribute(object p0, string p1, IDimensions2 p2);

    void SetObject(object p0, string p1, iwq p2, IDimensions2 p3);

    void SetNamespace(object p0, string p1, string p2, string p3, IDimensions2 p4);

    void SetData(object p0, string p1, string p2, IDimensions2 p3);

    void SetOwner(object p0, string p1, string p2, IDimensions2 p3);

    void SetLocale(object p0, string p1, string p2, IDimensions2 p3);

    void SetType(object p0, string p1, string p2, IDimensions2 p3);

    void SetHidden(object p0, string p1, string p2, bool p3, IDimensions2 p4);

    void ResetAttribute(object p0, string p1, IDimensions2 p2);

    void ResetAll(object p0, string p1, IDimensions2 p2);

    void Detach(object p0);

    void SetPosition(object p0, string p1, gmj p2, IDimensions2 p3);

    void SetScope(object p0, string p1, IDimensions2 p2);
}
