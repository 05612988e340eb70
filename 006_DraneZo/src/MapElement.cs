/// <summary>
/// Exposes a map element to script: each read of areas builds a new filtered collection over this
/// node, and name reads and writes the name attribute, returning empty when it is absent.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[TagAttribute("HTMLMapElement")]
[ScopeAttribute(ElementKind.Node)]
internal sealed class MapElement : DomElement
{
    [TagAttribute("areas")]
    public HtmlCollection Areas => new ItemList10(this, NodeMatchFilter.Create(Config2.ActionKeys.ActionKey079, (Node4)this));

    [TagAttribute("name")]
    public string Name
    {
        get => GetAttribute(Config2.CatalogKeys.Name, string.Empty);
        set => SetAttribute(Config2.CatalogKeys.Name, value);
    }
}
