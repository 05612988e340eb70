/*
 * Binds a NumericField to script: four names are registered as read-write members, and
 * ResolveMember handles reads and writes by comparing the requested name with fixed strings.
 * Getters return the nullable decimal as a number or as invariant text, or one of the field's two
 * texts. Setters write those back, and any unmatched name throws an EvaluationException.
 */
using System;
using System.Globalization;

internal sealed partial class NumericMemberBinder : BaseObjectBinder
{
    static NumericMemberBinder() => BoundType = typeof(NumericField);

    public override void RegisterMembers()
    {
        this.Register(StringTable.Lookup(-1426150259), Arity.ReadWrite);
        this.Register(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        this.Register(StringTable.Lookup(-1427998415), Arity.ReadWrite);
        this.Register(StringTable.Lookup(-1427161195), Arity.ReadWrite);
    }

    public override Type TargetType() => BoundType;

    protected override Type GetParentBinderType() => RootObjectBinder.ObjectType;

    protected override CallResult ResolveMember(string name, CallResult target, CallResult[] arguments)
    {
        NumericField field = (NumericField)target.GetTarget();
        if (name == StringTable.Lookup(-1426150211))
        {
            // A null field, or one with no value, gives a null result only for the two value
            // getters; the text accessors and setters assume a field is present.
            if (field == null || !field.GetValue().HasValue)
                return this.NullResult();
            // The decimal is converted to double, so a value with more significant digits than a
            // double holds is rounded.
            return this.FromNumber((double)field.GetValue().Value);
        }
        if (name == StringTable.Lookup(-1426150203))
            return this.FromString(field.GetFirstText());
        if (name == StringTable.Lookup(-1426150151))
            return this.FromString(field.GetSecondText());
        if (name == StringTable.Lookup(-1427644914))
        {
            if (field == null || !field.GetValue().HasValue)
                return this.NullResult();
            // Invariant culture keeps the dot separator and adds no grouping, so 1234.5m becomes
            // "1234.5" whatever the current culture is.
            return this.FromString(field.GetValue().Value.ToString((IFormatProvider)CultureInfo.InvariantCulture));
        }
        // Setters read arguments[0] directly, so each needs at least one argument. The numeric
        // setter's cast from double to decimal throws for NaN, infinities and out-of-range values.
        // The text setter parses with NumberStyles.Any, so "(1,234.5)" becomes -1234.5.
        if (name == StringTable.Lookup(-1426150231))
            field.SetValue(new decimal?((decimal)arguments[0].ToNumber()));
        else if (name == StringTable.Lookup(-1426150197))
            field.SetFirstText(arguments[0].ToString());
        else if (name == StringTable.Lookup(-1426150165))
            field.SetSecondText(arguments[0].ToString());
        else if (name == StringTable.Lookup(-1427644866))
            field.SetValue(new decimal?(decimal.Parse(arguments[0].ToString(), NumberStyles.Any, (IFormatProvider)CultureInfo.InvariantCulture)));
        else
            throw new EvaluationException(StringTable.Lookup(-1426150139));
        // Only a setter that completed its write falls through to here, and its result comes from
        // the base binder.
        return base.ResolveMember(name, target, arguments);
    }
}
