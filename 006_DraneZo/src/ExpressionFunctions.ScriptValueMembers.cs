internal sealed partial class ExpressionFunctions : FunctionTableBase
{
    /// <summary>
    /// Sets the owner type that ElementSchema and MetadataSchema also return from OwnerType.
    /// </summary>
    static ExpressionFunctions()
    {
        ExpressionFunctions.targetType = typeof(ScriptValue);
    }

    /// <summary>
    /// Registers seventeen functions: the first eleven without flags, then five with
    /// EntryFlags.Read and one with EntryFlags.ReadWrite.
    /// </summary>
    public override void RegisterFunctions()
    {
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591647));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591632));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591679));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746394936));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591659));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591710));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591736));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591718));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591260));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746394976));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591242));
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746160959), EntryFlags.Read);
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591289), EntryFlags.Read);
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746590895), EntryFlags.Read);
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591275), EntryFlags.Read);
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746171682), EntryFlags.ReadWrite);
        ((FunctionTableBase)this).AddFunction(LiteralResolver.Resolve(-1746591319), EntryFlags.Read);
        // Lookup reads this static field, so RegisterFunctions must have run on some instance
        // first; each later call replaces it with the newest instance.
        ExpressionFunctions.defaultInstance = this;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type DataType() => ExpressionFunctions.targetType;

    /// <summary>
    /// Compares the name with each resolved literal in turn; the first match decides the result,
    /// and a name that matches none goes to the base table.
    /// </summary>
    protected override BindingTarget Evaluate(string name, BindingTarget target, BindingTarget[] arguments)
    {
        // The target value may be null; branches that dereference it return an empty result
        // when it is null.
        ScriptValue value = (ScriptValue)target.GetValue();
        // This test never dereferences the value, so it is the one branch here that gives a real
        // answer for a null target.
        if ((name).Equals(LiteralResolver.Resolve(-1746590966)))
        {
            return FromBool(value == null);
        }
        // The first three registered names each return an empty result whatever the target and
        // arguments are.
        if ((name) == LiteralResolver.Resolve(-1746591647))
        {
            return Empty();
        }
        if ((name) == LiteralResolver.Resolve(-1746591632))
        {
            return Empty();
        }
        if ((name) == LiteralResolver.Resolve(-1746591679))
        {
            return Empty();
        }
        if ((name) == LiteralResolver.Resolve(-1746591306))
        {
            if (value == null)
                return Empty();
            return FromString(value.GetText());
        }
        if ((name) == LiteralResolver.Resolve(-1746591349))
        {
            if (value == null)
                return Empty();
            return FromBool(value.IsValid());
        }
        if ((name) == LiteralResolver.Resolve(-1746591339))
        {
            if (value == null)
                return Empty();
            ScriptValue parent = value.GetParent();
            if (parent == null)
                return Empty();

            // The parent is wrapped with its runtime type, so a subclass of ScriptValue is
            // reported as that subclass rather than as ScriptValue.
            return FromObject(parent, parent.GetType());
        }
        return base.Evaluate(name, target, arguments);
    }

    /// <summary>
    /// Wraps the text as a string result through the shared instance set by RegisterFunctions.
    /// </summary>
    public static BindingTarget Lookup(string text)
    {
        return ExpressionFunctions.defaultInstance.FromString(text);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type ResultType() => TypeRegistry.ScriptType;
}
