using System.Collections.Generic;

/// <summary>
/// Walks nodes in order and rebuilds their group and builder ancestry as fresh copies. A group
/// whose children end up split gets one copy per run, with the edge properties trimmed.
/// </summary>
internal sealed class GraphFlattener {
	                                    List<CounterNode> items;

System.Collections.Generic.List<CounterNode>                    result;
	                                    int lastOrder;

CommandBuilder lastBuilder;

	                                    CommandBuilder currentBuilder;

Stack<ChildGroup> openGroups;

Stack<ChildGroup> groupCopies;

private Dictionary<ChildGroup, int>                            groupCounts = new Dictionary<ChildGroup, int>();

	internal GraphFlattener(List<CounterNode> _people) {
		this.items = _people;
		this.result = new System.Collections.Generic.List<CounterNode>();
		this.lastOrder = -1;
		this.openGroups = new Stack<ChildGroup>();
		this.groupCopies = new Stack<ChildGroup>();
	}

	/// <summary>
	/// A null item list yields an empty result. Finish still runs to flush any open builder and
	/// groups.
	/// </summary>
	internal List<CounterNode>                                              Flatten() {
		CounterNode node = default(CounterNode);
		if (this.items != null) {
			foreach (CounterNode current in this.items) {
				node = current;
				this.Process(node);
			}
		}
		this.Finish();
		return this.result;
	}

	private void                                                    Process(CounterNode                    a) {
		this.Process(GraphFlattener.GetGroupAncestors(a), GraphFlattener.FindBuilder(a), a);
	}

	private void                                                    Process(System.Collections.Generic.List<ChildGroup> a, CommandBuilder b, CounterNode c) {
		// Consecutive nodes under the same current builder are skipped here. They were already
		// attached when the builder was first placed.
		if (this.currentBuilder == null || b != this.currentBuilder) {
			this.CloseBuilderIfNeeded(b, c);
			this.UnwindIfNeeded(a, b);
			this.Place(a, b, c);
		}
	}

	private bool                                                    ShouldCloseBuilder(CommandBuilder a, CounterNode b) {
		if (this.lastBuilder != null) {
			CommandBuilder builder = a;
			// This is a one-shot check: any builder other than the last one forces a close.
			while (builder != this.lastBuilder) {
				return true;
			}
		}
		return this.lastOrder != -1 && b.GetOrder() != this.lastOrder;
	}

	private void                                                    CloseBuilder() {
		this.CloseBuilder(null);
	}

	private void                                                    CloseBuilder(CommandBuilder a) {
		if (this.currentBuilder != null) {
			GraphFlattener.AdjustWidth(this.currentBuilder);
			// The closed builder goes to the innermost open group copy. When no group is open, it
			// goes to the top-level result.
			if (this.groupCopies.Count != 0) {
				this.groupCopies.Peek().OnAttached(this.currentBuilder);
			}
			else {
				this.result.Add(this.currentBuilder);
			}
		}
		this.currentBuilder = null;
	}

	private void                                                    CloseBuilderIfNeeded(CommandBuilder                    a, CounterNode                    b) {
		if (this.ShouldCloseBuilder(a, b)) {
			this.CloseBuilder(a);
		}
	}

	private bool                                                    ShouldUnwind(List<ChildGroup> 				a, CommandBuilder                    b) {
		if (a == null || a.Count == 0) {
			return this.openGroups.Count != 0;
		}
		// Unwind only when the nearest group differs from the top open group and is not its child.
		return this.openGroups.Count != 0 && a[0] != this.openGroups.Peek() && !GraphFlattener.IsParentOf(a[0], this.openGroups.Peek());
	}

	private void                                                    Unwind() {
		this.Unwind(null, null);
	}

	private void                                                    Unwind(List<ChildGroup>                a, CommandBuilder                    b) {
		if (a != null && a.Count != 0) {
			ICursor2<ChildGroup> cursor = new ListCursor3<ChildGroup>(a);

			while (cursor.MoveNext()) {
				ChildGroup group = cursor.Next();
				ChildGroup top = (this.openGroups.Count == 0) ? null : this.openGroups.Peek();
				if (top != null) {
					// The loop stops as soon as the chain meets the top open group. Groups below
					// it stay open for the current node.
					if (group == top) {
						return;
					}
					this.openGroups.Pop();
					ChildGroup copy = this.groupCopies.Pop();
					if (this.groupCopies.Count == 0) {
						this.result.Add(copy);
					}
					else {
						this.groupCopies.Peek().OnAttached(copy);
					}
					if (this.openGroups.Count != 0 && this.openGroups.Peek() == group) {
						return;
					}
				}
			}
			return;
		}
		// With no chain, every open group is closed innermost first. Each copy is attached to its
		// parent copy, or added to the result at the outer level.
		while (this.groupCopies.Count != 0) {
			this.openGroups.Pop();
			ChildGroup copy = this.groupCopies.Pop();
			if (this.groupCopies.Count == 0) {
				this.result.Add(copy);
			}
			else {
				this.groupCopies.Peek().OnAttached(copy);
			}
		}
	}

	private void                                                    UnwindIfNeeded(List<ChildGroup> 				a, CommandBuilder                    b) {
		if (this.ShouldUnwind(a, b)) {
			this.Unwind(a, b);
		}
	}

	private void                                                    Finish() {
		this.CloseBuilder();
		this.Unwind();
	}

	private void                                                    Place(List<ChildGroup>                a, CommandBuilder                    b, CounterNode                    c) {
		// A node already covered by a placed result entry, or one of its ancestors, is not placed
		// again. Instead it only ends the current builder run.
		if (!this.IsAlreadyPlaced(c)) {
			if (a != null && a.Count != 0) {
				this.OpenGroups(a);
			}
			if (b != null) {
				this.AddToBuilder(b, c);
			}
			else {
				this.AddToCurrent(c);
			}
			this.lastOrder = c.GetOrder();
			this.lastBuilder = b;
		}
		else {
			if (this.currentBuilder != null) {
				this.CloseBuilder();
				this.lastBuilder = null;
			}
			this.lastBuilder = null;
		}
	}

	private bool                                                    IsAlreadyPlaced(CounterNode                    a) {
		foreach (CounterNode placed in this.result) {
			if (a.IsSelfOrAncestor(placed)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The ancestor list runs from nearest to farthest. It stops at the first group already open,
	/// then pushes outer groups first so the nearest group ends up on top.
	/// </summary>
	private void                                                    OpenGroups(List<ChildGroup> 				a) {
		ChildGroup group = default(ChildGroup);
		List<ChildGroup> list = new List<ChildGroup>();
		foreach (ChildGroup current in a) {
			group = current;
			if (this.openGroups.Contains(group)) {
				break;
			}
			list.Insert(0, group);
			// Counts how many times each group is opened. This count decides which split part its
			// next copy represents.
			if (this.groupCounts.ContainsKey(group)) {
				this.groupCounts[group] = this.groupCounts[group] + 1;
			}
			else {
				this.groupCounts.Add(group, 1);
			}
		}
		foreach (ChildGroup current2 in list) {
			this.openGroups.Push(current2);
			this.groupCopies.Push(GraphFlattener.CloneGroup(current2, this.GetSplitPart(current2)));
		}
	}

	private GraphFlattener.SplitPart                                                 GetSplitPart(ChildGroup a) {
        // With several children, the first opening is First, and the opening whose count equals
        // the child count is Last. For example, with 3 children the counts 1, 2, 3 give First,
        // Middle, Last.
        if (a.children.Count == 1) {
            return GraphFlattener.SplitPart.Whole;
		} else {
			int @int = this.groupCounts[a];
			if (@int == 1) {
				return GraphFlattener.SplitPart.First;
		} else if (@int == a.children.Count) {
			return GraphFlattener.SplitPart.Last;
		} else {
			return GraphFlattener.SplitPart.Middle;
		}
	}
	}

	private void AddToBuilder(CommandBuilder a,CounterNode b) {
		// A NamedNode4 builder is used as it is, not copied. Nothing is attached to it through
		// this path.
		if (a is NamedNode4) {
			this.currentBuilder = a;
			return;
		}
		if (this.currentBuilder == null) {
			this.currentBuilder = GraphFlattener.CloneBuilder(a);
		}
		this.currentBuilder.OnAttached(b);
	}

	private void AddToCurrent(CounterNode a) {
		if (this.groupCopies.Count != 0) {
			this.groupCopies.Peek().OnAttached(a);
		}
		else {
			this.result.Add(a);
		}
	}

	private static ChildGroup       CloneGroup(ChildGroup a,GraphFlattener.SplitPart b) {
		if (a is LayoutItem) {
			return GraphFlattener.CloneLayoutItem((LayoutItem)a, b);
		}
		if (a is RepeatedSegmentList) {
			return GraphFlattener.CloneSegmentList((RepeatedSegmentList)a, b);
		}
		return GraphFlattener.CloneChildGroup(a, b);
	}

	private static ChildGroup       CloneLayoutItem(LayoutItem a,GraphFlattener.SplitPart b) {
		LayoutItem item = new LayoutItem();
		if (a != null) {
			GraphFlattener.CopyGroupSettings(item, a, b);
			GraphFlattener.CopyTarget(item, a);
		}
		return item;
	}

	private static void CopyTarget(LayoutItem a,LayoutItem b) {
		NameWatcher watcher = b.GetTarget();
		if (watcher != null) {
			string[] array = watcher.Names();
			if (array.Length != 0) {
				NameWatcher copy = new NameWatcher(array[0], a);
				a.SetTarget(copy);
				// The copy watches only the first name. It is registered as a dependent so it
				// follows changes to the source target.
				watcher.AddDependent(copy);
			}
		}
	}

	private static ChildGroup CloneSegmentList(RepeatedSegmentList a,GraphFlattener.SplitPart b) {
		RepeatedSegmentList list = new RepeatedSegmentList();
		if (a != null) {
			GraphFlattener.CopyGroupSettings(list, a, b);
			GraphFlattener.CopySegmentSettings(list, a);
		}
		return list;
	}

	private static void CopySegmentSettings(RepeatedSegmentList a,RepeatedSegmentList b) {
		a.SetWidth(b.GetWidth());
		a.SetSegmentLength(b.GetSegmentLength());
	}

	private static ChildGroup CloneChildGroup(ChildGroup a,GraphFlattener.SplitPart b) {
		ChildGroup group = new ChildGroup();
		if (a != null) {
			GraphFlattener.CopyGroupSettings(group, a, b);
		}
		return group;
	}

	private static void CopyGroupSettings(ChildGroup a,ChildGroup b,GraphFlattener.SplitPart c) {
		a.SetProperties(b.GetProperties2());
		// First clears slots 16, 20 and 28, Last clears slots 15, 19 and 27, and Middle clears all
		// six. Whole keeps them all.
		switch (c) {
		default:
			break;
		case GraphFlattener.SplitPart.First:
			a.SetProperty(TypeRegistry5.Slot16, null);
			a.SetProperty(TypeRegistry5.Slot20, null);
			a.SetProperty(TypeRegistry5.Slot28, null);
			break;
		case GraphFlattener.SplitPart.Middle:
			a.SetProperty(TypeRegistry5.Slot20, null);
			a.SetProperty(TypeRegistry5.Slot19, null);
			a.SetProperty(TypeRegistry5.Slot16, null);
			a.SetProperty(TypeRegistry5.Slot15, null);
			a.SetProperty(TypeRegistry5.Slot28, null);
			a.SetProperty(TypeRegistry5.Slot27, null);
			break;
		case GraphFlattener.SplitPart.Last:
			a.SetProperty(TypeRegistry5.Slot15, null);
			a.SetProperty(TypeRegistry5.Slot19, null);
			a.SetProperty(TypeRegistry5.Slot27, null);
			break;
		}
		a.SetHeight(b.GetHeight());
		a.SetLevel(b.GetLevel());
	}

	private static CommandBuilder CloneBuilder(CommandBuilder a) {
		CommandBuilder builder = new CommandBuilder();
		if (a != null) {
			builder.SetProperties(a.GetProperties2());
			builder.SetHeight(a.GetHeight());
			builder.SetLevel(a.GetLevel());
			builder.SetSpacing(a.GetSpacing());
			builder.SetPosition(a.GetPosition());
			builder.SetExtent(a.GetExtent());
		}
		return builder;
	}

	/// <summary>
	/// Widens the builder by its position value for each visible Glyph child. For example, 3 glyphs
	/// with a position of 2 add 6.
	/// </summary>
	private static void AdjustWidth(CommandBuilder a) {
		CounterNode child = default(CounterNode);
		int num = 0;
		foreach (CounterNode current in a.GetChildren()) {
			child = current;
			if (child is Glyph && ((Glyph)child).IsVisible()) {
				num++;
			}
		}
		if (num > 0) {
			a.SetWidth(a.GetWidth() + num * a.GetPosition());
		}
	}

	/// <summary>
	/// Climbs the parents until it finds a CommandBuilder. It returns null if it reaches a parent
	/// that is not a CounterNode first.
	/// </summary>
	private static CommandBuilder FindBuilder(CounterNode a) {
		CommandBuilder builder = null;
		while (builder == null) {
			if (a is CommandBuilder) {
				builder = (CommandBuilder)a;
			}
			else {
				LayoutBox7 parent = a.GetParent();
				if (!(parent is CounterNode)) {
					break;
				}
				a = (CounterNode)parent;
			}
		}
		return builder;
	}

	/// <summary>
	/// Collects group ancestors from nearest to farthest, skipping builders. It stops at the first
	/// parent that is not a CounterNode.
	/// </summary>
	private static System.Collections.Generic.List<ChildGroup> GetGroupAncestors(CounterNode                    a) {
		System.Collections.Generic.List<ChildGroup> list = new System.Collections.Generic.List<ChildGroup>();
		LayoutBox7 parent = a.GetParent();
		while (parent != null) {
			if (!(parent is CounterNode)) {
				break;
			}
			if (parent is ChildGroup && !(parent is CommandBuilder)) {
				list.Add((ChildGroup)parent);
			}
			parent = ((CounterNode)parent).GetParent();
		}
		return list;
	}

	private static bool IsParentOf(ChildGroup a,ChildGroup b) {
		return a.GetParent() == b;
	}

	private enum SplitPart {
		First,
		Last,
		Middle,
		Whole
	}
}
