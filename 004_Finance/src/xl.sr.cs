/*
 * A Document subclass that creates its HTML elements through its own HtmlElementFactory and fixes
 * its ContentType on construction.
 */
using Aspose.Finance.Xbrl.Dom;

internal sealed class HtmlDocument : Document
{
    private HtmlElementFactory elementFactory = new HtmlElementFactory();

    internal HtmlDocument()
    {
        this.ContentType = XbrlNames2.XbrlToken38;
    }

    public Aspose.Finance.Xbrl.Dom.Html.HTMLElement CreateElement(string namespaceUri, string qualifiedName)
    {
        return this.elementFactory.CreateElement(this, namespaceUri, qualifiedName);
    }

    /// <summary>
    /// The clone is a fresh HtmlDocument with its own factory; CopyInto then fills it, deep or
    /// shallow.
    /// </summary>
    internal override Node CloneNode(bool deep)
    {
        HtmlDocument clone = new HtmlDocument();
        this.CopyInto(clone, deep);
        return clone;
    }
}
