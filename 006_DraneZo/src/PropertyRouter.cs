/// <summary>
/// Routes command calls on an object store to its named properties, using the text after the first
/// four characters as the property name. A name with the first table prefix returns the found
/// property's wrapped value. A name with the second prefix writes args[0]'s string. Unfound names,
/// and every write, continue to the base call.
/// </summary>
internal abstract class PropertyRouter : CommandBase
{
    protected override ObjectValue Call(string name, ObjectValue target, ObjectValue[] args)
    {
        var store = (ObjectStore)target.GetValue();
        if (name.StartsWith(StringTable2.GetString(734269472)))
        {
            if (store.GetProperties().TryGetValue(name.Substring(4), out Property getter))
            {
                return Wrap(getter.GetValue());
            }
        }
        else if (name.StartsWith(StringTable2.GetString(734125096))
                 && store.GetProperties().TryGetValue(name.Substring(4), out Property setter))
        {
            setter.SetValue(args[0].ToString());
        }

        return base.Call(name, target, args);
    }
}
