/*
 * A scalar expression that holds a string value and a style owner. Equality and hashing use only
 * the context and the value, so two references that differ only in owner compare equal. EmitBody
 * sends the host one FieldDescriptor3 built from the owner anchor, the context, the value, the
 * style and the context's null flag. The direct Visit(IVisitor6) route throws. The IEventBinder
 * route initialises with a fresh visitor and emits with a fresh item set.
 */
using System;
using System.Collections.Generic;

internal sealed partial class NamedReference3 : Expression3, IEventBinder
{
    private string value;

    private ScalarStyle owner;

    internal NamedReference3(IStyleSource source, IVisitor6 visitor)
    {
        Initialize(source, visitor);
    }

    public NamedReference3(string value)
    {
        SetValue(value);
    }

    internal string GetValue()
    {
        return value;
    }

    internal void SetValue(string newValue)
    {
        value = newValue;
    }

    internal ScalarStyle GetOwner3()
    {
        return owner;
    }

    internal void SetOwner(ScalarStyle newOwner)
    {
        owner = newOwner;
    }

    internal override void Visit(IVisitor6 visitor)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1579433108));
    }

    internal override void EmitBody(IVisitorHost host, ItemSetHolder items)
    {
        AnchorValue anchor = GetOwner();
        PathPattern context = GetContext();
        // A null value becomes empty text, so the descriptor never gets null text. GetText uses
        // the same rule.
        string text = GetValue() != null ? GetValue() : string.Empty;
        ScalarStyle style = GetOwner3();
        PathPattern pattern = GetContext();
        // The fifth argument says whether the context pattern is null. The last flag is always
        // false here.
        host.Host(new FieldDescriptor3(anchor, context, text, style, pattern.IsNull(), false));
    }

    public override void Accept(IVisitor7 visitor)
    {
        visitor.Visit(this);
    }

    public override bool Equals(object obj)
    {
        NamedReference3 other = obj as NamedReference3;
        if (other == null)
        {
            return false;
        }
        // The context is compared first; the value is compared only when the contexts are equal.
        // Two null values with equal contexts count as equal.
        if (object.Equals(GetContext(), other.GetContext()))
        {
            return object.Equals(GetValue(), other.GetValue());
        }
        return false;
    }

    public override int GetHashCode()
    {
        // Hashes the same two fields that Equals compares, so the owner has no effect on hashing.
        return HashCombiner.CombineHash(GetContext().GetHashCode(), GetValue());
    }

    public static explicit operator string(NamedReference3 reference)
    {
        // Unlike GetText, this returns the stored value as it is, including null.
        return reference.GetValue();
    }

    internal override string GetText(BoundedCounter counter)
    {
        if (GetValue() != null)
        {
            return GetValue();
        }
        return string.Empty;
    }

    internal override IEnumerable<Expression3> GetChildren(BoundedCounter counter)
    {
        // Yields only itself, so this expression acts as a leaf whose single child is the
        // expression.
        yield return this;
    }

    public override IResultType GetResultType()
    {
        return IResultType.Scalar;
    }

    void IEventBinder.Bind(IStyleSource source, Type type, TypeFactory factory)
    {
        // The type and factory arguments are ignored; only the source is used, with a new visitor.
        Initialize(source, new IVisitor6());
    }

    void IEventBinder.Traverse(IVisitorHost host, ValueTypeHandler handler)
    {
        EmitBody(host, new ItemSetHolder());
    }
}
