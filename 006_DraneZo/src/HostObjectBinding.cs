/*
 * Exposes HostObject to scripts. Register declares eleven methods and six properties, five of them
 * read-only, and records the instance for the static LookupValue. InvokeMethod answers a few
 * method names itself and passes the rest to the base binding. The type's own base is
 * PropertyResolver's type.
 */
using System;

internal sealed class HostObjectBinding : HostBindingBase
{
    /// <summary>
    /// Shared with the other bindings in this program, which return it as their BaseType.
    /// </summary>
    internal static Type hdkType;

    private static HostObjectBinding current;

    static HostObjectBinding()
    {
        HostObjectBinding.hdkType = typeof(HostObject);
    }

    public override void Register()
    {
        this.RegisterMethod(StringTable.GetString(-320842193));
        this.RegisterMethod(StringTable.GetString(-320842192));
        this.RegisterMethod(StringTable.GetString(-320841777));
        this.RegisterMethod(StringTable.GetString(-320150501));
        this.RegisterMethod(StringTable.GetString(-320841773));
        this.RegisterMethod(StringTable.GetString(-320841758));
        this.RegisterMethod(StringTable.GetString(-320841736));
        this.RegisterMethod(StringTable.GetString(-320841846));
        this.RegisterMethod(StringTable.GetString(-320841820));
        this.RegisterMethod(StringTable.GetString(-320150077));
        this.RegisterMethod(StringTable.GetString(-320841802));
        this.RegisterProperty(StringTable.GetString(-319913096), AccessLevel.Read);
        this.RegisterProperty(StringTable.GetString(-320841915), AccessLevel.Read);
        this.RegisterProperty(StringTable.GetString(-320842017), AccessLevel.Read);
        this.RegisterProperty(StringTable.GetString(-320841901), AccessLevel.Read);
        this.RegisterProperty(StringTable.GetString(-319902358), AccessLevel.ReadWrite);
        this.RegisterProperty(StringTable.GetString(-320841881), AccessLevel.Read);
        // Must run before LookupValue is called; until then current is null and LookupValue throws
        // a NullReferenceException.
        HostObjectBinding.current = this;
    }

    public override Type ClrType
    {
        get
        {
            return HostObjectBinding.hdkType;
        }
    }

    protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] arguments)
    {
        HostObject host = (HostObject)target.GetObject();
        // Checked before any use of host, so this name works on a null target and reports whether
        // it is null. Every later branch except the undefined one dereferences host.
        if (name.Equals(StringTable.GetString(-320841990)))
        {
            return this.Wrap(host == null);
        }
        // The first three registered method names do nothing here and yield undefined.
        if (name == StringTable.GetString(-320842193) || name == StringTable.GetString(-320842192) || name == StringTable.GetString(-320841777))
        {
            return this.CreateUndefined();
        }
        if (name == StringTable.GetString(-320841866))
        {
            return this.CreateString(host.GetName());
        }
        if (name == StringTable.GetString(-320841863))
        {
            return this.Wrap(host.GetStatus());
        }
        if (name == StringTable.GetString(-320841965))
        {
            HostObject parent = host.GetParent();
            // A missing parent maps to undefined rather than a wrapped null; otherwise the parent
            // is wrapped under its runtime type.
            if (parent == null)
            {
                return this.CreateUndefined();
            }
            return this.CreateObject(parent, parent.GetType());
        }
        return base.InvokeMethod(name, target, arguments);
    }

    public static ScriptValue LookupValue(string name)
    {
        return HostObjectBinding.current.CreateString(name);
    }

    protected override Type BaseType
    {
        get
        {
            return PropertyResolver.resolverType;
        }
    }
}
