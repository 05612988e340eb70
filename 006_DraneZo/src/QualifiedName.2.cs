/// <summary>
/// Immutable name made of a prefix, a local name, a namespace URI and an attribute flag, compared
/// by value over all four. Clone copies the fields into a new instance. GetHashCode and Equals use
/// the same four fields, so equal names hash alike.
/// </summary>
internal sealed class QualifiedName : NameBase2 {
	private readonly string prefix;

    private readonly string localName;

    private readonly bool isAttribute;

	private readonly string namespaceUri;

    public QualifiedName(string prefix, string localName, string namespaceUri, bool isAttribute)
        : base(NameBase2.NameKind.Qualified)
    {
        this.namespaceUri = namespaceUri;
        this.isAttribute = isAttribute;
        this.prefix = prefix;
        this.localName = localName;
    }

	internal string GetNamespaceUri()
    {
        return namespaceUri;
    }

	internal bool IsAttribute()
    {
        return isAttribute;
    }

	internal string GetPrefix()
    {
        return prefix;
    }

	internal string GetLocalName()
    {
        return localName;
    }

    public override NameBase2 Clone()
    {
        return new QualifiedName(prefix, localName, namespaceUri, isAttribute);
    }

    public override int GetHashCode()
    {
        // Seeded with 391 and multiplied by 23 per field. A null local name or namespace adds 0,
        // but a null prefix makes this throw.
        int hash = (((391 + prefix.GetHashCode()) * 23 + ((localName != null) ? localName.GetHashCode() : 0)) * 23 + ((namespaceUri != null) ? namespaceUri.GetHashCode() : 0)) * 23;
        return hash + isAttribute.GetHashCode();
    }

    public override bool Equals(NameBase2 other)
    {
        if (other == null)
        {
            return false;
        }
        if ((object)this == (object)other)
        {
            return true;
        }
        if (GetKind() != other.GetKind())
        {
            return false;
        }
        // The cast assumes every NameBase2 of kind Qualified is a QualifiedName; any other type
        // with that kind would throw InvalidCastException here.
        QualifiedName obj = (QualifiedName)other;
        if (prefix == obj.prefix && string.Equals(localName, obj.localName) && string.Equals(namespaceUri, obj.namespaceUri))
        {
            return isAttribute == obj.isAttribute;
        }
        return false;
    }
}
