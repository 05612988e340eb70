/// <summary>
/// Maps the members of a meta tag.
/// </summary>
internal sealed class MetaElementMapper : ElementBinding<MetaTag> {

    public MetaElementMapper(BindingContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.zlf(-880881248);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string NamespaceUri() {
        // This is the same namespace key as FormFieldMapper and SegmentInfoMapper.
        return StringTable.zlf(-880878109);
    }

    /// <summary>
    /// Registers four read-write string members. Every getter wraps the property with cxub, and
    /// every setter converts through Convert.ChangeType to string.
    /// </summary>
    protected override void DefineMembers(AttributeRegistry<MetaTag>.Builder builder) {
        builder.cxuh(StringTable.zlf(-881161825), MemberKind.ReadWrite, new System.Func<MetaTag, ScriptValue2>(GetContent), new System.Action<MetaTag, ScriptValue2>(SetContent));
        builder.cxuh(StringTable.zlf(-880881226), MemberKind.ReadWrite, new System.Func<MetaTag, ScriptValue2>(GetHttpEquiv), new System.Action<MetaTag, ScriptValue2>(SetHttpEquiv));
        builder.cxuh(StringTable.zlf(-881142247), MemberKind.ReadWrite, new System.Func<MetaTag, ScriptValue2>(GetName), new System.Action<MetaTag, ScriptValue2>(SetName));
        builder.cxuh(StringTable.zlf(-880881274), MemberKind.ReadWrite, new System.Func<MetaTag, ScriptValue2>(GetScheme), new System.Action<MetaTag, ScriptValue2>(SetScheme));
    }

    private ScriptValue2 GetContent(MetaTag tag) {
        return cxub(tag.Content);
    }

    private void SetContent(MetaTag tag, ScriptValue2 value) {
        // Converting a null value to string stores null instead of throwing. A non-string such as
        // the number 1.5 is formatted with the current culture, so a locale with a comma decimal
        // separator stores "1,5".
        tag.Content = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetHttpEquiv(MetaTag tag) {
        return cxub(tag.HttpEquiv);
    }

    private void SetHttpEquiv(MetaTag tag, ScriptValue2 value) {
        tag.HttpEquiv = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetName(MetaTag tag) {
        return cxub(tag.Name);
    }

    private void SetName(MetaTag tag, ScriptValue2 value) {
        // The Name key is the same one ColorProfileMapper registers for its Name member.
        tag.Name = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }

    private ScriptValue2 GetScheme(MetaTag tag) {
        return cxub(tag.Scheme);
    }

    private void SetScheme(MetaTag tag, ScriptValue2 value) {
        tag.Scheme = (string)System.Convert.ChangeType(value.apuz(), typeof(string));
    }
}
