/// <summary>
/// Reads one record's fields from a token resolver in the order given by GetFieldTypes, collecting
/// floats and booleans into lists shared with subclasses. Subclasses supply the field layout and
/// CreateSegment, which is called only after every field has been read.
/// </summary>
internal abstract class RecordReaderBase2 {
    protected abstract PathSeg CreateSegment();
    protected abstract System.Collections.Generic.List<System.Type> GetFieldTypes();
    protected System.Collections.Generic.List<float> floatValues = new System.Collections.Generic.List<float>();
    protected System.Collections.Generic.List<bool> boolValues = new System.Collections.Generic.List<bool>();
    protected RecordReaderBase2() {
    }
    internal void ClearValues() {
        floatValues.Clear();
        boolValues.Clear();
    }
    /// <summary>
    /// Field types other than float and bool are stepped over without a check. On the first failed
    /// read it returns false and adds nothing to target, but values already read stay in the lists
    /// until ClearValues.
    /// </summary>
    internal virtual bool ReadRecord(NodeResolver resolver, wd target) {
        bool ok = true;
        foreach (System.Type fieldType in GetFieldTypes()) {
            resolver.MoveNext();
            if (fieldType == typeof(float)) {
                ok = ReadFloat(resolver);
            } else if (fieldType == typeof(bool)) {
                ok = ReadBool(resolver);
            }
            if (!ok) {
                return false;
            }
        }
        target.AddItem(CreateSegment());
        return true;
    }
    protected bool ReadBool(NodeResolver resolver) {
        // Kind 36 stores false and kind 37 stores true; any other kind stores nothing and fails
        // the read.
        int kind = resolver.Current().Version();
        if (kind == 36) {
            boolValues.Add(false);
            return true;
        }
        if (kind == 37) {
            boolValues.Add(true);
            return true;
        }
        return false;
    }
    protected bool ReadFloat(NodeResolver resolver) {
        IPropertyList token = resolver.Current();
        float value;
        // Kind 17 text is parsed as a float and kind 24 text as a long. A following kind-15 token
        // scales the value by ten to the power of its text after the first character, so 2.5
        // followed by an exponent part of 3 becomes 2500.
        switch (token.Version()) {
            case 17:
                value = float.Parse(token.Name(), Resources2.Culture);
                break;
            case 24:
                value = long.Parse(token.Name(), Resources2.Culture);
                break;
            default:
                return false;
        }
        if (resolver.MoveNext()) {
            token = resolver.Current();
            if (token.Version() == 15) {
                value *= (float)System.Math.Pow(10d, long.Parse(token.Name().Substring(1), Resources2.Culture));
            } else {
                resolver.Reset();
            }
        }
        floatValues.Add(value);
        return true;
    }
}
