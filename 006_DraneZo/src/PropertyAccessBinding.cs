internal sealed partial class PropertyAccessBinding : PropertyBindingBase
{
    /// <summary>
    /// Registers the same two decoded names with read and write access, as DefaultBinding does, and
    /// adds a third decoded name that is read-only.
    /// </summary>
    public override void RegisterDefaultFlags()
    {
        Set(StringDecoder2.DecodeString(1580374556), AccessFlags.Read | AccessFlags.Write);
        Set(StringDecoder2.DecodeString(1580917849), AccessFlags.Read | AccessFlags.Write);
        Set(StringDecoder2.DecodeString(1579564079), AccessFlags.Read);
    }

    public override System.Type ComponentType()
    {
        return componentType;
    }

    /// <summary>
    /// After base setup, grants read and write access to every key in the wrapped catalog entry's
    /// item map; values that are not catalog entries, entries without items and entries already
    /// enabled are skipped.
    /// </summary>
    protected override void OnCreated(Operand operand)
    {
        base.OnCreated(operand);
        CatalogEntry entry = operand.GetValue() as CatalogEntry;
        if (entry == null || entry.GetItems3() == null || entry.GetIsEnabled())
        {
            return;
        }
        foreach (System.Collections.Generic.KeyValuePair<string, TextHolder> item in entry.GetItems3())
        {
            Set(item.Key, AccessFlags.Read | AccessFlags.Write);
        }
        // Marking the entry enabled keeps later calls from registering its item keys again.
        entry.SetIsEnabled(true);
    }

    protected override Operand Create(string name, Operand target, Operand[] arguments)
    {
        CatalogEntry entry = (CatalogEntry)target.GetValue();
        // This decoded name returns the text element of the entry's enclosing container, converted
        // using its run-time type.
        if (name == StringDecoder2.DecodeString(1579564066))
        {
            XmlTextElement2 textElement = entry.GetEnclosingContainer().GetTextElement();
            return ConvertValue(textElement, textElement.GetType());
        }
        if (entry.GetItems3() != null)
        {
            if (name.StartsWith(StringDecoder2.DecodeString(1581203701)))
            {
                // Drops the first four characters and uses the rest as the item key, so a name
                // whose fifth character onward reads Title looks up Title.
                string key = name.Substring(4);
                if (entry.GetItems3().TryGetValue(key, out TextHolder value))
                {
                    return ConvertValue(value, value.GetType());
                }
            }
            else if (name.StartsWith(StringDecoder2.DecodeString(1580891126)))
            {
                string key2 = name.Substring(4);
                if (entry.GetItems3().TryGetValue(key2, out TextHolder value2))
                {
                    // Needs at least one argument; after storing its text, control falls through
                    // to the base creation.
                    value2.text = arguments[0].ToString();
                }
            }
        }
        // Reached by unmatched names, by missing keys and after every setter call.
        return base.Create(name, target, arguments);
    }

    protected override System.Type ParentType()
    {
        return FieldKindRegistry.ParentBindingType;
    }

    static PropertyAccessBinding()
    {
        componentType = typeof(CatalogEntry);
    }
}
