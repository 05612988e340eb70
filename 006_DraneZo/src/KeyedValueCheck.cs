/// <summary>
/// Template condition that tests whether a named value is present and non-null; the nested factory
/// builds it under its helper name.
/// </summary>
internal sealed class KeyedValueCheck : TemplateEngine.INode {
    private string key;
    public KeyedValueCheck(string key, string argument) {
        this.key = key;
    }
    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException when the key is absent, so a missing key
    /// fails with an exception instead of returning false.
    /// </summary>
    public bool Applies(System.Collections.Generic.Dictionary<string, object> values) {
        return values[key] != null;
    }
    public override string ToString() {
        return StringDecoder2.GetString(1580711842) + key + StringDecoder2.GetString(1579537130);
    }
    internal sealed class KeyedValueCheckFactory : TemplateEngine.IHelperFactory {
        public TemplateEngine.INode Create(string key, string argument) {
            return new KeyedValueCheck(key, argument);
        }
        public string Name() {
            return StringDecoder2.GetString(1580920362);
        }
    }
}
