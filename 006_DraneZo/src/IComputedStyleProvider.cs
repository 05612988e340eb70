/*
 * Exposes getComputedStyle to script, returning a CSS style declaration for an element node.
 */
using System.Runtime.InteropServices;
using System.Security;

/// <exclude />
[ComVisible(true)]
[Exposed]
[Scriptable]
[ComType(ExposureLevel.Source|ExposureLevel.DependencyAnalyzer)]
internal interface IComputedStyleProvider:IStyleBase
{
        [DomName("getComputedStyle")]
        ICssStyleDeclaration GetComputedStyle(IElementNode p0);

        /// <summary>
        /// Shares the one-argument form's DOM name, so script sees a single getComputedStyle with
        /// an optional string argument.
        /// </summary>
        [DomName("getComputedStyle")]
        ICssStyleDeclaration GetComputedStyle(IElementNode p0,string p1);
}
