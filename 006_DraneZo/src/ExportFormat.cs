/*
 * Two export formats, SVG (0) and SVGZ (1), and the enum is visible to COM callers.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal enum ExportFormat
{
	SVG,
	SVGZ
}
