/*
 * Publishes three read-only properties of a date record to the binding layer, each reading one
 * DomNode field (In1, Dx or Dy). Each property wraps its node through NodeFactory with the current
 * binding context, and a missing node yields null. The first two use named getter methods, while
 * the third does the same work in an inline lambda.
 */
using System;

internal sealed class IntegerDatesBinding : BindingBase<DateRecord>
{
    public IntegerDatesBinding(BindingContext b) : base(b) { }

    #region Properties implementation
    public override string DisplayName { get { return StringTable.GetString(1666239500); } }

    public override string Category { get { return StringTable.GetString(1666240604); } }

    protected override void Register(BindingRegistry<DateRecord>.Registrar i)
    {
        i.AddProperty(StringTable.GetString(1666239113), ValueKind.ReadOnly, new Func<DateRecord, ResultValue>(GetIn1), (Action<DateRecord, ResultValue>)null);
        i.AddProperty(StringTable.GetString(1666240017), ValueKind.ReadOnly, new Func<DateRecord, ResultValue>(GetDx), (Action<DateRecord, ResultValue>)null);
        // No setter delegate is passed for any of the three properties, matching
        // ValueKind.ReadOnly.
        i.AddProperty(StringTable.GetString(1666240024), ValueKind.ReadOnly, new Func<DateRecord, ResultValue>(record =>
        {
            DomNode node = record.Dy;
            if (node == null)
            {
                return null;
            }
            return NodeFactory.Create(node, GetContext()).ToResult();
        }), (Action<DateRecord, ResultValue>)null);
    }

    private ResultValue GetIn1(DateRecord record)
    {
        DomNode node = record.In1;
        if (node == null)
        {
            return null;
        }
        // GetContext is called on every read, so the wrapper gets whatever context is current when
        // the property is read, not the one from construction.
        return NodeFactory.Create(node, GetContext()).ToResult();
    }

    private ResultValue GetDx(DateRecord record)
    {
        DomNode node = record.Dx;
        if (node == null)
        {
            return null;
        }
        return NodeFactory.Create(node, GetContext()).ToResult();
    }
    #endregion
}
