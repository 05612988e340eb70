/// <summary>
/// Holds several small, independent types; none of them calls another. The name value pairs a name
/// with a scope and joins them as text. The export node is rebuilt only when one of its children
/// changes. The layout list shifts box offsets by its edge spacing. The state record serializes
/// three parts in a fixed order. The rest are an atomic counter, a source of property rows, a
/// pass-through dispatcher and a cloneable settings holder. For the name value, a null or empty
/// scope makes the joined text just the name, and equality compares name and scope field by field.
/// </summary>
internal class QualifiedName2
{
    /// <summary>
    /// Defaults to empty, so the parameterless constructor and Empty both give IsEmpty true.
    /// </summary>
    private string name = string.Empty;

    private string scope = string.Empty;

    public QualifiedName2()
    {
    }

    public QualifiedName2(string name)
    {
        this.name = name;
    }

    public QualifiedName2(string name, string scope)
    {
        this.name = name;
        this.scope = scope;
    }

    public static readonly QualifiedName2 Empty = new QualifiedName2();

    /// <summary>
    /// Looks only at the name; a value with a scope but no name still counts as empty.
    /// </summary>
    public bool IsEmpty()
    {
        return name.Length == 0;
    }

    public string GetName()
    {
        return name;
    }

    public string GetScope()
    {
        return scope;
    }

    /// <summary>
    /// Null and empty scope are treated alike: Join("x", null) and Join("x", "") both give "x".
    /// Otherwise the scope comes first, then the separator text from StringDecoder2, then the name.
    /// </summary>
    public static string Join(string name, string scope)
    {
        if (scope == null)
        {
            return name;
        }

        if (scope.Length == 0)
        {
            return name;
        }

        return scope + StringDecoder2.GetString(1580706436) + name;
    }

    public override string ToString()
    {
        return Join(name, scope);
    }

    /// <summary>
    /// Hashes the joined text. Values that Equals accepts have the same name and scope, hence the
    /// same joined text and the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        return Join(name, scope).GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (!(obj is QualifiedName2))
        {
            return false;
        }

        if (
            name == ((QualifiedName2) obj).GetName() &&
            scope == ((QualifiedName2) obj).GetScope()
        )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Delegates to Equals on the left operand, so the comparison is by name and scope, not by
    /// reference.
    /// </summary>
    public static bool operator ==(QualifiedName2 left, QualifiedName2 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(QualifiedName2 left, QualifiedName2 right)
    {
        return !left.Equals(right);
    }
}

/// <summary>
/// Immutable export node holding a declaration, specifier pairs, a source directive and an
/// attribute list; its kind is fixed to ExportNamedDeclaration.
/// </summary>
internal sealed class ExportDeclarationNode : SelectorBase
{
    private readonly ReadOnlyArray<NodePair> specifiers;

    private readonly ReadOnlyArray<MergeableImport> attributes;

    private Declaration declaration;

    private Directive source;

    public ExportDeclarationNode(
        Declaration declaration,
        ReadOnlyArray<NodePair> specifiers,
        Directive source,
        ReadOnlyArray<MergeableImport> attributes
    ) : base(NodeKind5.ExportNamedDeclaration)
    {
        SetDeclaration(declaration);
        this.specifiers = specifiers;
        SetSource(source);
        this.attributes = attributes;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
        AggressiveInlining)]
    internal Declaration GetDeclaration()
    {
        return declaration;
    }

    private void SetDeclaration(Declaration value)
    {
        declaration = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
        AggressiveInlining)]
    internal ReadOnlyArray<NodePair> GetSpecifiers()
    {
        return specifiers;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
        AggressiveInlining)]
    internal Directive GetSource()
    {
        return source;
    }

    private void SetSource(Directive value)
    {
        source = value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
        AggressiveInlining)]
    internal ReadOnlyArray<MergeableImport> GetAttributes()
    {
        return attributes;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.
        AggressiveInlining)]
    private static ExportDeclarationNode Create(
        Declaration declaration,
        ReadOnlyArray<NodePair> specifiers,
        Directive source,
        ReadOnlyArray<MergeableImport> attributes
    )
    {
        return new ExportDeclarationNode(declaration, specifiers, source, attributes);
    }

    /// <summary>
    /// Hands the four children to the enumerator in the fixed order declaration, specifiers,
    /// source, attributes. The generic arguments give the element types of the two arrays.
    /// </summary>
    internal override ElementBase Transform(
        ref ExpressionContext.NodeEnumerator enumerator
    )
    {
        return enumerator.NextFourMixed<NodePair, MergeableImport>(GetDeclaration(), GetSpecifiers(), GetSource(), GetAttributes());
    }

    /// <summary>
    /// Double dispatch: the visitor's VisitRecord receives this node, and its result is returned
    /// unchanged.
    /// </summary>
    protected internal override object Accept(
        NodeVisitor visitor
    )
    {
        return visitor.VisitRecord(this);
    }

    /// <summary>
    /// Returns this same instance when declaration and source are the same references and both
    /// arrays hold the same items, so unchanged subtrees are shared. Any difference builds a new
    /// node through Create.
    /// </summary>
    public ExportDeclarationNode Update(
        Declaration declaration,
        ReadOnlyArray<NodePair> specifiers,
        Directive source,
        ReadOnlyArray<MergeableImport> attributes
    )
    {
        if ((object) declaration == (object) GetDeclaration())
        {
            if (specifiers.SameItems(GetSpecifiers()))
            {
                if ((object) source == (object) GetSource() && attributes.SameItems(GetAttributes()))
                {
                    return this;
                }
            }
        }

        return Create(declaration, specifiers, source, attributes);
    }
}

internal sealed class NamedBinding7
{
    private readonly LogLevel target;

    private readonly string label;

    internal NamedBinding7(
        LogLevel target,
        string label
    )
    {
        this.target = target;
        this.label = label;
    }

    public LogLevel GetTarget()
    {
        return target;
    }

    public string GetLabel()
    {
        return label;
    }
}

/// <summary>
/// Container whose first and last children may be BoxLayout items carrying start and end spacing
/// flags.
/// </summary>
internal sealed class WeightedNodeList : ContainerElement, ElementInfo2
{
    /// <summary>
    /// True only when the first child is a BoxLayout with its start flag set; expects at least one
    /// child.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsLeftmostLeaf()
    {
        if (this[0] is BoxLayout)
        {
            return ((BoxLayout) this[0]).HasStartFlag();
        }

        return false;
    }

    /// <summary>
    /// True only when the last child is a BoxLayout with its end flag set; GetCount() - 1 needs at
    /// least one child.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsRightmostLeaf()
    {
        if (this[GetCount() - 1] is BoxLayout)
        {
            return ((BoxLayout) this[GetCount() - 1]).HasEndFlag();
        }

        return false;
    }

    /// <summary>
    /// Shifts offsets in place and returns the total edge spacing. Example: start amount 2 and end
    /// amount 3 raise the first child's offset and each later child's offset by 2, and the method
    /// returns 5. With neither flag set, nothing moves and 0 is returned.
    /// </summary>
    public float ComputeSpacing()
    {
        BoxLayout first = this[0] as BoxLayout;
        BoxLayout last = this[GetCount() - 1] as BoxLayout;

        float spacing = 0;

        if (first != null && first.HasStartFlag())
        {
            first.GetOffset().Value += first.GetAmount();
            spacing += first.GetAmount();

            // Starts at 1 because the first child was already shifted above. Every later child is
            // cast to BoxLayout, so all children must be boxes when the start flag is set.
            for (
                int index = 1;
                index < GetCount();
                index++
            )
            {
                ((BoxLayout) this[index]).GetOffset().Value += spacing;
            }
        }

        // The end amount only adds to the result and moves no offset. With a single child, the
        // same box can contribute both amounts.
        if (last != null && last.HasEndFlag())
        {
            spacing += last.GetAmount();
        }

        return spacing;
    }
}

/// <summary>
/// Serializes three sub-records back to back, with no tags or lengths between them.
/// </summary>
internal sealed class PersistentState : BinaryRecord10
{
    private PayloadRecord payload = new PayloadRecord();

    private VersionedRecord versioned = new VersionedRecord();

    private ChannelPacket channel = new ChannelPacket();

    public PersistentState()
    {
    }

    /// <summary>
    /// Reads in the same order WriteContent writes. Reordering either method without the other
    /// would misalign every part after the change.
    /// </summary>
    protected override void ReadContent(System.IO.BinaryReader reader)
    {
        payload.ReadFrom(reader);
        versioned.ReadFrom(reader);
        channel.ReadFrom(reader);
    }

    protected override void WriteContent(System.IO.BinaryWriter writer)
    {
        payload.WriteTo(writer);
        versioned.WriteTo(writer);
        channel.WriteTo(writer);
    }
}

internal abstract class RefCountedBase : IIdentifiers
{
    /// <summary>
    /// Volatile so GetThirdId reads the latest value; changes go through Interlocked.
    /// </summary>
    private volatile int referenceCount;

    /// <summary>
    /// Atomically adds one and returns the new count; from 0 it returns 1.
    /// </summary>
    public int GetFirstId()
    {
        return System.Threading.Interlocked.Increment(ref referenceCount);
    }

    /// <summary>
    /// Atomically subtracts one and returns the new count; after one increment from 0, this returns
    /// 0 again.
    /// </summary>
    public int GetSecondId()
    {
        return System.Threading.Interlocked.Decrement(ref referenceCount);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetThirdId()
    {
        return referenceCount;
    }
}

internal sealed partial class ExternalReference : IGlyphTables
{
    private RgbColor2 target;

    private NumericValueHolder source;

    private BooleanFlag2 primaryFlag;

    private BooleanFlag2 secondaryFlag;

    private CounterHolder counter;

    private ExternalReference.AccessModifier modifier = ExternalReference.AccessModifier.Default;

    /// <summary>
    /// 0xFFFFFFFF marks that no version was set, and GetTablesA leaves the version row out while it
    /// holds this value.
    /// </summary>
    private uint version = 0xFFFFFFFF;

    internal ExternalReference()
    {
    }

    internal ExternalReference.AccessModifier GetModifier()
    {
        return modifier;
    }

    internal void SetModifier(ExternalReference.AccessModifier value)
    {
        modifier = value;
    }

    internal RgbColor2 GetTarget()
    {
        return target;
    }

    internal void SetTarget(RgbColor2 value)
    {
        target = value;
    }

    internal uint GetVersion()
    {
        return version;
    }

    internal void SetVersion(uint value)
    {
        version = value;
    }

    internal NumericValueHolder GetSource()
    {
        return source;
    }

    internal void SetSource(NumericValueHolder value)
    {
        source = value;
    }

    /// <summary>
    /// Builds display rows in a fixed order: modifier name, target, version when set, source,
    /// primary flag, then counter.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        System.Collections.Generic.List<PropertyEntry2> entries = new System.Collections.Generic.List<PropertyEntry2>();

        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719538), EnumStringConverter3.ToName(modifier)));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580696711), target));

        if (version != 0xFFFFFFFF)
        {
            entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719172), version.ToString()));
        }

        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719199), source));
        entries.Add(new PropertyEntry2(StringDecoder2.GetString(1580719187), primaryFlag));

        // The counter row gets its prefix and locale name before it is added, so the list holds
        // the configured entry.
        PropertyEntry2 counterEntry = new PropertyEntry2(StringDecoder2.GetString(1580719206), counter);

        counterEntry.SetPrefix(StringDecoder2.GetString(1580716327));
        counterEntry.SetLocaleName(StringDecoder2.GetString(1580716350));

        entries.Add(counterEntry);

        return entries.ToArray();
    }

    /// <summary>
    /// Returns a new empty array on each call.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}

/// <summary>
/// Decorator over another dispatcher. Every member forwards its arguments unchanged to inner and
/// returns its result, and each is virtual so subclasses override only the calls they need to
/// change.
/// </summary>
internal abstract class ForwardingRule : IDispatcher<IVisitorHost>
{
    private readonly IDispatcher<IVisitorHost> inner;

    protected ForwardingRule(IDispatcher<IVisitorHost> inner)
    {
        this.inner = inner;
    }

    public virtual bool Evaluate(
        IBindingInfo binding,
        IVisitorHost host
    )
    {
        return inner.Evaluate(binding, host);
    }

    public virtual bool AreRelated(
        IBindingInfo first,
        IBindingInfo second,
        IVisitorHost host
    )
    {
        return inner.AreRelated(first, second, host);
    }

    public virtual bool AreRelated(
        Candidate candidate,
        IBindingInfo binding,
        IVisitorHost host
    )
    {
        return inner.AreRelated(candidate, binding, host);
    }

    public virtual void Apply(
        IBindingInfo binding,
        IVisitorHost host
    )
    {
        inner.Apply(binding, host);
    }

    public virtual void Rebind(
        IBindingInfo binding,
        System.Type sourceType,
        System.Type targetType,
        IVisitorHost host
    )
    {
        inner.Rebind(binding, sourceType, targetType, host);
    }

    public virtual void Remove(
        IBindingInfo binding,
        IVisitorHost host
    )
    {
        inner.Remove(binding, host);
    }

    public virtual void Bind(
        IBindingInfo binding,
        System.Type type,
        IVisitorHost host
    )
    {
        inner.Bind(binding, type, host);
    }

    public virtual void Reset(
        IBindingInfo binding,
        IVisitorHost host
    )
    {
        inner.Reset(binding, host);
    }
}

/// <summary>
/// Abstract holder of one RenderSettings6; subclasses supply Clone.
/// </summary>
internal abstract class StoreHolder2 : IEquatableClone
{
    internal RenderSettings6 Store;

    public abstract object Clone();

    /// <summary>
    /// Initialize runs in the base constructor, so Store is already non-null when a subclass
    /// constructor body starts.
    /// </summary>
    public StoreHolder2()
    {
        Initialize();
    }

    private void Initialize()
    {
        Store = new RenderSettings6();
    }

    public virtual RenderSettings6 GetStore()
    {
        return Store;
    }

    public virtual void SetStore(RenderSettings6 value)
    {
        Store = value;
    }

    /// <summary>
    /// Requires the exact same runtime type, so two different subclasses never compare equal even
    /// with equal stores. After that, the stores match when both are null or when Store.Equals
    /// agrees.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (GetType() != obj.GetType())
        {
            return false;
        }

        StoreHolder2 other = (StoreHolder2) obj;

        if (Store == null)
        {
            if (other.Store != null)
            {
                return false;
            }
        }
        else if (!Store.Equals(other.Store))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses 0 for a null store, which matches Equals, where two null stores are equal.
    /// </summary>
    public override int GetHashCode()
    {
        return Store == null ? 0 : Store.GetHashCode();
    }
}
