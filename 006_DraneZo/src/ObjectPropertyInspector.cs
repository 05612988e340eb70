/*
 * Registers PropertyBag objects with the script layer as two string columns and one boolean. On
 * first registration it also adds one string column per key in the bag's own property dictionary.
 * DispatchCall answers one name with the bag host's function, and resolves prefixed names against
 * the dictionary to read or set entries.
 */
using System;

internal sealed class ObjectPropertyInspector : TypeRegistrationBase
{
    private static readonly Type modelType;

    static ObjectPropertyInspector()
    {
        modelType = typeof(PropertyBag);
    }
    public ObjectPropertyInspector()
    {
    }
    public override void RegisterColumns()
    {
        AddColumn(StringTable.GetString(-880829839), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881743377), RegistrationKind.String);
        AddColumn(StringTable.GetString(-881567198), RegistrationKind.Boolean);
    }
    public override Type GetModelType() => modelType;
    protected override void RegisterProperties(ScriptValue target)
    {
        base.RegisterProperties(target);
        var bag = target.Unwrap() as PropertyBag;
        // The bag's registered flag makes this run once per bag, so repeated registration adds no
        // duplicate columns.
        if (bag != null && bag.GetProperties() != null && !bag.IsRegistered())
        {
            foreach (var field in bag.GetProperties())
            {
                AddColumn(field.Key, RegistrationKind.String);
            }
            bag.SetRegistered(true);
        }
    }
    protected override ScriptValue DispatchCall(string name, ScriptValue target, ScriptValue[] arguments)
    {
        PropertyBag bag = (PropertyBag)target.Unwrap();
        if (name == StringTable.GetString(-881567183))
        {
            ScriptFunction function = bag.GetHost().GetFunction();
            // Wrapped with its runtime type, not ScriptFunction.
            return FromObject(function, function.GetType());
        }
        else
        {
            if (bag.GetProperties() != null)
            {
                if (name.StartsWith(StringTable.GetString(-880983444)))
                {
                    // The key is the name minus its first four characters; a missing key falls
                    // through to the base dispatch.
                    string key = name.Substring(4);
                    PropertyEntry property;
                    if (bag.GetProperties().TryGetValue(key, out property))
                    {
                        return FromObject(property, property.GetType());
                    }
                }
                else if (name.StartsWith(StringTable.GetString(-880983431)))
                {
                    string key = name.Substring(4);
                    PropertyEntry property;
                    if (bag.GetProperties().TryGetValue(key, out property))
                    {
                        // Sets the entry's Value from the argument's string form; the call then
                        // still continues to the base dispatch below.
                        property.Value = arguments[0].ToString();
                    }
                }
            }
        }
        return base.DispatchCall(name, target, arguments);
    }
    protected override Type GetProxyType() => HostObjectBridge.objectType;
}
