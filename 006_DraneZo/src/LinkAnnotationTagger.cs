using DraneZo;
using DraneZo.Annotations;
using DraneZo.LogicalStructure;
using DraneZo.Operators;
// ReSharper disable All

#pragma warning disable 1591

internal sealed class LinkAnnotationTagger : BdcOperatorHandler
{
    #region Base Classes

    /// <summary>
    /// Источник элемента структуры, к которому относится тег ссылки
    /// </summary>
    private readonly IStructureElementSource structureSource;

    #endregion

    #region Object Members

    /// <summary>
    /// Создает новый экземпляр тега ссылок
    /// </summary>
    /// <param name="source">Источник элемента структуры</param>
    internal LinkAnnotationTagger(IStructureElementSource source)
    {
        // The source is stored as given and asked for its structure element on every use, not once
        // here.
        structureSource = source;
    }

    /// <summary>
    /// Получает связанный элемент структуры
    /// </summary>
    internal StructureElement GetStructureElement()
    {
        // ReSharper disable once UseIndexedProperty
        return structureSource.__nea1fabe4ffd89f9d45803d1f();
    }

    /// <summary>
    /// Получает ссылку, связанную с этим тегом
    /// </summary>
    internal LinkAnnotation GetLinkAnnotation()
    {
        // Null until SetLinkAnnotation is called; ProcessBdc tags with whatever is stored at that
        // moment.
        return linkAnnotation;
    }

    internal void SetLinkAnnotation(LinkAnnotation annotation)
    {
        linkAnnotation = annotation;
    }

    /// <summary>
    /// Получает альтернативный текст тега
    /// </summary>
    internal string GetAlternativeText()
    {
        return alternativeText;
    }

    /// <summary>
    /// Устанавливает альтернативный текст тега
    /// </summary>
    internal void SetAlternativeText(string text)
    {
        alternativeText = text;
    }
    #region Internal Methods

    /// <summary>
    /// Создает тег ссылки в структуре тегов
    /// </summary>
    /// <param name="bdc">Оператор BDC, связанный с ссылкой</param>
    internal override void ProcessBdc(BDC bdc)
    {
        // ReSharper disable once UseIndexedProperty
        ValidateTocParent();

        // ValidateTocParent runs first, so nothing is created or appended when it throws.
        var linkElement = GetStructureElement().hgxb().CreateLinkElement();
        linkElement.Tag(bdc);
        linkElement.AlternativeText = GetAlternativeText();
        // The new element is tagged twice, first with the BDC operator and then with the
        // annotation.
        linkElement.Tag(GetLinkAnnotation());

        // ReSharper disable once UseIndexedProperty
        GetStructureElement().AppendChild(linkElement, true);
    }
    #endregion

    /// <summary>
    /// Requires an ancestor TOCElement whose direct parent is a DocumentElement; otherwise a
    /// PdfException is thrown that names the source.
    /// </summary>
    private void ValidateTocParent()
    {
        // ReSharper disable once UseIndexedProperty
        var tocElement = FindTocElement(structureSource);
        if (tocElement == null)
        {
            throw new PdfException(string.Format(StringTable5.Lookup(-844440717), structureSource));
        }
        // A null parent also fails; the message then uses a lookup string in place of the parent's
        // type name.
        if (tocElement.ParentElement == null || !(tocElement.ParentElement is DocumentElement))
        {
            throw new PdfException(string.Format(StringTable5.Lookup(-844438417), structureSource,
                !string.IsNullOrEmpty(tocElement.ParentElement?.GetType().FullName) ? tocElement.ParentElement.GetType().FullName : StringTable5.Lookup(-844753787)));
        }

    }
    /// <summary>
    /// Starts at the parent of the source's element, so the element itself is never tested; returns
    /// the nearest TOCElement, or null at the root.
    /// </summary>
    private static TOCElement FindTocElement(IStructureElementSource source)
    {
        var current = source.__nea1fabe4ffd89f9d45803d1f().ParentElement;
        while (current != null)
        {
            if (current is TOCElement)
            {
                return current as TOCElement;
            }
            current = current.ParentElement;
        }
        return null;
    }
    #endregion

    #region Instance Fields

    /// <summary>
    /// Ссылка, связанная с этим тегом
    /// </summary>
    private LinkAnnotation linkAnnotation;

    /// <summary>
    /// Альтернативный текст тега
    /// </summary>
    private string alternativeText;

    #endregion  Instance Fields
}
