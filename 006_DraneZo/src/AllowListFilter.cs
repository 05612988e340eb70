/*
 * Exposes only a fixed set of names from a wrapped adapter as a read-only scope. Each lookup first
 * asks BigIntegerHelper.gmnp whether the scope belongs to the base class, and if so delegates to
 * it. Otherwise the name from NameFormatter2.fnla is checked against the allow set. Names outside
 * the set come back empty, denied or as Value2.dhbw. Names inside it are resolved through the
 * adapter. The scope has no base scope, is never open and accepts no assignments.
 */
using System;
using System.Collections.Generic;

internal sealed class AllowListFilter : ArgumentNode
{
    private readonly IWrappedAdapter adapter;
    private readonly HashSet<string> allowedNames;

    public AllowListFilter(ExecutionContext script, IWrappedAdapter document, List<string> names)
        : base(script)
    {
        adapter = document;
        // Ordinal comparison makes membership case-sensitive, and duplicate input names collapse
        // to one entry.
        allowedNames =
            new HashSet<string>(names, StringComparer.Ordinal);
    }

    protected override void InitializeDefaults()
    {
        var options = new MappingTable(1);
        // Registers a single preset entry whose three flags are all false.
        options[EntryRegistry.PresetEntry12] = new FlaggedValue((Value2) StringTable5.Lookup(-843790528), (bool?) false, (bool?) false, (bool?) false);
        bocj(options);
    }

    protected internal override ArgumentNode GetBaseScope()
    {
        return null;
    }

    internal override bool Matches(Value2 scope)
    {
        return MatchesScope(scope);
    }

    private bool MatchesScope(Value2 scope)
    {
        ArgumentNode s = GetBaseScope();
        // GetBaseScope returns null here, so the comparison is always made against Value2.dhbx.
        return Value2.dhcm(scope, s ?? Value2.dhbx);
    }

    internal override bool IsOpen()
    {
        return false;
    }

    public override bool ShouldIncludeAll()
    {
        return true;
    }

    public override FlaggedValue GetSettings(Value2 scope)
    {
        if (BigIntegerHelper.gmnp(scope))
            return base.GetSettings(scope);

        string fieldName = NameFormatter2.fnla(scope);

        // Rejected names return the shared FlaggedValue.Empty instance, which IsValidSetting
        // detects by reference identity.
        if (!allowedNames.Contains(fieldName))
        {
            return FlaggedValue.Empty;
        }

        // Allowed names get a descriptor valued by dhcj(scope), with the first two flags true and
        // the third false.
        return new FlaggedValue(dhcj(scope), (bool?) true, (bool?) true, (bool?) false);
    }

    public override bool IsValidSetting(Value2 scope, FlaggedValue props)
    {
        if (BigIntegerHelper.gmnp(scope))
            return base.IsValidSetting(scope, props);

        // A proposed setting is rejected if the name is not allowed, if it sets the tertiary flag,
        // if it clears a primary or secondary flag it carries, or if HasAnyValue is true.
        // Otherwise it is accepted only when it resolves to no value or to one equal to the
        // descriptor's value.
        FlaggedValue definition = GetSettings(scope);
        if (ReferenceEquals(definition, FlaggedValue.Empty))
            return false;

        if (props.GetTertiaryFlag())
            return false;

        if (props.HasPrimaryFlags() && !props.GetPrimaryFlag())
            return false;

        if (props.HasAnyValue())
            return false;

        if (props.HasSecondaryFlags() && !props.GetSecondaryFlag())
            return false;

        return props.ResolveValue() == null ||
               Value2.dhcm(props.ResolveValue(), definition.ResolveValue());
    }

    public override bool IsAllowlisted(Value2 scope)
    {
        if (BigIntegerHelper.gmnp(scope))
            return base.IsAllowlisted(scope);

        string fieldName = NameFormatter2.fnla(scope);

        return allowedNames.Contains(fieldName);
    }

    public override Value2 ResolveValue(Value2 scope, Value2 scriptName)
    {
        if (BigIntegerHelper.gmnp(scope))
            return base.ResolveValue(scope, scriptName);

        string fieldName = NameFormatter2.fnla(scope);

        if (!allowedNames.Contains(fieldName))
        {
            return Value2.dhbw;
        }

        // When the match's crrq equals the looked-up marker string, the owner's value comes from
        // fsbi. Otherwise the value is read as a binding named by crrq on the owner's fsbf form.
        lck match = adapter.__n014ec92fda6da4e5349d2a2f(fieldName, null);

        IWrappedAdapter owner = match.crro();
        if (String.Equals(match.crrq(), StringTable5.Lookup(-843790509), StringComparison.Ordinal))
        {
            return IWrappedAdapter.fsbi(owner);
        }

        afj form = owner.fsbf;
        // A null form is reported through Diagnostics2.dxfz before the binding read.
        if ((Value2) form == (Value2) null)
            Diagnostics2.dxfz(bobv.alej(),
                StringTable5.Lookup(-843790495));
        return form.GetBindingValue((AttributeName2) match.crrq(), true);
    }

    public override bool IsAssignable(Value2 syntax, Value2 scope, Value2 args)
    {
        return false;
    }

    public override bool IsDenied(Value2 scope)
    {
        if (BigIntegerHelper.gmnp(scope))
            return base.IsDenied(scope);

        string fieldName = NameFormatter2.fnla(scope);
        return (!allowedNames.Contains(fieldName));
    }

    public override List<Value2> GetSortedKeys(JsValueKind filter = JsValueKind.String | JsValueKind.Symbol)
    {
        List<Value2> ret = new List<Value2>();
        // Allowed names are listed only when the filter includes String. They come sorted with the
        // cil.cim.avcu comparer and are followed by the base class's keys.
        if ((filter & JsValueKind.String) != 0)
        {
            // Presetting capacity to the set size avoids regrowth while adding the names.
            ret.Capacity = allowedNames.Count;
            foreach (string val in allowedNames)
                ret.Add((Value2) val);
            ret.Sort(cil.cim.avcu);
        }

        ret.AddRange(base.GetSortedKeys(filter));
        return ret;
    }
}
