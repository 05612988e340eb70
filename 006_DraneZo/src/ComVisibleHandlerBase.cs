/*
 * Overrides the base operator hook so that NodeVisitor2 operators are ignored, while every other
 * operator goes on to the base implementation.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind(VersionLevel.Simple)]
internal abstract class ComVisibleHandlerBase : VisibleHandler
{
    protected override void __ncbbace9b6c6fbaaf830a4ac4(ZesInner op)
    {
        if (!((object)op is NodeVisitor2))
        {
            base.__ncbbace9b6c6fbaaf830a4ac4(op);
        }
    }
}
