/// <summary>
/// Index node record that, once the base identity is read, caches the index class and key
/// properties as strings. ApplyFilter passes a value to ApplyProperty only for one attribute name,
/// and skips two values, one of them the type name GetTypeName returns.
/// </summary>
internal sealed class IndexRecord : TreeNodeBase {
    private string indexClass;
    private string indexKey;
    public override void ReadIdentity(ParseContext a) {
        base.ReadIdentity(a);
        indexClass = a.GetProperty(PropertyId.PR_INDEX_CLASS).AsString();
        indexKey = a.GetProperty(PropertyId.PR_INDEX_KEY).AsString();
    }
    internal override void ApplyFilter(IViewportInfo a, string b, string c) {
        if (StringDecoder2.GetString(1580666737).Equals(b) && !c.Equals(StringDecoder2.GetString(1580716590)) && !c.Equals(StringDecoder2.GetString(1580656441))) {
            ApplyProperty(a, b, c);
        }
    }
    public string IndexClass() {
        return indexClass;
    }
    public string IndexKey() {
        return indexKey;
    }
    public override string GetTypeName() {
        return StringDecoder2.GetString(1580656441);
    }
    public override int GetKind() {
        return 55;
    }
}
