/// <summary>
/// Wraps a PrivateIdentifierNode as a ScriptValue2 of kind PrivateName and copies the node's name
/// into cachedName at construction. Equality is by instance, while the hash code is the ordinal
/// hash of the node's name.
/// </summary>
internal sealed class PartKey : ScriptValue2, System.IEquatable<PartKey>
{
    private readonly PrivateIdentifierNode identifier;
    private string cachedName;

    public PartKey(PrivateIdentifierNode a) : base(ValueKind4.PrivateName)
    { 
      identifier = a;
      SetCachedName(a.GetIdentifierName());
    }

    internal string GetCachedName()
    {
      return cachedName;
    }

    private void SetCachedName(string aName)
    {
      cachedName = aName;
    }

    public override string ToString()
    {
      // The name is asked of the node on every call rather than taken from cachedName.
      return identifier.GetIdentifierName();
    }

    public override bool Equals(object other)
    {
        return Equals(other as PartKey);
    }

    public override bool Equals(ScriptValue2 other)
    {
        return Equals(other as PartKey);
    }
    
    public bool Equals(PartKey other)
    {
        if (other == null)
            return false;
        
        if (this == other)
            return true;
            
            // Two keys built from nodes with the same name are still unequal; only the same
            // instance matches.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
    {
        return System.StringComparer.Ordinal.GetHashCode(
          identifier.GetIdentifierName());
    }
}
