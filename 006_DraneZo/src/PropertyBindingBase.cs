/// <summary>
/// Routes property-style calls on an ElementBase8 target to its attribute rules. A name with the
/// first prefix whose item, found under the name minus its first four characters, exists returns
/// ResolveByName of that rule's value. A name with the second prefix whose item exists has its
/// value set from the first argument's string. Every other case, including a set, falls through to
/// base.Create.
/// </summary>
internal abstract class PropertyBindingBase : FieldCollector2
{
    protected override Operand Create(string name, Operand target, Operand[] arguments)
    {
        ElementBase8 element = (ElementBase8)target.GetValue();
        if (name.StartsWith(StringDecoder2.GetString(1581203701)))
        {
            AttributeRule getterRule;
            if (element.GetItems().TryGetValue(name.Substring(4), out getterRule))
            {
                return ResolveByName(getterRule.GetValue());
            }
        }
        else
        {
            AttributeRule setterRule;
            if (name.StartsWith(StringDecoder2.GetString(1580891126)) && element.GetItems().TryGetValue(name.Substring(4), out setterRule))
            {
                setterRule.SetValue(arguments[0].ToString());
            }
        }
        return base.Create(name, target, arguments);
    }
}
