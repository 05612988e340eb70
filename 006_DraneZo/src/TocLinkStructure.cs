/*
 * Tags link content inside a table-of-contents item when a BDC operator is handled. It first
 * checks that the item's structure element sits under a TOC element whose parent is the document
 * element. It then creates a link element tagged with the BDC operator and the stored link
 * annotation, gives it the stored alternative text, and appends it to that structure element. The
 * annotation and the alternative text are read at that moment, so they must be set before
 * HandleBdc runs.
 */
using DraneZo.LogicalStructure;

/// <summary>
/// Provides work with tagging of objects by <see cref="Element"/>
/// </summary>
internal sealed class TocLinkStructure : ContentOperatorHandler
{
    private readonly IStructureNode m_info;
    private DraneZo.Annotations.LinkAnnotation m_linkParent;
    private string m_alternativeText;

    /// <summary>
    /// Initializes a new instance of the <see cref="TocLinkStructure"/> class
    /// </summary>
    /// <param name="info">Structure information</param>
    internal TocLinkStructure(IStructureNode info)
    {
        this.m_info = info;
    }

    /// <summary>
    /// Gets the destination element
    /// </summary>
    internal StructureElement GetStructureElement()
    {
        return this.m_info.GetElement();
    }

    internal DraneZo.Annotations.LinkAnnotation GetLinkAnnotation()
    {
        return this.m_linkParent;
    }

    internal void SetLinkAnnotation(DraneZo.Annotations.LinkAnnotation value)
    {
        this.m_linkParent = value;
    }

    internal string GetAlternativeText()
    {
        return m_alternativeText;
    }

    internal void SetAlternativeText(string value)
    {
        m_alternativeText = value;
    }

    /// <inheritdoc/>
    internal override void HandleBdc(DraneZo.Operators.BDC bdc)
    {
        // Validation comes first, so no link element is created or appended for an item outside a
        // valid TOC.
        Validate();

        var linkElem = this.GetStructureElement().GetTaggedContent().CreateLinkElement();
        linkElem.Tag(bdc);
        linkElem.AlternativeText = GetAlternativeText();
        linkElem.Tag(this.GetLinkAnnotation());

        this.GetStructureElement().AppendChild(linkElem, true);
    }

    private void Validate()
    {
        TOCElement elem = ValidateTOCItemForLink(this.m_info);
        if (elem == null)
        {
            throw new DraneZo.PdfException(string.Format("It is not permitted to tag TOCI element '{0}' without TOC element!", this.m_info));
        }

        // Only the nearest TOC ancestor is checked, and its parent must be a DocumentElement. A
        // missing parent is reported as Unknown in the message.
        if (elem.ParentElement == null || !(elem.ParentElement is DocumentElement))
        {
            throw new DraneZo.PdfException(string.Format("It is not permitted to tag TOCI element '{0}' under parent '{1}'!", this.m_info, string.IsNullOrEmpty(elem.ParentElement?.GetType().FullName) ? "Unknown" : elem.ParentElement.GetType().FullName));
        }
    }

    private static TOCElement ValidateTOCItemForLink(IStructureNode info)
    {
        // Walks upward from the item's own parent, so the item itself is never counted. It returns
        // the first TOCElement it finds, or null after reaching the root.
        for (Element parent = info.GetElement().ParentElement; parent != null; parent = parent.ParentElement)
        {
            if (parent is TOCElement)
            {
                return parent as TOCElement;
            }
        }

        return null;
    }
}
