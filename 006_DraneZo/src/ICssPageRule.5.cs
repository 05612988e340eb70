/*
 * Describes a script-visible CSS page rule with settable selector text and a read-only style
 * declaration.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("CSSPageRule")]
[ComType(ExposureLevel.Source|ExposureLevel.DependencyAnalyzer)]
internal interface ICssPageRule : ICssParentRule
{
    [DomName("selectorText")]
    string SelectorText { get; set; }

    [DomName("style")]
    ICssStyleDeclaration Style { get; }
}
