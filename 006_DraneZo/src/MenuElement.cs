/// <summary>
/// Содержит тип элемента документа HTML "HTMLMenuElement".
/// Документация MDN: https://developer.mozilla.org/en-US/docs/Web/API/HTMLMenuElement .
/// Документация W3C: https://www.w3.org/TR/html5/grouping-content.html#the-menu-element .
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]    // COM-компонентам разрешён доступ к классу.
[Scriptable]
[DomName("HTMLMenuElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class MenuElement : HtmlElement
{
    /// <summary>
    /// Задаёт значение, определяющее, является ли перечень компактным.
    /// </summary>
    [DomName("compact")]    // Атрибут элемента документа HTML "compact".
    public bool Compact
    {
        // There is no getter; the value is written into the style under ditz and not kept in a
        // field.
        set
        {
            this.SetStyleValue(AttributeNames.nmp.ditz, value);    // Эмулируется атрибут DOM HTML "compact".
        }    // Set
    }    // Compact
}    // HTMLMenuElement
