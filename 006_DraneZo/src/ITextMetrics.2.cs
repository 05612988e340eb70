/*
 * Script-visible TextMetrics DOM contract with a single read-only width, as a double.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
[ComVisibleAttribute(true)]
[ScriptableAttribute]
[DomNameAttribute("TextMetrics")]
[PriorityAttribute(PriorityLevel.Low)]
internal interface ITextMetrics
{
[DomNameAttribute("width")]
double Width { get; }
}
