/// <summary>
/// Slot container. Initialize takes an owner, a policy and a node array. The other members report
/// emptiness, policy and metadata, read or replace the node, or append one.
/// </summary>
internal interface IContainerSlots
{
    bool IsEmpty();
    
    SlotNode GetNode();
    void SetNode(SlotNode node);
    SlotPolicy GetPolicy();

    SlotMetadata GetMetadata();
    
    SlotNode GetFirstNode();
    SlotNode AppendNode(SlotNode node);

    void Initialize(SlotOwner owner, SlotPolicy policy, SlotNode[] nodes);
}
