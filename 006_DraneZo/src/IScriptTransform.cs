/*
 * COM-visible, read-only contract that exposes one method to scripts under the DOM name
 * setTransform.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Css]
[RemoteAccess(AccessFlags.Read)]
internal interface IScriptTransform
{
	[DomName("setTransform")]
	void SetTransform(jlp transform);
}
