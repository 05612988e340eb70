using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed class RegexScope : ObjectScope
{

    private string? flags;
    private CellValue? internalValue;
    private Regex matcher;
    private string name;
    private SymbolOwner owner;
    private bool isStatic;
    private bool isGlobal;
    private bool isDeclared;
    private bool isImmutable;
    private bool isMutable;
    private bool isSynthetic;
    private bool isUnique;
    private bool isVisible;

    /// <summary>
    /// Key of the hidden internal slot; lookups, definitions, entries and symbol lists route it to
    /// a separate field instead of the base storage.
    /// </summary>
    internal static readonly StringValue2 InternalKey = new StringValue2("__dranezo");

    public RegexScope(Context context)
        : base(context, ScopeKind.ChildName, SymbolCategory.Object)
    {
        SetName("MM/dd/yyyy");
    }

    internal Regex GetMatcher()
    {
        return matcher;
    }

    internal void SetMatcher(Regex value)
    {
        matcher = value;
    }

    internal string? GetName()
    {
        return name;
    }

    internal void SetName(string? value)
    {
        name = value;
    }

    internal string? GetFlags()
    {
        return flags;
    }

    /// <summary>
    /// Each recognized letter only ever sets its flag to true, so calling this again never clears
    /// earlier flags. Unknown letters are skipped without error, and duplicates are harmless. A
    /// null value throws when the length is read.
    /// </summary>
    internal void ParseFlags(string value)
    {
        flags = value;

        string fs = flags;

        for (int i = 0; i < fs.Length; i++)
        {
            switch (fs[i])
            {
                case 'd':
                    SetDeclared(true);
                    continue;

                case 'i':
                    SetImmutable(true);
                    continue;

                case 'm':
                    SetMutable(true);
                    continue;

                case 'g':
                    SetGlobal(true);
                    continue;

                case 's':
                    SetStatic(true);
                    continue;

                case 'y':
                    SetSynthetic(true);
                    continue;

                case 'u':
                    SetUnique(true);
                    continue;

                case 'v':
                    SetVisible(true);
                    continue;
            }
        }
    }

    internal SymbolOwner GetOwner()
    {
        return owner;
    }

    internal void SetOwner(SymbolOwner value)
    {
        owner = value;
    }

    internal bool IsStatic()
    {
        return isStatic;
    }

    private void SetStatic(bool value)
    {
        isStatic = value;
    }

    internal bool IsGlobal()
    {
        return isGlobal;
    }

    private void SetGlobal(bool value)
    {
        isGlobal = value;
    }

    internal bool IsDeclared()
    {
        return isDeclared;
    }

    private void SetDeclared(bool value)
    {
        isDeclared = value;
    }

    internal bool IsImmutable()
    {
        return isImmutable;
    }

    private void SetImmutable(bool value)
    {
        isImmutable = value;
    }

    internal bool IsMutable()
    {
        return isMutable;
    }

    private void SetMutable(bool value)
    {
        isMutable = value;
    }

    internal bool IsSynthetic()
    {
        return isSynthetic;
    }

    private void SetSynthetic(bool value)
    {
        isSynthetic = value;
    }

    internal bool IsUnique()
    {
        return isUnique;
    }

    private void SetUnique(bool value)
    {
        isUnique = value;
    }

    internal bool IsVisible()
    {
        return isVisible;
    }

    private void SetVisible(bool value)
    {
        isVisible = value;
    }

    internal bool IsResolved()
    {
        // True only for a top-level scope whose target is a bound ResolvedSymbol.
        ResolvedSymbol? symbol = GetTarget() as ResolvedSymbol;
        return GetParentScope() == null && symbol != null && symbol.IsBound();
    }

    public override CellValue Lookup(Value key)
    {
        // An unset internal slot reads as Undefined rather than falling through to the base
        // lookup.
        return InternalKey.Equals(key) ? (internalValue ?? CellValue.Undefined) : base.Lookup(key);
    }

    protected internal override void Define(Value key, CellValue value)
    {
        if (InternalKey.Equals(key))
        {
            internalValue = value;
        }
        else
        {
            base.Define(key, value);
        }
    }

    public override IEnumerable<KeyValuePair<Value, CellValue>> GetEntries()
    {
        // The internal slot, when set, is always listed before the ordinary entries.
        if (internalValue != null)
        {
            yield return new KeyValuePair<Value, CellValue>(InternalKey, internalValue);
        }

        foreach (KeyValuePair<Value, CellValue> entry in base.GetEntries())
        {
            yield return entry;
        }
    }

    /// <summary>
    /// The internal key is added whatever the filter is, as long as the slot is set.
    /// </summary>
    public override List<Value> GetSymbols(KeyFilter filter = KeyFilter.String | KeyFilter.Symbol)
    {
        List<Value> keys = new List<Value>();
        if (internalValue != null)
        {
            keys.Add(InternalKey);
        }

        keys.AddRange(base.GetSymbols(filter));
        return keys;
    }
}
