/*
 * Property definition node holding a property type, a read-only flag and an attribute list, all
 * set only in the constructor. WithTypes returns the same instance when nothing changed, and
 * otherwise builds a new one through Recreate.
 */
using System.Runtime.CompilerServices;

internal sealed class PropertyEntry : ContextualHandler
{
    private readonly ReadOnlyArray<DecoratorNode> attributes;
    private ListBackedPropertyHost propertyType;
    private bool isReadOnly;

    public PropertyEntry(ListBackedPropertyHost owner, bool isLoaded, ListBackedPropertyHost propertyType, bool isReadOnly, ReadOnlyArray<DecoratorNode> attributes)
        : base(NodeKind5.PropertyDefinition, MemberKind.Property, owner, isLoaded)
    {
        SetPropertyType(propertyType);
        SetIsReadOnly(isReadOnly);
        this.attributes = attributes;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetPropertyType()
    {
        return propertyType;
    }

    private void SetPropertyType(ListBackedPropertyHost value)
    {
        propertyType = value;
    }

    /// <summary>
    /// The handler is the stored property type itself, so no new object is created.
    /// </summary>
    protected override ListBackedPropertyHost CreateHandler()
    {
        return GetPropertyType();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool GetIsReadOnly()
    {
        return isReadOnly;
    }

    private void SetIsReadOnly(bool value)
    {
        isReadOnly = value;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ReadOnlyArray<DecoratorNode> GetAttributes()
    {
        return attributes;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private PropertyEntry Recreate(ReadOnlyArray<DecoratorNode> newAttributes, ListBackedPropertyHost owner, ListBackedPropertyHost newPropertyType)
    {
        // Carries over IsLoaded and the read-only flag, so only the attributes, owner and type can
        // differ.
        return new PropertyEntry(owner, IsLoaded(), newPropertyType, GetIsReadOnly(), newAttributes);
    }

    internal override ElementBase Bind(ref ExpressionContext.NodeEnumerator enumerator)
    {
        // Children are handed to the enumerator in this order: the attribute list, the value from
        // GetStream, then the property type.
        return enumerator.NextListOptionalLast<DecoratorNode>(GetAttributes(), GetStream(), GetPropertyType());
    }

    protected internal override object Accept(NodeVisitor visitor)
    {
        // Dispatches to VisitAnnotation for this node.
        return visitor.VisitAnnotation(this);
    }

    public PropertyEntry WithTypes(ReadOnlyArray<DecoratorNode> newAttributes, ListBackedPropertyHost owner, ListBackedPropertyHost newPropertyType)
    {
        // Attributes are compared with SameItems, while owner and type are compared by reference,
        // so an equal but distinct type object still produces a new entry.
        if (newAttributes.SameItems(GetAttributes())
            && ReferenceEquals(owner, GetStream())
            && ReferenceEquals(newPropertyType, GetPropertyType()))
        {
            return this;
        }
        return Recreate(newAttributes, owner, newPropertyType);
    }
}
