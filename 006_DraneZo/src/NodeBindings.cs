/// <summary>
/// Exposes the members of a BindingAdapter element to scripts under names looked up through
/// StringTable.xmn. Properties are registered through fazh with a ValueKind, a getter and, for
/// ReadWrite entries only, a setter; methods go through fazg with a handler that receives the raw
/// argument array. Plain results are wrapped with fazb. Object results are null-checked first and
/// only then passed through ValueConverter.cill with bybm() and cilj, so a missing object reaches
/// the script as null. Handlers index arguments by position, so too few arguments throws
/// IndexOutOfRangeException before the element is touched.
/// </summary>
internal sealed class NodeBindings : BindingBase<BindingAdapter> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ScriptName() {
        return StringTable.xmn(-74623466);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ScriptTypeName() {
        return StringTable.xmn(-74797221);
    }
    /// <summary>
    /// Every ReadOnly entry passes null as its setter, so only the entries marked ReadWrite can be
    /// assigned from a script.
    /// </summary>
    protected override void RegisterMembers(BindingContext<BindingAdapter>.PropertyBuilder builder) {
        builder.fazh(StringTable.xmn(-74623488), ValueKind.ReadOnly, GetAttributes, null);
        builder.fazh(StringTable.xmn(-74797388), ValueKind.ReadOnly, GetLocalName, null);
        builder.fazh(StringTable.xmn(-74797404), ValueKind.ReadOnly, GetNamespaceUri, null);
        builder.fazh(StringTable.xmn(-74797365), ValueKind.ReadOnly, GetPrefix, null);
        builder.fazh(StringTable.xmn(-74797419), ValueKind.ReadOnly, GetNodeName, null);
        builder.fazh(StringTable.xmn(-74797372), ValueKind.ReadOnly, GetNodeType, null);
        builder.fazh(StringTable.xmn(-74623439), ValueKind.ReadOnly, GetTagName, null);
        builder.fazh(StringTable.xmn(-74894929), ValueKind.ReadWrite, GetId, SetId);
        builder.fazh(StringTable.xmn(-74623453), ValueKind.ReadWrite, GetClassName, SetClassName);
        builder.fazh(StringTable.xmn(-74797195), ValueKind.ReadOnly, GetSchemaTypeInfo, null);
        // The getter is inline while assignment goes through SetInnerHtml; both act on the same
        // InnerHTML property.
        builder.fazh(StringTable.xmn(-74623405), ValueKind.ReadWrite, (BindingAdapter element) => fazb(element.InnerHTML), SetInnerHtml);
        builder.fazh(StringTable.xmn(-74623421), ValueKind.ReadWrite, GetOuterHtml, SetOuterHtml);
        builder.fazh(StringTable.xmn(-74623373), ValueKind.ReadOnly, GetShadowRoot, null);
        // The child collection is converted only when it exists; a null collection is returned as
        // null instead of an empty wrapper.
        builder.fazh(StringTable.xmn(-74623678), ValueKind.ReadOnly, (BindingAdapter element) => { var children = element.Children; return children == null ? null : ValueConverter.cill(children, bybm()).cilj(); }, null);
        builder.fazh(StringTable.xmn(-74623619), ValueKind.ReadOnly, GetFirstElementChild, null);
        builder.fazh(StringTable.xmn(-74623643), ValueKind.ReadOnly, GetLastElementChild, null);
        builder.fazh(StringTable.xmn(-74623860), ValueKind.ReadOnly, GetPreviousElementSibling, null);
        builder.fazh(StringTable.xmn(-74623831), ValueKind.ReadOnly, GetNextElementSibling, null);
        builder.fazh(StringTable.xmn(-74623786), ValueKind.ReadOnly, (BindingAdapter element) => fazb(element.ChildElementCount), null);
        // The name is cast straight from abcg() to string: null passes through as null, and any
        // non-string value throws InvalidCastException rather than being converted to text.
        builder.fazg(StringTable.xmn(-74623392), (BindingAdapter element, BindingValue[] args) => { var name = (string) args[0].abcg(); var result = element.aqhr(name); return fazb(result); });
        builder.fazg(StringTable.xmn(-74626665), GetAttributeNs);
        builder.fazg(StringTable.xmn(-74626632), SetAttribute);
        builder.fazg(StringTable.xmn(-74626641), SetAttributeNs);
        // This handler returns nothing; the element's aqhv call does the work and the script gets
        // no result.
        builder.fazg(StringTable.xmn(-74626608), (BindingAdapter element, BindingValue[] args) => { var name = (string) args[0].abcg(); element.aqhv(name); });
        builder.fazg(StringTable.xmn(-74626566), RemoveAttributeNs);
        builder.fazg(StringTable.xmn(-74626590), HasAttribute);
        builder.fazg(StringTable.xmn(-74626799), HasAttributeNs);
        builder.fazg(StringTable.xmn(-74626758), GetAttributeNode);
        builder.fazg(StringTable.xmn(-74626771), SetAttributeNode);
        builder.fazg(StringTable.xmn(-74626732), SetAttributeNodeNs);
        builder.fazg(StringTable.xmn(-74626702), GetAttributeNodeNs);
        // The argument must already hold an AttributeName, or the cast throws InvalidCastException
        // before aqid runs.
        builder.fazg(StringTable.xmn(-74626917), (BindingAdapter element, BindingValue[] args) => { var attribute = (AttributeName) args[0].abcg(); var result = element.aqid(attribute); return result == null ? null : ValueConverter.cill(result, bybm()).cilj(); });
        builder.fazg(StringTable.xmn(-74623037), (BindingAdapter element, BindingValue[] args) => { var name = (string) args[0].abcg(); var result = element.aqie(name); return result == null ? null : ValueConverter.cill(result, bybm()).cilj(); });
        builder.fazg(StringTable.xmn(-74622994), (BindingAdapter element, BindingValue[] args) => { var namespaceUri = (string) args[0].abcg(); var name = (string) args[1].abcg(); var result = element.aqif(namespaceUri, name); return result == null ? null : ValueConverter.cill(result, bybm()).cilj(); });
        // The flag goes through Convert.ChangeType rather than a direct cast, so a number or a
        // "true"/"false" string is accepted, for example 1 becomes true and 0 becomes false; a
        // null argument throws because bool cannot hold null.
        builder.fazg(StringTable.xmn(-74626944), (BindingAdapter element, BindingValue[] args) => { var name = (string) args[0].abcg(); var isId = (bool) System.Convert.ChangeType(args[1].abcg(), typeof(bool)); element.aqig(name, isId); });
        builder.fazg(StringTable.xmn(-74626891), SetIdAttributeNs);
        builder.fazg(StringTable.xmn(-74626852), SetIdAttributeNode);
        builder.fazg(StringTable.xmn(-74626875), AttachShadow);
        builder.fazg(StringTable.xmn(-74623221), Closest);
        builder.fazg(StringTable.xmn(-74623274), QuerySelector);
        builder.fazg(StringTable.xmn(-74623238), QuerySelectorAll);
        builder.fazg(StringTable.xmn(-74626840), Remove);
    }

    private BindingValue GetAttributes(BindingAdapter element) {
        var attributes = element.Attributes;
        return attributes == null ? null : ValueConverter.cill(attributes, bybm()).cilj();
    }
    private BindingValue GetLocalName(BindingAdapter element) {
        var node = element;
        return fazb(node.LocalName);
    }
    private BindingValue GetNamespaceUri(BindingAdapter element) {
        var node = element;
        return fazb(node.NamespaceURI);
    }
    private BindingValue GetPrefix(BindingAdapter element) {
        var node = element;
        return fazb(node.Prefix);
    }
    private BindingValue GetNodeName(BindingAdapter element) {
        var node = element;
        return fazb(node.NodeName);
    }
    private BindingValue GetNodeType(BindingAdapter element) {
        var node = element;
        return fazb(node.NodeType);
    }
    private BindingValue GetTagName(BindingAdapter element) {
        var node = element;
        return fazb(node.TagName);
    }
    private BindingValue GetId(BindingAdapter element) {
        var node = element;
        return fazb(node.Id);
    }
    /// <summary>
    /// The value from abdk() is converted to text with Convert.ChangeType, so a number 5 is stored
    /// as "5" and a null result is stored as null.
    /// </summary>
    private void SetId(BindingAdapter element, BindingValue value) {
        var node = element;
        var newValue = value;
        node.Id = (string) System.Convert.ChangeType(newValue.abdk(), typeof(string));
    }


    private BindingValue GetClassName(BindingAdapter element) {
        var node = element;
        return fazb(node.ClassName);
    }
    /// <summary>
    /// Same conversion as SetId: any IConvertible value becomes its string form before it is
    /// assigned to ClassName.
    /// </summary>
    private void SetClassName(BindingAdapter element, BindingValue value) {
        var node = element;
        var newValue = value;
        node.ClassName = (string) System.Convert.ChangeType(newValue.abdk(), typeof(string));
    }

    /// <summary>
    /// Schema type info is converted as an object, not wrapped with fazb, and a missing one is
    /// returned as null.
    /// </summary>
    private BindingValue GetSchemaTypeInfo(BindingAdapter element) {
        var typeInfo = element.SchemaTypeInfo;
        return typeInfo == null ? null : ValueConverter.cill(typeInfo, bybm()).cilj();
    }

    private void SetInnerHtml(BindingAdapter element, BindingValue value) {
        var node = element;
        var newValue = value;
        node.InnerHTML = (string) System.Convert.ChangeType(newValue.abdk(), typeof(string));
    }

    private BindingValue GetOuterHtml(BindingAdapter element) {
        var node = element;
        return fazb(node.OuterHTML);
    }
    /// <summary>
    /// The new markup is converted to string the same way as the other setters before OuterHTML is
    /// assigned.
    /// </summary>
    private void SetOuterHtml(BindingAdapter element, BindingValue value) {
        var node = element;
        var newValue = value;
        node.OuterHTML = (string) System.Convert.ChangeType(newValue.abdk(), typeof(string));
    }
    /// <summary>
    /// Returns null when the element has no shadow root; a root created through AttachShadow can be
    /// read back here.
    /// </summary>
    private BindingValue GetShadowRoot(BindingAdapter element) {
        var shadowRoot = element.ShadowRoot;
        return shadowRoot == null ? null : ValueConverter.cill(shadowRoot, bybm()).cilj();
    }
    private BindingValue GetFirstElementChild(BindingAdapter element) {
        var child = element.FirstElementChild;
        return child == null ? null : ValueConverter.cill(child, bybm()).cilj();
    }
    private BindingValue GetLastElementChild(BindingAdapter element) {
        var child = element.LastElementChild;
        return child == null ? null : ValueConverter.cill(child, bybm()).cilj();
    }
    private BindingValue GetPreviousElementSibling(BindingAdapter element) {
        var sibling = element.PreviousElementSibling;
        return sibling == null ? null : ValueConverter.cill(sibling, bybm()).cilj();
    }
    private BindingValue GetNextElementSibling(BindingAdapter element) {
        var sibling = element.NextElementSibling;
        return sibling == null ? null : ValueConverter.cill(sibling, bybm()).cilj();
    }
    /// <summary>
    /// Arguments are namespace URI first and name second, the same order used by every namespaced
    /// handler below.
    /// </summary>
    private BindingValue GetAttributeNs(BindingAdapter element, BindingValue[] args) {
        var namespaceUri = (string) args[0].abcg();
        var name = (string) args[1].abcg();
        var result = element.aqhs(namespaceUri, name);
        return fazb(result);
    }
    /// <summary>
    /// Unlike the property setters, the value is cast directly rather than converted, so passing a
    /// number instead of a string throws InvalidCastException.
    /// </summary>
    private void SetAttribute(BindingAdapter element, BindingValue[] args) {
        var name = (string) args[0].abcg();
        var value = (string) args[1].abcg();
        element.aqht(name, value);
    }
    /// <summary>
    /// Takes three positional arguments, namespace URI, name and value, and all three must already
    /// be strings.
    /// </summary>
    private void SetAttributeNs(BindingAdapter element, BindingValue[] args) {
        var namespaceUri = (string) args[0].abcg();
        var name = (string) args[1].abcg();
        var value = (string) args[2].abcg();
        element.aqhu(namespaceUri, name, value);
    }
    private void RemoveAttributeNs(BindingAdapter element, BindingValue[] args) {
        var namespaceUri = (string) args[0].abcg();
        var name = (string) args[1].abcg();
        element.aqhw(namespaceUri, name);
    }
    /// <summary>
    /// The result from aqhx is wrapped with fazb directly, with no null check, unlike the
    /// object-returning handlers.
    /// </summary>
    private BindingValue HasAttribute(BindingAdapter element, BindingValue[] args) {
        var name = (string) args[0].abcg();
        var result = element.aqhx(name);
        return fazb(result);
    }
    private BindingValue HasAttributeNs(BindingAdapter element, BindingValue[] args) {
        var namespaceUri = (string) args[0].abcg();
        var name = (string) args[1].abcg();
        var result = element.aqhy(namespaceUri, name);
        return fazb(result);
    }
    private BindingValue GetAttributeNode(BindingAdapter element, BindingValue[] args) {
        var name = (string) args[0].abcg();
        var result = element.aqhz(name);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    /// <summary>
    /// Whatever aqia returns is handed back to the script, converted if present and null otherwise.
    /// </summary>
    private BindingValue SetAttributeNode(BindingAdapter element, BindingValue[] args) {
        var attribute = (AttributeName) args[0].abcg();
        var result = element.aqia(attribute);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    private BindingValue SetAttributeNodeNs(BindingAdapter element, BindingValue[] args) {
        var attribute = (AttributeName) args[0].abcg();
        var result = element.aqib(attribute);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    private BindingValue GetAttributeNodeNs(BindingAdapter element, BindingValue[] args) {
        var namespaceUri = (string) args[0].abcg();
        var name = (string) args[1].abcg();
        var result = element.aqic(namespaceUri, name);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    /// <summary>
    /// The third argument gets the same ChangeType conversion to bool as the flag in the
    /// two-argument form, so 0 means false.
    /// </summary>
    private void SetIdAttributeNs(BindingAdapter element, BindingValue[] args) {
        var namespaceUri = (string) args[0].abcg();
        var name = (string) args[1].abcg();
        var isId = (bool) System.Convert.ChangeType(args[2].abcg(), typeof(bool));
        element.aqih(namespaceUri, name, isId);
    }
    private void SetIdAttributeNode(BindingAdapter element, BindingValue[] args) {
        var attribute = (AttributeName) args[0].abcg();
        var isId = (bool) System.Convert.ChangeType(args[1].abcg(), typeof(bool));
        element.aqii(attribute, isId);
    }
    private BindingValue AttachShadow(BindingAdapter element, BindingValue[] args) {
        // The mode is first converted to int and then cast to ShadowRootMode, so a script number
        // 1.0 selects the enum member with value 1; Convert rounds fractions to the nearest even
        // integer, and the cast itself does not reject values outside the enum's range.
        var mode = (Aspose.Html.Dom.ShadowRootMode) (int) System.Convert.ChangeType(args[0].abcg(), typeof(int));
        var result = element.aqij(mode);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    /// <summary>
    /// The selector string is handed to aqik as is, and the result is converted only when one is
    /// found.
    /// </summary>
    private BindingValue Closest(BindingAdapter element, BindingValue[] args) {
        var selector = (string) args[0].abcg();
        var result = element.aqik(selector);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    private BindingValue QuerySelector(BindingAdapter element, BindingValue[] args) {
        var selector = (string) args[0].abcg();
        // QuerySelector calls apvp and QuerySelectorAll calls apvo; both null-check their result
        // the same way before converting it.
        var result = element.apvp(selector);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    private BindingValue QuerySelectorAll(BindingAdapter element, BindingValue[] args) {
        var selector = (string) args[0].abcg();
        var result = element.apvo(selector);
        return result == null ? null : ValueConverter.cill(result, bybm()).cilj();
    }
    /// <summary>
    /// The argument array is ignored, so any extra arguments a script passes have no effect.
    /// </summary>
    private void Remove(BindingAdapter element, BindingValue[] args) {
        var node = element;
        node.ajdw();
    }
}
