using System.Runtime.InteropServices;

/// <summary>
/// Represents HTML &lt;datalist&gt; element.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLDataListElement")]
[Scope(ElementKind.Window)]
internal sealed class HtmlDataListElement : DomElement
{
    private readonly ItemList10 options;

    /// <summary>
    /// Initializes a new instance of the <see cref="HtmlDataListElement"/> class.
    /// </summary>
    /// <param name="name">The qualified name of the element.</param>
    /// <param name="document">The owner document.</param>
    internal HtmlDataListElement(QualifiedName name, DomDocument document) : base(name, document)
    {
        // The collection is live and filtered by the matcher key, scoped to the owner document.
        NodeMatchFilter elementCollection = NodeMatchFilter.Create(Config2.ActionKeys.ActionKey097, (Node4)document);
        options = new ItemList10(this, elementCollection);
    }

    /// <summary>
    /// Returns the same collection instance on every access.
    /// </summary>
    [Tag("options")]
    public HtmlCollection Options => options;
}
