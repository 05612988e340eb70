/*
 * Abstract, COM-visible base whose subclasses decide whether a given render context is allowed.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
internal abstract class AccessCheckBase
{
    public abstract bool IsAllowed(IRenderContext context);
}
