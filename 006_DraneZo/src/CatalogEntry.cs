/// <summary>
/// A configuration node whose text content becomes its display name in ReadXml, before the base
/// class processes the rest of the node. It also holds an enabled flag and a dictionary of
/// TextHolder values keyed by string, which only their setters assign. GetTypeName reports the
/// fixed type name.
/// </summary>
internal sealed class CatalogEntry : ConfigNode
{
    private string displayName;
    private bool isEnabled;
    private System.Collections.Generic.Dictionary<string, TextHolder> items;

    public string GetDisplayName() {
        return this.displayName;
    }

    public override object Clone() {
        // The copy comes from base.Clone; the display name is then set on it explicitly from this
        // instance.
        CatalogEntry clone = (CatalogEntry) base.Clone();
        string name = this.GetDisplayName();
        clone.displayName = name;
        return clone;
    }

    internal override void ReadXml(XmlContext context, System.Xml.XmlNode node) {
        this.displayName = context.GetText(node);
        base.ReadXml(context, node);
    }

    internal override ConfigNode ParentNode() {
        return new CatalogEntry();
    }

    internal static string GetStaticTypeName() {
        return "refId";
    }

    public System.Collections.Generic.Dictionary<string, TextHolder> GetItems3() {
        return this.items;
    }

    public void SetItems(System.Collections.Generic.Dictionary<string, TextHolder> value) {
        this.items = value;
    }

    public bool GetIsEnabled() {
        return this.isEnabled;
    }

    public void SetIsEnabled(bool value) {
        this.isEnabled = value;
    }

    internal override string GetTypeName() {
        return CatalogEntry.GetStaticTypeName();
    }
}
