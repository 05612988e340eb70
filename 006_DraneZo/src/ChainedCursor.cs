using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Buffers the whole source on the first MoveNext, expands the data blocks, drops marked items,
/// then yields only from the buffer.
/// </summary>
sealed class ChainedCursor : DeserializeContext
{
	private readonly NodeChain lookaheadList = new NodeChain();
	private readonly DeserializeContext innerEnumerator;
	private System.Collections.Generic.IEnumerator<System.Collections.Generic.LinkedListNode<ChainItem>> lookaheadEnumerator;
	private bool isInitialized = false;

	public ChainedCursor(DeserializeContext enumerator) {
		lookaheadEnumerator = lookaheadList.GetEnumerator();
		this.innerEnumerator = enumerator;
	}

	/// <summary>
	/// Null until the first MoveNext, or when nothing survives.
	/// </summary>
	public ChainItem Current {
		get {
			if (lookaheadEnumerator == null)
				return null;
			if (lookaheadEnumerator.Current == null)
				return null;
			return lookaheadEnumerator.Current.Value;
		}
	}

	public bool MoveNext() {
		if (!isInitialized) {
			// Enumerate all nodes from source
			ReadAllNodes();
			// Drop the nodes marked for removal

			lookaheadList.ApplyRemovals();
			// Required: the enumerator from the constructor walks the list as it was then, which
			// was empty.
			lookaheadEnumerator = lookaheadList.GetEnumerator();
			isInitialized = true;
		}
		return lookaheadEnumerator.MoveNext();
	}

	/// <summary>
	/// Enumerates all nodes from the source enumerator and builds <see cref="lookaheadList"/>, expanding the data blocks it contains.
	/// </summary>
	private void ReadAllNodes()
	{
		LinkedListNode<ChainItem> lastNode = null;

		while (innerEnumerator.MoveNext()) {
			// Null items from the source are dropped.
			if (innerEnumerator.Current != null) {
				lookaheadList.AddItem(innerEnumerator.Current);
			}
		}


		//Цикл по всем операторам

		foreach (LinkedListNode<ChainItem> node in lookaheadList) {
			lastNode = node;
			if (!IsInlineImageEnd(lastNode))
				continue;

			// Removals are only marked here; unlinking a node now would clear its Next and end
			// this walk.
			lookaheadList.MarkForRemoval(lastNode);
			// The item after the marker must be a container or a sequence; a trailing marker, or
			// any other item, throws with the marker's position.
			if (!TryProcessInlineImage(lastNode.Next))
				throw new ContentFormatException(lastNode.Value.GetBeginPosition(), lastNode.Value.GetEndPosition(), StringTable5.Lookup(-843755405));
		}
	}

	/// <summary>
	/// Try to process the node that follows a data block start.
	/// </summary>
	/// <param name="node">node to process.</param>
	/// <returns>false in case there is no node.</returns>
	private bool TryProcessInlineImage(LinkedListNode<ChainItem> node)
	{
		if (node == null)
			return false;

		var container = node.Value as ContainerItem;
		if (container != null)
			return ProcessOperator(node, node, container);

		return node.Value is SequenceNode2 && TryProcessInlineData(node);
	}

	private bool TryProcessKeyword(LinkedListNode<ChainItem> operands, LinkedListNode<ChainItem> node)
	{
		if (node == null)
			return false;

		var ckw = node.Value as ContainerItem;
		if (ckw != null)
			return ProcessOperator(operands, node, ckw);
	
		return node.Value is SequenceNode2 && TryProcessInlineData(node);
	}

	/// <summary>
	/// Is the node a <see cref="TextItem2"/> that starts a data block?
	/// </summary>
	/// <param name="node">node to test.</param>
	/// <returns>true in case node starts a data block.</returns>
	private bool IsInlineImageEnd(LinkedListNode<ChainItem> node)
	{
		var insideNode = node.Value as TextItem2;
		if (insideNode == null)
			return false;
		return insideNode.GetName() == StringTable5.Lookup(-845084146);
	}

	private bool ProcessOperator(LinkedListNode<ChainItem> beginNode, LinkedListNode<ChainItem> endNode, ContainerItem container)
	{
		// Copies go in order right after beginNode; the container itself is dropped.
		IEnumerable<ChainItem> operands = ConvertToStatementOperands(container.GetReference());
		lookaheadList.InsertRangeAfter(beginNode, operands);
		lookaheadList.MarkForRemoval(endNode);
		return true;
	}

	private bool TryProcessInlineData(LinkedListNode<ChainItem> node)
	{
		LinkedListNode<ChainItem> startNode = node;
		// The sequence node is dropped, and its items are expanded up to the first EndMarkerItem,
		// which is dropped too.
		lookaheadList.MarkForRemoval(node);

		for (node = startNode; node != null;) {
			if (node.Value is EndMarkerItem)
			{			
				lookaheadList.MarkForRemoval(node);
				return true;
			}			
			LinkedListNode<ChainItem> next = node.Next;
			// Result is ignored; a nested sequence recurses, and every container's operands go
			// right after startNode.
			TryProcessKeyword(startNode, next);
			node = next;
		}
		// Reaching the list end without an end marker still counts as success.
		return true;
	}

	private IEnumerable<ChainItem> ConvertToStatementOperands(Credentials key)
	{
		ItemCopyVisitor copier = new ItemCopyVisitor();
		int runningTotal = 0;
		// Lazy: items are copied while InsertRangeAfter adds nodes; the nodes from after the keyed
		// node to the list end are taken before any is added. Count() is never negative, so this
		// stops early only if the unchecked total wraps past int.MaxValue.
		return Enumerable.Select(Enumerable.TakeWhile(Enumerable.Select(Enumerable.ToList(lookaheadList.EnumerateFrom(key)), node => node.Value), e => (runningTotal += e.Count()) >= 0), e => copier.TakeCopy(e));
	}

	private sealed class NodeChain : IEnumerable<LinkedListNode<ChainItem>>
	{
		private readonly LinkedList<ChainItem> items = new LinkedList<ChainItem>();
		private readonly HashSet<LinkedListNode<ChainItem>> removedNodes = new HashSet<LinkedListNode<ChainItem>>();
		private readonly Dictionary<Credentials, LinkedListNode<ChainItem>> nodesByKey = new Dictionary<Credentials, LinkedListNode<ChainItem>>();

		public void InsertRangeAfter(LinkedListNode<ChainItem> node, IEnumerable<ChainItem> values)
		{
			foreach (ChainItem value in values)
			{
				// Advancing node keeps the values in their order; an empty sequence leaves the
				// list unchanged.
				node = items.AddAfter(node, value);
			}
		}

		public void AddItem(ChainItem item)
		{
			LinkedListNode<ChainItem> node = items.AddLast(item);
			RegisterKey(item, node);
		}

		public void MarkForRemoval(LinkedListNode<ChainItem> node)
		{
			// A set, so a node marked twice is removed once.
			removedNodes.Add(node);
		}

		public void ApplyRemovals()
		{
			foreach (LinkedListNode<ChainItem> node in removedNodes)
			{
				// Every marked node must still be in this list, or Remove throws.
				items.Remove(node);
			}
		}

		public IEnumerable<LinkedListNode<ChainItem>> EnumerateFrom(Credentials key)
		{
			// The keyed node itself is excluded; an unregistered key throws KeyNotFoundException.
			LinkedListNode<ChainItem> start = nodesByKey[key].Next;
			return EnumerateNodes(start);
		}

		public IEnumerator<LinkedListNode<ChainItem>> GetEnumerator()
		{
			return EnumerateNodes(items.First).GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private IEnumerable<LinkedListNode<ChainItem>> EnumerateNodes(LinkedListNode<ChainItem> Head)
		{
			for (LinkedListNode<ChainItem> node = Head; node != null; node = node.Next)
			{
				yield return node;
			}
		}

		private void RegisterKey(ChainItem item, LinkedListNode<ChainItem> node)
		{
			PathItem path = item as PathItem;
			if (path == null)
				return;
			Credentials key = path.GetKey();
			if (key.IsEmpty())
				return;
			// A later item with the same key replaces the earlier one; inserted copies are never
			// registered.
			nodesByKey[key] = node;
		}
	}

	/// <summary>
	/// Creates copies of <see cref="ChainItem"/>'s.
	/// </summary>
	private sealed class ItemCopyVisitor : IVisitor4
	{
		/// <summary>
		/// <see cref="ChainItem"/> that is the result of last visit.
		/// </summary>
		private ChainItem visited;

		/// <summary>
		/// Get a copy of the item.
		/// </summary>
		/// <param name="item">item to copy.</param>
		/// <returns>the copy.</returns>
		public ChainItem TakeCopy(ChainItem item)
		{
			item.Accept(this);
			if (visited == null)
				throw new InvalidOperationException(string.Format(StringTable5.Lookup(-843755443), item.GetEventType()));
			return visited;
		}

		void IVisitor4.Visit(ContainerItem op)
		{
			visited = new ContainerItem(op.GetReference(), op.GetBeginPosition(), op.GetEndPosition());
		}

		/// <summary>
		/// This kind cannot be copied; the exception surfaces from the lazy copy inside
		/// InsertRangeAfter.
		/// </summary>
		void IVisitor4.Visit(StateItem op)
		{
			throw new NotSupportedException();
		}

		void IVisitor4.Visit(ShapeItem op)
		{
			throw new NotSupportedException();
		}

		void IVisitor4.Visit(DocumentStartEvent op)
		{
			throw new NotSupportedException();
		}

		void IVisitor4.Visit(DocumentEndEvent op)
		{
			throw new NotSupportedException();
		}

		void IVisitor4.Visit(TextItem2 op)
		{
			// Copies carry Credentials.Empty, not the source key.
			visited = new TextItem2(Credentials.Empty, op.GetLabel(), op.GetName(), op.GetArgument1(), op.GetArgument2(), op.GetArgument3(), op.GetBeginPosition(), op.GetEndPosition());
		}

		void IVisitor4.Visit(SequenceNode2 op)
		{
			visited = new SequenceNode2(Credentials.Empty, op.GetLabel(), op.IsHidden(), op.GetOwner(), op.GetBeginPosition(), op.GetEndPosition());
		}

		void IVisitor4.Visit(EndMarkerItem op)
		{
			visited = new EndMarkerItem(op.GetBeginPosition(), op.GetEndPosition());
		}

		void IVisitor4.Visit(PathItem op)
		{
			visited = new PathItem(Credentials.Empty, op.GetLabel(), op.GetSource(), op.GetTarget(), op.GetBeginPosition(), op.GetEndPosition());
		}

		void IVisitor4.Visit(MappingEndEvent op)
		{
			visited = new MappingEndEvent(op.GetBeginPosition(), op.GetEndPosition());
		}

		void IVisitor4.Visit(LabeledNode op)
		{
			throw new NotSupportedException();
		}
	}
}
