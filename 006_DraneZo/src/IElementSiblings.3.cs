/*
 * Exposes to script a node's previous and next element siblings as read-only properties.
 */
using System.Runtime.InteropServices;
using System.Security;

/// <exclude />
[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.Source|ExposureLevel.DependencyAnalyzer)]
internal interface IElementSiblings
{
    [DomName("previousElementSibling")]
    IElementNode PreviousElementSibling { get; }

    [DomName("nextElementSibling")]
    IElementNode NextElementSibling { get; }
}
