/// <summary>
/// Captures the attribute named AllObjectTypes during a visit, where a later match replaces an
/// earlier one. It writes that attribute through the emitter followed by 146, the number
/// GetElementName renders as hex. On apply, it converts the attribute's integer value to Reference
/// and passes it on through the context.
/// </summary>
internal sealed class ObjectTypeEntry : AttributeValue2
{
    private Attribute3 objectAttribute;

    public override void ApplyEntry(RenderContext2 context)
    {
        // The context must also implement IIndexedCollection, or this cast throws
        // InvalidCastException. Without a captured attribute, nothing is applied.
        var obj = (IIndexedCollection)(object)context;
        if (objectAttribute != null)
        {
            var num = AttributeValue2.GetIntValue(objectAttribute);
            var level = (Reference)num;
            obj.__nc6801e9380e9b8c4367ff749().__nf006de91ce64a7e7dea3b0a3(level);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetElementName()
    {
        return AttributeValue2.ToHexString(146);
    }

    public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
    {
        AttributeValue2.WriteAttribute(objectAttribute, emitter);
        emitter.godk(146);
    }

    protected internal override void VisitNode(Attribute3 attribute)
    {
        if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.AllObjectTypes)
        {
            objectAttribute = attribute;
        }
    }

    public Attribute3 GetObjectAttribute()
    {
        return this.objectAttribute;
    }

    public void SetObjectAttribute(Attribute3 value)
    {
        this.objectAttribute = value;
    }
}
