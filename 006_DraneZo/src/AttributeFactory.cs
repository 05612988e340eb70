/// <summary>
/// Builds typed ValueStore attributes and registers them on an owner. Each CreateAttribute overload
/// picks the ValueStore subtype for its value's static type, and Attach stores the value and then
/// adds the attribute under its name to owner.djgn(). Overloads are chosen at compile time, so an
/// int held in an object variable takes the object overload.
/// </summary>
internal sealed class AttributeFactory
{
    private static void Attach(ValueStore attribute, lnr owner, string name, object value)
    {
        // The value is stored before the attribute is added, so it is already set when the owner's
        // collection receives the attribute.
        attribute.chun(value);
        owner.djgn().Add(name, attribute);
    }

    public static ValueStore CreateAttribute(lnr owner, string name, float value)
    {
        rap attribute = new rap();
        AttributeFactory.Attach(attribute, owner, name, value);
        return attribute;
    }

    public static ValueStore CreateAttribute(lnr owner, string name, int value)
    {
        lvt attribute = new lvt();
        AttributeFactory.Attach(attribute, owner, name, value);
        return attribute;
    }

    public static ValueStore CreateAttribute(lnr owner, string name, bool value)
    {
        mok attribute = new mok();
        AttributeFactory.Attach(attribute, owner, name, value);
        return attribute;
    }

    public static ValueStore CreateAttribute(lnr owner, string name, string value)
    {
        bzv attribute = new bzv();
        AttributeFactory.Attach(attribute, owner, name, value);
        return attribute;
    }

    public static ValueStore CreateAttribute(lnr owner, string name, char value)
    {
        obo attribute = new obo();
        AttributeFactory.Attach(attribute, owner, name, value);
        return attribute;
    }

    public static ValueStore CreateAttribute(lnr owner, string name, object value)
    {
        qyh attribute = new qyh();
        AttributeFactory.Attach(attribute, owner, name, value);
        return attribute;
    }

    public static ValueStore CreateArrayAttribute(lnr owner, string name)
    {
        exe attribute = new exe();
        // Array attributes start with an empty float array, not null.
        AttributeFactory.Attach(attribute, owner, name, new float[0]);
        return attribute;
    }
}
