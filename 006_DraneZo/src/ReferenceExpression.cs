/// <summary>
/// Turns an identifier node into either a reference or a value by looking up its key entry in the
/// data of the current frame. EmitLoad builds a Reference whose base is the scope that owns the
/// key, or Undefined when no owner is found. Resolve returns the value itself and prefers a value
/// already cached on the key entry. Both take strict mode from ThreadScope.IsActive().
/// </summary>
internal sealed class ReferenceExpression : ExpressionBase
{
    private readonly DataValueBase.KeyEntry keyEntry;

    public ReferenceExpression(IdentifierExpression2 identifier) : this(identifier, new DataValueBase.KeyEntry(identifier.GetIdentifierName()))
    {
        this.keyEntry = new DataValueBase.KeyEntry(((IdentifierExpression2)Node).GetIdentifierName());
    }

    public ReferenceExpression(IdentifierExpression2 identifier, DataValueBase.KeyEntry keyEntry) : base(identifier)
    {
        this.keyEntry = keyEntry;
    }

    internal DataValueBase.KeyEntry GetBinding()
    {
        return keyEntry;
    }

    internal bool IsUnresolvedKind()
    {
        CachedString name = keyEntry.Name;
        // True only for the two well-known unresolved names; any other name gives false.
        return name == WellKnownKeys.Undefined || name == WellKnownKeys.Unknown;
    }

    protected override object EmitLoad(EvaluationContext2 context)
    {
        Context6 current = context.Current;
        DataValueBase scope = current.GetFrame().Data;
        bool strict = ThreadScope.IsActive();
        DataValueBase owner;
        ScriptValue2 baseValue;
        if (BinderFactory.TryFindOwner(scope, keyEntry, out owner))
        {
            baseValue = owner;
        }
        else
        {
            baseValue = ScriptValue2.Undefined;
        }
        // A name with no owner still yields a Reference, with an Undefined base, so creating it
        // does not fail here.
        Reference result = current.References.Create(baseValue, keyEntry.Reference, strict, null);
        return result;
    }

    public override ScriptValue2 Resolve(EvaluationContext2 context)
    {
        context.SetCurrentNode(Node);
        DataValueBase.KeyEntry binding = GetBinding();
        // A cached value skips the scope lookup entirely, so the frame is never consulted.
        if (binding.CachedValue != null)
        {
            return binding.CachedValue;
        }
        Context6 current;
        ScriptValue2 value;
        bool strict = ThreadScope.IsActive();
        current = context.Current;
        DataValueBase owner;
        if (BinderFactory.TryGetValue(current.GetFrame().Data, binding, strict, out owner, out value))
        {
            // The name was found but holds no value, which is raised as an error that includes the
            // key's name.
            if (value == null)
            {
                ThrowUnresolved(current);
            }
        }
        else
        {
            // The name was not found in scope, so the value is read through a reference with an
            // Undefined base, passing true to GetValue.
            Reference reference = current.References.Create(ScriptValue2.Undefined, binding.Reference, strict, null);
            value = current.GetValue(reference, true);
        }
        // Composite values have EnsureOwnedItems called on them before they are returned.
        CompositeBinding composite = value as CompositeBinding;
        if (composite != null)
        {
            composite.EnsureOwnedItems();
        }
        return value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void ThrowUnresolved(Context6 current)
        => ThrowHelper2.ThrowNodeError(current.GetCurrentNode(), string.Format(StringDecoder2.GetString(1579501094), keyEntry.Name.Value));
}
