/// <summary>
/// Script-visible option group element. Disabled tracks whether an attribute node exists, and Label
/// reads and writes a label attribute that defaults to an empty string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLOptGroupElement")]
[Scope(ElementKind.Public)]
internal sealed class OptGroupElement : DomElement {
    [Tag("disabled")]
    public bool Disabled {
        get {
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey042);
        }
        set {
            bool value2 = value;
            // The value is passed as a nullable bool to ApplyAttribute, which decides whether the
            // attribute is added or removed.
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey042, new System.Nullable<bool>(value2));
        }
    }
    [Tag("label")]
    public string Label {
        get {
            return GetAttribute(Config2.CatalogKeys.Label, string.Empty);
        }
        set {
            SetAttribute(Config2.CatalogKeys.Label, value);
        }
    }
}
