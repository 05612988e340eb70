/// <summary>
/// Contract extending aben whose methods each take a target object first and, in all but one, an
/// ulv last. They set, clear, remove or reset named attributes on that target. The set variants
/// differ by value type: plain strings, dvv, qvh, axd, booleans, or several strings such as a
/// prefix and a namespace.
/// </summary>
interface IAttributeWriter : aben
{
    
    void SetAttributeObject(object p0, string p1, dvv p2, ulv p3);
    
    void SetAttributeFlagged(object p0, string p1, string p2, string p3, bool p4, ulv p5);
    
    void SetAttributeWithPrefix(object p0, string p1, dvv p2, string p3, ulv p4);
    
    void SetAttributeBoolean(object p0, string p1, string p2, bool p3, ulv p4);
    
    void SetAttributeText(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeEnabled(object p0, string p1, string p2, bool p3, ulv p4);
    
    void SetAttributeValue(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeClass(object p0, string p1, string p2, ulv p3);
    
    /// <summary>
    /// Takes no attribute name, only the target and the ulv, unlike RemoveAttribute and
    /// RemoveNamedAttribute.
    /// </summary>
    void ClearAttributes(object p0, ulv p1);
    
    void RemoveAttribute(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeRaw(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeCheck(object p0, string p1, dvv p2, bool p3, ulv p4);
    
    void SetAttributeStyled(object p0, string p1, string p2, string p3, axd p4, ulv p5);
    
    void SetAttributeId(object p0, string p1, string p2, ulv p3);
    
    void RemoveNamedAttribute(object p0, string p1, ulv p2);
    
    void SetAttributeSource(object p0, string p1, qvh p2, ulv p3);
    
    void SetAttributeNamespaced(object p0, string p1, string p2, string p3, ulv p4);
    
    void SetAttributeList(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeOrder(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeSpan(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeScope(object p0, string p1, string p2, ulv p3);
    
    void SetAttributeOption(object p0, string p1, string p2, bool p3, ulv p4);
    
    void SetAttributeNamed(object p0, string p1, ulv p2);
    
    void SetAttributeLookup(object p0, string p1, ulv p2);
    
    /// <summary>
    /// The only member with no ulv parameter, so callers need nothing but the target object.
    /// </summary>
    void ResetAttributes(object p0);
    
    void SetAttributeAlias(object p0, string p1, dvv p2, ulv p3);
    
    void SetAttributeDefault(object p0, string p1, ulv p2);
}
