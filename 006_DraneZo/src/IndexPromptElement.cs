/// <summary>
/// Exposes the prompt attribute of an isindex element as a script-visible property, reading and
/// writing it through the element's attribute store.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ScriptableAttribute, TagAttribute("HTMLIsIndexElement"), ScopeAttribute(ElementKind.Html)]
internal sealed class IndexPromptElement : DomElement {
    [TagAttribute("prompt")]
    public string Prompt {
        get {
            {
                // Reads as empty when unset.
                string value = this.GetAttribute(global::Config2.CatalogKeys.Prompt, string.Empty);
                return value;
            }
        }
        set {
            {
                this.SetAttribute(global::Config2.CatalogKeys.Prompt, value);
            }
        }
    }
}
