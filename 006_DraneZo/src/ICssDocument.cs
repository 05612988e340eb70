/*
 * A COM-visible document interface whose styleSheets property exposes its style sheets to script.
 */
using System.Runtime.InteropServices;

[Exposed]
[Css]
[RemoteAccess(AccessFlags.All)]
[ComVisible(true)]
internal interface ICssDocument
{
	[DomName("styleSheets")]
	imj StyleSheets
	{
		get;
	}
}
