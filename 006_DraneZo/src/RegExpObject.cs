/*
 * Holds the state of a script regular-expression object: a name, a flag string, a compiled .NET
 * Regex and a last-index value, with each flag letter mapped onto its own boolean. SetFlags only
 * ever turns booleans on, so flags from an earlier call stay set. The lastIndex property lives in
 * a dedicated descriptor field instead of the base property store. The get, set and enumeration
 * overrides intercept that one key and pass every other key on to ArrayObject. When the descriptor
 * exists, enumeration lists lastIndex before the base properties.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed class RegExpObject : ArrayObject {
    private string flags;
    /// <summary>
    /// Descriptor for the lastIndex key. It is null until SetOwnProperty stores one; until then
    /// lookups fall back to ValueDescriptor.Default and enumeration omits the key.
    /// </summary>
    private ValueDescriptor lastIndexDescriptor;
    private Regex compiledRegex;
    private string name;
    private SearchPattern lastIndex;
    private bool dotAll;
    private bool global;
    private bool hasIndices;
    private bool ignoreCase;
    private bool multiline;
    private bool sticky;
    private bool unicode;
    private bool unicodeSets;
    public RegExpObject(Context6 context)
        : base(context, ScriptValueType.RegExp, ValueKind4.Object) {
        // Only the name is set here; flags, compiled regex and last index stay unset until callers
        // assign them.
        SetName(StringDecoder2.GetString(1579491016));
    }

    /// <summary>
    /// Shared key that the property overrides below compare incoming keys against.
    /// </summary>
    internal static readonly InternedText LastIndexKey = new InternedText(StringDecoder2.GetString(1580838723));
    internal Regex GetCompiledRegex() {
        return compiledRegex;
    }

    internal void SetCompiledRegex(Regex value) {
        compiledRegex = value;
    }

    internal string GetName() {
        return name;
    }

    internal void SetName(string value) {
        name = value;
    }

    internal string GetFlags() {
        return flags;
    }

    /// <summary>
    /// Each recognized letter sets its boolean to true, and other letters are ignored. Nothing is
    /// reset, so calling with "gi" and then "m" leaves global, ignoreCase and multiline all true
    /// while GetFlags returns "m".
    /// </summary>
    internal void SetFlags(string value) {
        flags = value;
        string text = flags;
        for (int num = 0; num < text.Length; num++) {
            switch (text[num]) {
                case 'd':
                    SetHasIndices(value: true);
                    break;
                case 'i':
                    SetIgnoreCase(value: true);
                    break;
                case 'm':
                    SetMultiline(value: true);
                    break;
                case 'g':
                    SetGlobal(value: true);
                    break;
                case 's':
                    SetDotAll(value: true);
                    break;
                case 'y':
                    SetSticky(value: true);
                    break;
                case 'u':
                    SetUnicode(value: true);
                    break;
                case 'v':
                    SetUnicodeSets(value: true);
                    break;
            }
        }
    }

    internal SearchPattern GetLastIndex() {
        return lastIndex;
    }

    internal void SetLastIndex(SearchPattern value) {
        lastIndex = value;
    }

    internal bool GetDotAll() {
        return dotAll;
    }

    private void SetDotAll(bool value) {
        dotAll = value;
    }

    internal bool GetGlobal() {
        return global;
    }

    private void SetGlobal(bool value) {
        global = value;
    }

    internal bool GetHasIndices() {
        return hasIndices;
    }

    private void SetHasIndices(bool value) {
        hasIndices = value;
    }

    internal bool GetIgnoreCase() {
        return ignoreCase;
    }

    private void SetIgnoreCase(bool value) {
        ignoreCase = value;
    }

    internal bool GetMultiline() {
        return multiline;
    }

    private void SetMultiline(bool value) {
        multiline = value;
    }

    internal bool GetSticky() {
        return sticky;
    }

    private void SetSticky(bool value) {
        sticky = value;
    }

    internal bool GetUnicode() {
        return unicode;
    }

    private void SetUnicode(bool value) {
        unicode = value;
    }

    internal bool GetUnicodeSets() {
        return unicodeSets;
    }

    private void SetUnicodeSets(bool value) {
        unicodeSets = value;
    }

    /// <summary>
    /// True only when the internal value is a FunctionEvaluator2 and the object has no parent
    /// object; the answer then comes from that evaluator's result.
    /// </summary>
    internal bool HasOwnFlag()
    {
        FunctionEvaluator2 obj = GetInternalValue() as FunctionEvaluator2;
        if (obj == null || GetParentObject() != null) {
            return false;
        }
        return obj.GetResult();
    }

    public override ValueDescriptor GetOwnProperty(ScriptValue2 key)
    {
        // Only the lastIndex key is answered from the local field; a missing descriptor yields the
        // default without consulting the base store.
        if (((ScriptValue2)LastIndexKey).Equals(key)) {
            return lastIndexDescriptor ?? ValueDescriptor.Default;
        }

        return base.GetOwnProperty(key);
    }

    protected internal override void SetOwnProperty(ScriptValue2 a, ValueDescriptor b)
    {
        // This override never forwards the lastIndex key to the base store, so that key is held
        // only in the field.
        if (((ScriptValue2)LastIndexKey).Equals(a)) {
            lastIndexDescriptor = b;
        } else {
            base.SetOwnProperty(a, b);
        }
    }

    public override IEnumerable<KeyValuePair<ScriptValue2, ValueDescriptor>> GetOwnProperties()
    {
        // lastIndex comes first, and only once a descriptor has been stored.
        if (lastIndexDescriptor != null) {
            yield return new KeyValuePair<ScriptValue2, ValueDescriptor>((ScriptValue2)LastIndexKey, lastIndexDescriptor);
        }
        foreach (KeyValuePair<ScriptValue2, ValueDescriptor> item in base.GetOwnProperties()) {
            yield return item;
        }
    }

    public override List<ScriptValue2> GetOwnPropertyKeys(JsValueType a = JsValueType.String | JsValueType.Symbol)
    {
        List<ScriptValue2> list = new List<ScriptValue2>();
        if (lastIndexDescriptor != null) {
            // Added regardless of the type filter a, which only narrows the keys returned by the
            // base class.
            list.Add((ScriptValue2)LastIndexKey);
        }
        list.AddRange(base.GetOwnPropertyKeys(a));
        return list;
    }
}
