/*
 * COM-visible holder that exposes a read-only style sheet rule.
 */
using System.Runtime.InteropServices;


[ComVisible(true)]
[ComType(ExposureLevel.Source|ExposureLevel.DependencyAnalyzer)]
internal interface ISheetHolder
{
    IStyleSheetRule Sheet { get; }
}
