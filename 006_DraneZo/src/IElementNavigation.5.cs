/*
 * Script-visible element traversal that exposes the first and last element child, the previous and
 * next element sibling, and the child element count. All five members are read-only.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true), 
    DomBinding, 
    BrowserExposed, 
    Binding(DomVersion.Level3)]
    internal interface IElementNavigation
    {
        /// <summary>
        /// Only the first-child and last-child properties carry NullableResult. The sibling
        /// properties and the count do not.
        /// </summary>
        [CssName("firstElementChild")]
        [NullableResult]
        ElementRef FirstElementChild2 { get; }

        [CssName("lastElementChild")]
        [NullableResult]
        ElementRef LastElementChild2 { get; }

        [CssName("previousElementSibling")]
        ElementRef PreviousElementSibling { get; }

        [CssName("nextElementSibling")]
        ElementRef NextElementSibling { get; }

        /// <summary>
        /// The count is a plain int, separate from the element references above it.
        /// </summary>
        [CssName("childElementCount")]
        int ChildElementCount2 { get; }
    }
