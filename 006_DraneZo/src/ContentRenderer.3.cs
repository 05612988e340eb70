/*
 * Abstract, COM-visible dbx subtype whose subclasses must supply their own Render for an lbk
 * context.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropTarget(InteropVersion.Version1)]
internal abstract class ContentRenderer : dbx
{
	public abstract override void Render(lbk context);
}
