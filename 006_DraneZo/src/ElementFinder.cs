/*
 * Narrows the builder by chaining WithFirst<hk>, WithSecond<vq>, then WithFirst<fel>.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind((ElementKind)1)]
internal sealed class ElementFinder : vrp
{
	public override void ApplyFilter(IElementBuilder a)
	{
		a.WithFirst<hk>().WithSecond<vq>().WithFirst<fel>();
	}
}
