/// <summary>
/// Holds weak references to an owner and a target together with a resource handle.
/// </summary>
internal sealed class WeakSessionPair
{
    /// <summary>
    /// Target becomes null once the object is collected; check before use.
    /// </summary>
    public System.WeakReference OwnerRef;

    public System.WeakReference TargetRef;

    public ResourceHandle Handle;
}
