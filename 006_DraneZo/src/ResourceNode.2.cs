/*
 * Models a labelled resource with an owner, an optional description and an ordered list of typed
 * string fields, and writes itself to an ITextSink. Handle builds an attribute set from the label,
 * the owner's ddyt() result and the description when present, then calls WriteFormattedText. Next
 * it lets each field write itself in insertion order, and finally calls
 * __n4b2027d908426ebad112df78 with the same name value. TypedValue follows the same pattern for a
 * single field, with its type's full name and its value, and writes no children.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceNode : IHandler
{
    private string label;
    private OwnerRef owner;
    private string description;
    /// <summary>
    /// The list is created here and never replaced, so it is never null; duplicates are allowed and
    /// order of addition is kept.
    /// </summary>
    private List<ResourceNode.TypedValue> fields = new List<ResourceNode.TypedValue>();

    public ResourceNode(string label, OwnerRef owner)
    {
        this.label = label;
        this.owner = owner;
    }

    public void AddField(ResourceNode.TypedValue field)
    {
        fields.Add(field);
    }

    /// <summary>
    /// Wraps the type and value, appends them like the other overload and returns the new field to
    /// the caller.
    /// </summary>
    public ResourceNode.TypedValue AddField(Type type, string value)
    {
        ResourceNode.TypedValue field = new ResourceNode.TypedValue(type, value);
        AddField(field);
        return field;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetOwner(OwnerRef value)
    {
        owner = value;
    }

    public OwnerRef GetOwner()
    {
        return owner;
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers' changes show up in Handle's output.
    /// </summary>
    public List<ResourceNode.TypedValue> GetFields()
    {
        return fields;
    }

    public void SetDescription(string value)
    {
        description = value;
    }

    public string GetDescription()
    {
        return description;
    }

    public void Handle(ITextSink sink)
    {
        AttributeSet2 attributes = new AttributeSet2();
        attributes.dbbj(string.Empty, ResourceStrings.dsku(8938136), ResourceStrings.dsku(8938136), ResourceStrings.dsku(10063841), GetLabel());
        attributes.dbbj(string.Empty, ResourceStrings.dsku(8741216), ResourceStrings.dsku(8741216), ResourceStrings.dsku(10063841), GetOwner().ddyt());

        // A null description leaves the attribute out entirely, while an empty string is still
        // written.
        if (GetDescription() != null)
            attributes.dbbj(string.Empty, ResourceStrings.dsku(9363689), ResourceStrings.dsku(9363689), ResourceStrings.dsku(10063841), GetDescription());

        string value = ResourceStrings.dsku(9176966);
        sink.WriteFormattedText(string.Empty, value, value, attributes);

        // Fields are visited in the order they were added; each one writes itself to the same sink
        // before the final call.
        IIterator<ResourceNode.TypedValue> iterator = new ListIterator<ResourceNode.TypedValue>(fields);
        while (iterator.__n0c36abbb991254e2a28a3b60())
            ((IHandler)iterator.__n61331ca4e43b7e75a3bbba06()).Handle(sink);

        sink.__n4b2027d908426ebad112df78(string.Empty, value, value);
    }

    internal sealed class TypedValue : IHandler
    {
        private Type valueType;
        private string value;

        public TypedValue(Type valueType, string value)
        {
            this.valueType = valueType;
            this.value = value;
        }

        public Type GetValueType()
        {
            return valueType;
        }

        public string GetValue()
        {
            return value;
        }

        public void Handle(ITextSink sink)
        {
            AttributeSet2 attributes = new AttributeSet2();
            // A null valueType makes FullName throw a NullReferenceException here.
            attributes.dbbj(string.Empty, ResourceStrings.dsku(8940175), ResourceStrings.dsku(8940175), ResourceStrings.dsku(10063841), GetValueType().FullName);
            attributes.dbbj(string.Empty, ResourceStrings.dsku(8938136), ResourceStrings.dsku(8938136), ResourceStrings.dsku(10063841), GetValue());

            string value = ResourceStrings.dsku(10108935);
            sink.WriteFormattedText(string.Empty, value, value, attributes);
            // No content is written between the two sink calls, unlike the parent node, which
            // emits its fields there.
            sink.__n4b2027d908426ebad112df78(string.Empty, value, value);
        }
    }
}
