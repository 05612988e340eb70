using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

/// <summary>
/// Buffers the whole source stream, inlines copies of referenced runs at expansion markers, then
/// drops the processed nodes before yielding.
/// </summary>
internal sealed class SequenceExpander : IStyleSource
{
    private readonly SequenceExpander.NodeList nodes;
    private readonly IStyleSource source;
    private IEnumerator<LinkedListNode<TwoOperandNode>> enumerator;
    private bool expanded;
    public SequenceExpander(IStyleSource glyphList)
    {
        nodes = new SequenceExpander.NodeList();
        expanded = false;
        enumerator = nodes.GetEnumerator();
        source = glyphList;
    }
    [SpecialName]
    public TwoOperandNode __n53a3df958be80e7decce572c() { if (enumerator != null && enumerator.Current != null) return enumerator.Current.Value; else return null; }
    public Boolean __n9a7ea0a680829a5faff69b27()
    {
        // Expansion runs once, on the first advance; later calls only step the enumerator.
        if (!expanded)
        {
            Expand();
            // Removal must follow expansion, because copies are taken from the original nodes that
            // get marked processed.
            nodes.RemoveProcessed();
            // The enumerator is rebuilt so iteration starts at the head of the expanded list.
            enumerator = nodes.GetEnumerator();
            expanded = true;
        }
        return enumerator.MoveNext();
    }
    private void Expand()
    {
        while (source.__n9a7ea0a680829a5faff69b27())
        {
            // Null items from the source are skipped and never stored.
            if (source.__n53a3df958be80e7decce572c() != null)
                nodes.AddLast(source.__n53a3df958be80e7decce572c());
        }
        foreach (LinkedListNode<TwoOperandNode> node in nodes)
        {
            // Only marker descriptors trigger expansion; the marker itself is dropped later.
            if (!IsExpansionMarker(node))
                continue;
            nodes.MarkProcessed(node);
            // The node right after a marker must be an alias or a sequence; anything else ends
            // parsing with an error at the marker's position.
            if (!TryExpand(node.Next))
            {
                throw new ParseException2(node.Value.GetFirst(), node.Value.GetSecond(), StringDecoder2.GetString(1579473826));
            }
        }
    }
    Boolean TryExpand(LinkedListNode<TwoOperandNode> target)
    {
        if (target == null)
            return false;
        TypeAliasSymbol alias = target.Value as TypeAliasSymbol;
        if (alias != null)
            return ExpandAlias(target, target, alias);
        return target.Value is SequenceMarker && ExpandSequence(target);
    }
    /// <summary>
    /// Unlike TryExpand, copies go after the given target, so every alias inside a sequence inserts
    /// after its start.
    /// </summary>
    Boolean TryExpandInto(LinkedListNode<TwoOperandNode> target, LinkedListNode<TwoOperandNode> current)
    {
        if (current == null)
            return false;
        TypeAliasSymbol alias = current.Value as TypeAliasSymbol;
        if (alias != null)
            return ExpandAlias(target, current, alias);
        return current.Value is SequenceMarker && ExpandSequence(current);
    }
    Boolean IsExpansionMarker(LinkedListNode<TwoOperandNode> target)
    {
        FieldDescriptor3 descriptor = target.Value as FieldDescriptor3;
        if (descriptor != null)
            return descriptor.Label() == StringDecoder2.GetString(1580250660);
        return false;
    }
    /// <summary>
    /// Copies are inserted after the target and the alias node is dropped, so the copies take its
    /// place.
    /// </summary>
    Boolean ExpandAlias(LinkedListNode<TwoOperandNode> target, LinkedListNode<TwoOperandNode> current, TypeAliasSymbol alias)
    {
        // Evaluated lazily, so the copy happens while InsertAfter enumerates the nodes that follow
        // the anchor.
        IEnumerable<TwoOperandNode> copies = CopyFollowing(alias.GetTarget());
        nodes.InsertAfter(target, copies);
        nodes.MarkProcessed(current);
        return true;
    }
    Boolean ExpandSequence(LinkedListNode<TwoOperandNode> start)
    {
        LinkedListNode<TwoOperandNode> target = start;
        nodes.MarkProcessed(start);
        LinkedListNode<TwoOperandNode> node = start;
        // Walks forward until an end node; if none is found, every later node is visited and
        // expansion still counts as successful.
        while (node != null)
        {
            if (node.Value is SequenceEndNode)
            {
                nodes.MarkProcessed(node);
                return true;
            }
            // Next is read before expanding, so inserted copies are not revisited in this walk.
            LinkedListNode<TwoOperandNode> current = node.Next;
            TryExpandInto(target, current);
            node = current;
        }
        return true;
    }
    private IEnumerable<TwoOperandNode> CopyFollowing(AnchorValue anchor)
    {
        NodeCopier copier = new NodeCopier();
        int offset = 0;

        // Copies every node after the anchor while the running sum of priorities stays
        // non-negative; for example priorities +1, 0, -1, -1 copy three nodes and stop at the
        // fourth.
        return nodes.NodesAfter(anchor)
            .Select(node => node.Value)
            .TakeWhile(node =>
            {
                offset += node.GetPriority();
                return offset >= 0;
            })
            .Select(node => copier.Copy(node));
    }
    /// <summary>
    /// Makes one copy per node through the visitor; stream and document boundaries and comments
    /// cannot be copied and throw.
    /// </summary>
    private sealed class NodeCopier : IAcceptor
    {
        private TwoOperandNode copy;
        public TwoOperandNode Copy(TwoOperandNode node)
        {
            node.__n8434553e4cedd6c23429b2a2(this);
            // Throws when the visit sets no copy, which only happens before the first successful
            // copy.
            if (copy == null)
                throw new InvalidOperationException(string.Format(StringDecoder2.GetString(1579473800), node.Build()));
            return copy;
        }
        void IAcceptor.__n56c561691aeb901fd37c99a2(TypeAliasSymbol alias)
        {
            copy = new TypeAliasSymbol(alias.GetTarget(), alias.GetFirst(), alias.GetSecond()); //copy operator operands for used in other contents
        }
        void IAcceptor.__n56c561691aeb901fd37c99a2(StreamStartEvent streamStart) { throw new NotSupportedException(); }
        void IAcceptor.__n56c561691aeb901fd37c99a2(EndOfStreamToken endOfStream) { throw new NotSupportedException(); }
        void IAcceptor.__n56c561691aeb901fd37c99a2(DocumentStartEvent documentStart) { throw new NotSupportedException(); }
        void IAcceptor.__n56c561691aeb901fd37c99a2(DocumentEndEvent documentEnd) { throw new NotSupportedException(); }
        /// <summary>
        /// Copies are created with a fixed anchor value, so they are never registered again as
        /// anchor targets.
        /// </summary>
        void IAcceptor.__n56c561691aeb901fd37c99a2(FieldDescriptor3 descriptor) { copy = new FieldDescriptor3(AnchorValue.fyco, descriptor.GetSource(), descriptor.Label(), descriptor.ValueType(), descriptor.IsHidden(), descriptor.IsReadOnly(), descriptor.GetFirst(), descriptor.GetSecond()); } //copy operator operands for used in other contents
        void IAcceptor.__n56c561691aeb901fd37c99a2(SequenceMarker marker) { copy = new SequenceMarker(AnchorValue.fyco, marker.GetSource(), marker.IsOpen(), marker.GetContent(), marker.GetFirst(), marker.GetSecond()); }
        void IAcceptor.__n56c561691aeb901fd37c99a2(SequenceEndNode sequenceEnd) { copy = new SequenceEndNode(sequenceEnd.GetFirst(), sequenceEnd.GetSecond()); }
        void IAcceptor.__n56c561691aeb901fd37c99a2(MappingStartEvent mappingStart) { copy = new MappingStartEvent(AnchorValue.fyco, mappingStart.GetSource(), mappingStart.IsImplicit(), mappingStart.GetStyle(), mappingStart.GetFirst(), mappingStart.GetSecond()); } //copy operator operands for used in other contents
        void IAcceptor.__n56c561691aeb901fd37c99a2(MappingEndNode mappingEnd) { copy = new MappingEndNode(mappingEnd.GetFirst(), mappingEnd.GetSecond()); }
        void IAcceptor.__n56c561691aeb901fd37c99a2(CommentNode comment) { throw new NotSupportedException(); }
    }
    private sealed class NodeList : IEnumerable<LinkedListNode<TwoOperandNode>>
    {
        private readonly LinkedList<TwoOperandNode> list;
        private readonly HashSet<LinkedListNode<TwoOperandNode>> processed;
        private readonly Dictionary<AnchorValue, LinkedListNode<TwoOperandNode>> anchors;
        public NodeList() { list = new LinkedList<TwoOperandNode>(); processed = new HashSet<LinkedListNode<TwoOperandNode>>(); anchors = new Dictionary<AnchorValue, LinkedListNode<TwoOperandNode>>(); }
        /// <summary>
        /// Each item goes after the one before it, so the inserted items keep their original order.
        /// </summary>
        public void InsertAfter(LinkedListNode<TwoOperandNode> start, IEnumerable<TwoOperandNode> items)
        {
            foreach (TwoOperandNode item in items)
            {
                start = list.AddAfter(start, item);
            }
        }
        public void AddLast(TwoOperandNode item)
        {
            LinkedListNode<TwoOperandNode> node = list.AddLast(item);
            RegisterAnchor(item, node);
        }
        public void MarkProcessed(LinkedListNode<TwoOperandNode> node)
        {
            processed.Add(node);
        }
        public void RemoveProcessed()
        {
            // Processed nodes are removed only here, so the list stays stable while expansion
            // walks it.
            foreach (LinkedListNode<TwoOperandNode> node in processed)
            {
                list.Remove(node);
            }
        }
        public IEnumerable<LinkedListNode<TwoOperandNode>> NodesAfter(AnchorValue region)
        {
            // Throws if the region was never registered as an anchor.
            LinkedListNode<TwoOperandNode> first = anchors[region].Next;
            return Enumerate(first);
        }
        public IEnumerator<LinkedListNode<TwoOperandNode>> GetEnumerator()
        {
            return Enumerate(list.First).GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        private IEnumerable<LinkedListNode<TwoOperandNode>> Enumerate(LinkedListNode<TwoOperandNode> node)
        {
            while (node != null)
            {
                yield return node;
                node = node.Next;
            }
        }
        /// <summary>
        /// Only mapping starts with an owner that passes the check are recorded; a later mapping
        /// start with the same region replaces the earlier one.
        /// </summary>
        private void RegisterAnchor(TwoOperandNode item, LinkedListNode<TwoOperandNode> node)
        {
            MappingStartEvent mappingStart = item as MappingStartEvent;
            if (mappingStart == null)
                return;
            var region = mappingStart.GetOwner();
            if (region.fycs())
                return;
            anchors[region] = node;
        }
    }
}
