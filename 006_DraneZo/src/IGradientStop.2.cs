/*
 * Script-exported addColorStop that takes a double offset and a string stop value.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[TSExport]
[TSModuleOf(TSModule.Dom)]
internal interface IGradientStop
{
	[TSName("addColorStop")]
	void AddColorStop(double offset, string stop);
}
