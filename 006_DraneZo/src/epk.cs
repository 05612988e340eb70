/*
 * Holds five binding classes. Each native method of CollectionFunctions first passes its receiver
 * through AsCollection, which either returns a CollectionValue or logs and throws. It then
 * forwards its arguments to a single CollectionValue method. GroupSettings and LocaleSettings each
 * register three read-write names and report a member type fixed by their static constructors.
 * ObjectProxyMethods maps method names to calls on an ObjectProxyTarget, and ElementEnumerable
 * answers every query with one ElementItem.
 */
using System;
using System.Collections.Generic;

// Weakly keyed collection prototype: length, constructor, delete, get, has, set and the tag symbol.
internal sealed partial class CollectionFunctions : BaseSetFunction
{
    /// <summary>
    /// cppz is stored here and later placed in the property table by RegisterFunctions, so that
    /// entry holds whatever this field refers to when registration runs.
    /// </summary>
    internal CollectionFunctions(Context a, ExecutionAgent b, TemplateBuilder c, FunctionLibrary2 d) : base(a, b)
    {
        owner = d;
        cppz = c;
    }

    protected override void RegisterFunctions()
    {
        // Six entries: a fixed 0 bound only as Configurable, the cppz value, and four native
        // methods that are also Writable; SetEntry is passed 2 where the others pass 1.
        BindingTable properties = new BindingTable(6, false);
        properties[(PropertyKey)StringTable.foup(619620897)] = new CellValue((Value)0, BindingMode.Configurable);
        properties[(PropertyKey)StringTable.foup(618869798)] = new CellValue((Value)cppz, BindingMode.Configurable | BindingMode.Writable | BindingMode.EnumerableSet);
        properties[(PropertyKey)StringTable.foup(619371905)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(619371905), DeleteEntry, 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable);
        properties[(PropertyKey)StringTable.foup(619496749)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(619496749), GetEntry, 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable);
        properties[(PropertyKey)StringTable.foup(619371883)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(619371883), HasEntry, 1, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable);
        properties[(PropertyKey)StringTable.foup(619371877)] = new CellValue((Value)new NativeFunction(hkxo(), StringTable.foup(619371877), SetEntry, 2, BindingMode.Configurable), BindingMode.Configurable | BindingMode.Writable);
        hkxx(properties);
        // Tag symbol.
        AttributeList symbols = new AttributeList(1);
        // The single symbol entry lives in its own AttributeList with flags false, false, true and
        // is registered through hkxy, separately from the string-keyed table.
        symbols[AttributeKeys.edcw] = new CellValue((Value)StringTable.foup(620525605), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(false), new global::System.Nullable<bool>(true));
        hkxy(symbols);
    }

    private Value GetEntry(Value a, Value[] b)
    {
        CollectionValue collection = AsCollection(a);
        return collection.gbhb(ArgumentHelper.eyqe(b, 0));
    }

    /// <summary>
    /// The Length check short-circuits, so with no arguments gbgz is not called and
    /// BoolResults.bolu is returned; otherwise the result of gbgz picks bolv or bolu.
    /// </summary>
    private Value DeleteEntry(Value a, Value[] b)
    {
        CollectionValue collection = AsCollection(a);
        if (b.Length == 0 || !collection.gbgz(ArgumentHelper.eyqe(b, 0)))
            return BoolResults.bolu;
        return BoolResults.bolv;
    }

    private Value SetEntry(Value a, Value[] b)
    {
        CollectionValue collection = AsCollection(a);
        collection.gbha(ArgumentHelper.eyqe(b, 0), ArgumentHelper.eyqe(b, 1));
        // Returns the receiver itself rather than the stored value, so calls can be chained.
        return a;
    }

    private Value HasEntry(Value a, Value[] b)
    {
        CollectionValue collection = AsCollection(a);
        if (collection.gbgy(ArgumentHelper.eyqe(b, 0)))
            return BoolResults.bolv;
        return BoolResults.bolu;
    }

    // Unwraps the receiver; any other receiver is reported as an error.
    private CollectionValue AsCollection(Value a)
    {
        if (a is CollectionValue d && d != null)
            return d;
        // Execution does not continue past the error, so callers never receive null here.
        Logger3.ecmp(gpqv, StringTable.foup(620511519));
        // The same string serves as the logged message and the exception text.
        throw new InvalidOperationException(StringTable.foup(620511519));
    }
}

internal sealed partial class GroupSettings : BaseFieldMapping
{
    public override void RegisterMethods()
    {
        // Three names are registered with read-write access, and ElementType reports GroupMembers
        // as the member type.
        fplc(StringTable.foup(619596878), BindingKind.ReadWrite);
        fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
    }

    static GroupSettings()
    {
        cqcw = typeof(GroupMembers);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type ElementType() { return cqcw; }

    [System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type ContainerType() { return ObjectPrototype2.ObjectType; }
}

internal sealed partial class LocaleSettings : BaseFieldMapping
{
    public override void RegisterMethods()
    {
        fplc(StringTable.foup(618910086), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910103), BindingKind.ReadWrite);
        fplc(StringTable.foup(618910054), BindingKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override global::System.Type ContainerType() { return ObjectPrototype2.ObjectType; }

    static LocaleSettings()
    {
        crgy = typeof(LocaleMembers);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type ElementType() { return crgy; }
}

// Method dispatch for proxied objects.
internal sealed partial class ObjectProxyMethods : BaseColorMap
{
    static ObjectProxyMethods()
    {
        crgz = typeof(ObjectProxyTarget);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override global::System.Type ElementType() { return crgz; }

    /// <summary>
    /// Five names are registered with fplb, and one with fplc as BindingKind.Read.
    /// </summary>
    public override void RegisterMethods()
    {
        fplb(StringTable.foup(619371956));
        fplb(StringTable.foup(620636081));
        fplb(StringTable.foup(619597598));
        fplb(StringTable.foup(619369679));
        fplb(StringTable.foup(619375424));
        fplc(StringTable.foup(619620897), BindingKind.Read);
    }

    /// <summary>
    /// a is the method name, b wraps the target and c holds the call arguments; b is unwrapped and
    /// cast to ObjectProxyTarget before dispatch, so a wrapped object of another type raises
    /// InvalidCastException.
    /// </summary>
    protected override Attribute InvokeMethod(string a, Attribute b, Attribute[] c)
    {
        ObjectProxyTarget target = (ObjectProxyTarget)b.__ncbeaa896b9e9f4f17c068c5e();
        switch (a)
        {
            // C# case labels must be constants, so each name is looked up at run time and compared
            // in a when guard; the guards are tried top to bottom until one matches.
            case string s when s == StringTable.foup(619371956):
                target.dvif((ProxyObject)c[0].__n035f7b72d1f199bb70d0ec2e());
                return dkpo();
            case string s when s == StringTable.foup(620636081):
                target.dvig((ProxyObject)c[0].__n035f7b72d1f199bb70d0ec2e(), (ProxyObject)c[1].__n035f7b72d1f199bb70d0ec2e());
                return dkpo();
            case string s when s == StringTable.foup(619597598):
            {
                // A null lookup result becomes dkpo(), the same value returned by the cases that
                // produce no result; otherwise dkps receives the runtime type of r rather than the
                // declared ProxyObject type.
                ProxyObject r = target.dvih(c[0].__n6e98552c16e897fe514531ed());
                if (r == null) return dkpo();
                return dkps(r, r.GetType());
            }
            case string s when s == StringTable.foup(619369679):
            {
                // This lookup takes the argument's ToString() text instead of unwrapping it.
                ProxyObject r = target.dvii(c[0].ToString());
                if (r == null) return dkpo();
                return dkps(r, r.GetType());
            }
            case string s when s == StringTable.foup(619375424):
                target.dvik((ProxyObject)c[0].__n035f7b72d1f199bb70d0ec2e());
                return dkpo();
            case string s when s == StringTable.foup(618873092):
                return dkpv(target.dvie());
            default:
                // Any name not matched by a guard above ends in a ProxyException.
                throw new ProxyException(StringTable.foup(620724531));
        }
    }
}

// Element query that yields a single item for its node.
internal sealed partial class ElementEnumerable : ElementContext
{
    public ElementEnumerable(ElementOwner a, ElementSource b) : base(b)
    {
        crkb = a;
        // Starts at the source's RootElement; the other constructor takes the node directly and
        // builds its base from the node's OwnerDocument.
        crka = b.RootElement;
    }

    public ElementEnumerable(ElementOwner a, ElementNode b) : base(b.OwnerDocument)
    {
        crka = b;
        crkb = a;
    }

    public override global::System.Collections.Generic.IEnumerable<ElementResult> EnumerateItems(ElementQuery a, ElementContext b)
    {
        // The query argument is not read; each call builds a new one-element array whose item
        // pairs the stored owner and node with the context b.
        return new ElementResult[] {
new ElementItem(crkb, crka, b)};
    }
}
