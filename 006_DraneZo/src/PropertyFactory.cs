/// <summary>
/// Creates an AttributeRule of the type matching the value's type (float, int, bool, string, char,
/// any object, or an empty float array for CreateFloats), passes the value to the new rule's ekhf,
/// and adds the rule to the parent's items under qname before returning it. The overload is chosen
/// at compile time from the argument's static type, so a value typed as object always goes through
/// CreateObject. Because ekhf runs before the rule is added, an exception there leaves the parent
/// unchanged.
/// </summary>
internal sealed class PropertyFactory {
    private static void Attach(AttributeRule element, ElementBase8 parent, string qname, object atts) {
        element.ekhf(atts);
        parent.GetItems().Add(qname, element);
    }

    public static AttributeRule Create(ElementBase8 parent, string qname, float att) {
        FloatValue element = new FloatValue();
        Attach(element, parent, qname, att);
        return element;
    }

    public static AttributeRule Create(ElementBase8 parent, string qname, int att) {
        IntegerFieldValue element = new IntegerFieldValue();
        Attach(element, parent, qname, att);
        return element;
    }

    public static AttributeRule Create(ElementBase8 parent, string qname, bool att) {
        BooleanValueState element = new BooleanValueState();
        Attach(element, parent, qname, att);
        return element;
    }

    public static AttributeRule Create(ElementBase8 parent, string qname, string att) {
        StringMatcher element = new StringMatcher();
        Attach(element, parent, qname, att);
        return element;
    }

    public static AttributeRule Create(ElementBase8 parent, string qname, char att) {
        CharMatcher element = new CharMatcher();
        Attach(element, parent, qname, att);
        return element;
    }

    public static AttributeRule CreateObject(ElementBase8 parent, string qname, object att) {
        ValueWriter element = new ValueWriter();
        Attach(element, parent, qname, att);
        return element;
    }

    public static AttributeRule CreateFloats(ElementBase8 parent, string qname) {
        FloatVectorValue element = new FloatVectorValue();
        Attach(element, parent, qname, new float[0]);
        return element;

    }
}
