/// <summary>
/// Searches each child record of a segment for a node that accepts a layout item. Every child with
/// a real child element, excluding an AlignmentPadder, is wrapped in a child segment and turned
/// into a node by the factory. The three interface methods share one loop and differ only in the
/// delegate they call on each node. The first node that succeeds ends the search with true.
/// </summary>
internal sealed class NodeSearcher : IFilterWriter, ITokenReader
{

private OffsetSegment segment;

private FontTableKind tableKind;

private CellFactory factory;

private int flags;
public NodeSearcher(OffsetSegment content, FontTableKind elementId, CellFactory elementFactory, int flags)
{
segment = content;
tableKind = elementId;
factory = elementFactory;
this.flags = flags;
} // NodeSearcher

public IFilterWriter AsSelf()
{
return this;
} // AsSelf

bool IFilterWriter.Accept(LayoutItem5 item)
{
int index = 0;
// Accept starts with index 0 and depth 0.
return Search(new NodeAction(AcceptNode), item, ref index, 0);
} // Accept

bool IFilterWriter.TryAccept(LayoutItem5 item, ref int index, int depth)
{
return Search(new NodeAction(TryAcceptNode), item, ref index, depth);
} // TryAccept

bool ITokenReader.TryRead(LayoutItem5 item, ref int index)
{
return Search(new NodeAction(TryReadNode), item, ref index, 0);
} // TryRead

private bool Search(NodeAction action, LayoutItem5 item, ref int index, int depth)
{
foreach (NamedEntry2 entry in segment.GetItems())
{
ResourceRecord record = entry as ResourceRecord;

// Records without a child, or whose child is only padding, are skipped.
if (record.GetChild() == null || record.GetChild() is AlignmentPadder)
continue;

OffsetSegment child = OffsetSegment.CreateFrom(segment, record);
IFilterWriter node = factory.bizy(child, tableKind, flags);
// A null node or a failed action moves on to the next record. The index passed by reference keeps
// any changes made by failed attempts.
if (node == null || !action(node, item, ref index, depth))
continue;

return true;
} // foreach

return false;
} // Search

private bool AcceptNode(IFilterWriter node, LayoutItem5 item, ref int index, int depth)
{
return node.Accept(item);
} // AcceptNode

private bool TryAcceptNode(IFilterWriter node, LayoutItem5 item, ref int index, int depth)
{
return node.TryAccept(item, ref index, depth);
} // TryAcceptNode

private bool TryReadNode(IFilterWriter node, LayoutItem5 item, ref int index, int depth)
{
return ((ITokenReader)node).TryRead(item, ref index);
} // TryReadNode

/// <summary>
/// Lets Search run any of the three node calls through one signature.
/// </summary>
private delegate bool NodeAction(IFilterWriter node, LayoutItem5 item, ref int index, int depth);
} // NodeSearcher
