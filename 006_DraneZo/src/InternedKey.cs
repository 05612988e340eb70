internal sealed class InternedKey : Value2
{
    private static PermissionGate interner = new PermissionGate();
    private int id;
    private string value;

    private InternedKey(int id, string value)
    {
        this.id = id;
        this.value = value;
    }

    /// <summary>
    /// Every instance goes through the shared interner, so callers receive whatever instance Filter
    /// returns for an equal id and value.
    /// </summary>
    public static InternedKey Create(int id, string value) => (InternedKey)InternedKey.interner.Filter((object)new InternedKey(id, value));

    public override int GetId() => this.id;

    public override object GetValue() => (object)this.value;

    public override bool Equals(object obj)
    {
        InternedKey key = obj as InternedKey;
        // Two keys are equal when both their id and their value match, which is consistent with
        // GetHashCode below.
        return key != null && this.id == key.id && EqualityHelper.ObjectsEqual((object)this.value, (object)key.value);
    }

    /// <summary>
    /// A null value throws here, so keys must be created with a non-null value.
    /// </summary>
    public override int GetHashCode() => this.id + this.value.GetHashCode();

    internal class KeyResolver : ResolverNode
    {
        internal override Value2 __n70f245c9ee0ead4012dabf35(string text) => base.__n70f245c9ee0ead4012dabf35(text);

        public override Value2 ApplyResult(Value2 value, ParseContext context, TreeNodeBase node)
        {
            // Values that are already InternedKey instances pass through unchanged, and all other
            // values go to the base resolver.
            return value is InternedKey ? value : base.ApplyResult(value, context, node);
        }

        public override object Clone() => this.MemberwiseClone();
    }
}
