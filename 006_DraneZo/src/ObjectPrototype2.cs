sealed partial class ObjectPrototype2 : AccessorBase
{
    /// <summary>
    /// Base mapping for ProxyObject targets. The static constructor fixes ObjectType, which other
    /// mappings return from ParentType. InitializeFunctions registers eleven methods and six
    /// properties and stores the instance in Instance2. InvokeMember answers a missing-target test,
    /// three registered methods that return undefined, and type-name, hidden and parent queries; it
    /// passes any other name on to the base handling. GetByName converts a string through the
    /// stored instance.
    /// </summary>
    static ObjectPrototype2()
    {
        ObjectType = typeof(ProxyObject);
    }

    public override void
    InitializeFunctions ()
    {
        {
            RegisterMethod(StringTable.Get(620728070));
            RegisterMethod(StringTable.Get(620728085));
            RegisterMethod(StringTable.Get(620727526));
            RegisterMethod(StringTable.Get(619374718));
            RegisterMethod(StringTable.Get(620727538));
            RegisterMethod(StringTable.Get(620727491));
            RegisterMethod(StringTable.Get(620727469));
            RegisterMethod(StringTable.Get(620727483));
            RegisterMethod(StringTable.Get(620727425));
            RegisterMethod(StringTable.Get(619374678));
            RegisterMethod(StringTable.Get(620727455));
            RegisterProperty(StringTable.Get(619611175), BindingKind.ReadOnly);
            RegisterProperty(StringTable.Get(620727392), BindingKind.ReadOnly);
            RegisterProperty(StringTable.Get(620728310), BindingKind.ReadOnly);
            RegisterProperty(StringTable.Get(619352605), BindingKind.ReadOnly);
            RegisterProperty(StringTable.Get(619625031), BindingKind.ReadWrite);
            RegisterProperty(StringTable.Get(620727410), BindingKind.ReadOnly);
            // GetByName reads this field, so it depends on InitializeFunctions having already run
            // on some instance; a later run replaces the stored instance.
            Instance2 = this;
        }
    }

    public override System.Type
    TargetType () =>
    ObjectType;

    override protected Attribute
    InvokeMember (string name, Attribute target, Attribute[] args)
    {
        // Each branch that dereferences source first checks whether the wrapped target is missing.
        ProxyObject source = (ProxyObject)target.GetTarget();
        // This test needs no guard, since it only reports whether the target is missing.
        if (name.Equals(StringTable.Get(620728235)))
        {
            return FromBoolean(source == null);
        }

        // The three names that return undefined are the first three methods registered above.
        if (name == StringTable.Get(620728070))
        {
            return Undefined();
        }

        if (name == StringTable.Get(620728085))
        {
            return Undefined();
        }

        if (name == StringTable.Get(620727526))
        {
            return Undefined();
        }

        if (name == StringTable.Get(620727363))
        {
            if (source == null) return Undefined();
            return FromString(source.GetTypeName());
        }

        if (name == StringTable.Get(620727376))
        {
            if (source == null) return Undefined();
            return FromBoolean(source.IsHidden());
        }

        if (name == StringTable.Get(620727334))
        {
            if (source == null) return Undefined();
            ProxyObject parent = source.GetParent();
            // A missing parent yields undefined; an existing one is wrapped with its runtime type
            // from GetType().
            if (parent == null) return Undefined();
            return FromObject(parent, parent.GetType());
        }

        return base.InvokeMember(name, target, args);
    }

    public static Attribute
    GetByName (string name)
    {
        ObjectPrototype2 instance = Instance2;
        return instance.FromString(name);
    }

    override protected System.Type
    ParentType () =>
    ElementPropertyMap.ElementType;
}
