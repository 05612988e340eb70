/// <summary>
/// Sealed ElementBase2 node whose only member is an empty constructor.
/// </summary>
internal sealed class ListNode : ElementBase2
{
    public ListNode()
    {
    }
}
