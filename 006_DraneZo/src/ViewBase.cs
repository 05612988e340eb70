/*
 * Abstract COM-visible qw subtype whose abstract override forces concrete subclasses to implement
 * the zax method.
 */
using System.Runtime.InteropServices;

[qgm((lff)1)]
[ComVisible(true)]
internal abstract class ViewBase : qw
{
	public abstract override void __nbf1113531c92e886769beee8(zax context);
}
