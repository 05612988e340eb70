/*
 * Holds a render settings object whose setters mostly store values as given, with range or content
 * checks only for opacity and the target. A static helper regroups the elements of a RegionLayout
 * into TextLineLayout3 lines in ordered passes. Two operator classes read arguments from an
 * ExecutionContext and invoke by name or report an error. The file also has an insertion-ordered
 * dictionary, a depth-first tree enumerator, a projection model over a direction vector, and a
 * token that records line, column and offset positions and slices its text lazily.
 */
using System;
using System.Drawing;

[global::System.Runtime.InteropServices.ComVisible(true)]
[global::ScopeAttribute(ElementKind.Class)]
internal class RenderSettings5 : PlotSurface
{
	/// <summary>
	/// A null target is allowed; ValidateTargets rejects only a non-null target whose name and path
	/// both lack text.
	/// </summary>
	private ResourceEntry8 target;

	private int position;

	private AlignmentKind5 alignment = AlignmentKind5.Center;

	private MarkerStyle marker;

	/// <summary>
	/// Starts at 95; SetOpacity keeps the value within 0 to 100.
	/// </summary>
	private int opacity = 95;

	private bool visible;

	private FontFlag mode;

	private TargetHolder4 layout = new TargetHolder4();

	private readonly NamedCollection history = new NamedCollection();

	private Context7 kind = Context7.Default;

	private bool isActive;

	private System.Drawing.Color tint = Color.Transparent;

	private SignatureInfo handler;

	private uint weight = 8u;

	private bool enabled;

	private AuthSession session;

	private StateKind state;

	/// <summary>
	/// SetSession is private, and the constructor is its only caller, so the session created here
	/// is the one GetSession returns for the whole life of the instance.
	/// </summary>
	public RenderSettings5()
	{
		SetState(StateKind.None);
		SetSession(new AuthSession());
	}

	public AuthSession GetSession()
	{
		return session;
	}

	private void SetSession(AuthSession value)
	{
		session = value;
	}

	public StateKind GetState()
	{
		return state;
	}

	public void SetState(StateKind value)
	{
		state = value;
	}

	/// <summary>
	/// Throws only when all three conditions hold. A null target passes, and so does a target with
	/// an empty name but a path that has text, because one of the two fields is enough.
	/// </summary>
	internal void ValidateTargets()
	{
		if (target != null && !DataHelpers.HasText(target.GetName()) && !DataHelpers.HasText(target.GetPath()))
		{
			throw new ArgumentException(StringDecoder2.GetString(1580250404));
		}
	}

	internal int GetPosition()
	{
		return position;
	}

	internal void SetPosition(int value)
	{
		position = value;
	}

	internal AlignmentKind5 GetAlignment()
	{
		return alignment;
	}

	internal void SetAlignment(AlignmentKind5 value)
	{
		alignment = value;
	}

	internal MarkerStyle GetMarker()
	{
		return marker;
	}

	internal void SetMarker(MarkerStyle value)
	{
		marker = value;
	}

	public int GetOpacity()
	{
		return opacity;
	}

	public void SetOpacity(int value)
	{
		// Both bounds are inclusive: 0 and 100 are stored, while -1 or 101 throw and leave the
		// previous opacity unchanged.
		if (value < 0 || value > 100)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580704460));
		}
		opacity = value;
	}

	internal bool GetVisible()
	{
		return visible;
	}

	internal void SetVisible(bool value)
	{
		visible = value;
	}

	internal FontFlag GetMode()
	{
		return mode;
	}

	internal void SetMode(FontFlag value)
	{
		mode = value;
	}

	internal TargetHolder4 GetLayout()
	{
		return layout;
	}

	internal void SetLayout(TargetHolder4 value)
	{
		layout = value;
	}

	/// <summary>
	/// Only Bold and Italic count as valid; every other FontFlag value returns false.
	/// </summary>
	internal bool HasValidMode()
	{
		switch (mode)
		{
			case FontFlag.Bold:
			case FontFlag.Italic:
				return true;
			default:
				return false;
		}
	}

	public ResourceEntry8 GetTarget()
	{
		return target;
	}

	public void SetTarget(ResourceEntry8 value)
	{
		target = value;
	}

	internal bool HasTarget()
	{
		return target != null;
	}

	internal System.Drawing.Color GetTint()
	{
		return tint;
	}

	internal void SetTint(System.Drawing.Color value)
	{
		tint = value;
	}

	internal bool GetIsActive()
	{
		return isActive;
	}

	internal void SetIsActive(bool value)
	{
		isActive = value;
	}

	internal SignatureInfo GetHandler()
	{
		return handler;
	}

	internal void SetHandler(SignatureInfo value)
	{
		handler = value;
	}

	/// <summary>
	/// The collection is readonly and has no setter, so callers change history by mutating the
	/// returned instance.
	/// </summary>
	internal NamedCollection GetHistory()
	{
		return history;
	}

	internal Context7 GetKind()
	{
		return kind;
	}

	internal void SetKind(Context7 value)
	{
		kind = value;
	}

	internal uint GetWeight()
	{
		return weight;
	}

	internal void SetWeight(uint value)
	{
		weight = value;
	}

	public bool GetEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}
}
internal sealed class LineSegmentMerger
{
	/// <summary>
	/// Relinks using the current measure context's line spacing as the scale, whereas
	/// ApplyScaledStyle uses the layout's own total length.
	/// </summary>
	internal static void ApplyDefaultStyle(RegionLayout layout)
	{
		ScriptLinker.RelinkWithScale(layout, TextMeasureContext.GetCurrent().GetLineSpacing());
	}

	internal static void ApplyScaledStyle(RegionLayout layout)
	{
		// A null layout is skipped here, so no scale is computed or applied.
		if (layout != null)
		{
			float scale = (float)layout.TotalLength();
			ScriptLinker.RelinkWithScale(layout, scale);
		}
	}

	/// <summary>
	/// Builds new content from the layout, appends it back into that same layout, and only then
	/// simplifies shapes, so the simplification also covers what was just appended.
	/// </summary>
	internal static void ResetLayout(RegionLayout layout)
	{
		LayoutBuilder3 builder = new LayoutBuilder3(layout);
		layout.AppendAll(builder.Build());
		GeometrySimplifier.SimplifyShapes(layout);
	}

	/// <summary>
	/// Runs its passes in a fixed order: trimming and group processing run only when refresh is
	/// enabled; pair splitting and wrapping run always; then a second bounded refresh loop runs;
	/// caption merging comes last, and only when alignment and mode are both 0 and keep-together is
	/// off.
	/// </summary>
	internal static void NormalizeLines(RegionLayout layout)
	{
		bool changed = false;
		TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
		if (settings.ShouldRefresh())
		{
			TrimLines(layout);
			int pass = 0;
			// Repeats while group processing reports a change, pruning empty groups after each
			// pass, for at most GetMaxDepth passes.
			while (pass < LayoutHelper2.GetMaxDepth() && LayoutHelper2.ProcessGroupsRoot(layout))
			{
				layout.PruneEmptyGroups();
				pass++;
			}
		}
		MergePairedGroups(layout);
		WrapUngroupedItems(layout);
		if (settings.ShouldRefresh())
		{
			int pass2 = 0;
			// The non-short-circuit | makes both ProcessRoot and ProcessGroupsRoot run on every
			// pass. The loop stops when neither reports a change or after GetMaxDepth passes.
			while (pass2 < LayoutHelper2.GetMaxDepth() && (changed | LayoutHelper2.ProcessRoot(layout) | LayoutHelper2.ProcessGroupsRoot(layout)))
			{
				pass2++;
			}
		}
		if (settings.GetAlignment() == 0 && settings.GetMode() == 0 && !settings.GetKeepTogether())
		{
			MergeCaptions(layout);
		}
	}

	/// <summary>
	/// Scans row by row from the given cursor for the next TextLineLayout3 and moves row and column
	/// onto it. A column past the end of its row jumps to column 0 of the next row; for example,
	/// column 3 in a three-element row becomes row+1, column 0. Callers must advance column
	/// themselves to get past a found line.
	/// </summary>
	private static TextLineLayout3 FindNextLine(RegionLayout layout, ref int row, ref int column)
	{
		if (row >= layout.RowCount())
		{
			return null;
		}
		if (column >= layout[row].CountElements())
		{
			row++;
			column = 0;
		}
		for (int i = row; i < layout.RowCount(); i++)
		{
			PathSegmentList segments = layout[i];
			for (int j = (i == row) ? column : 0; j < segments.CountElements(); j++)
			{
				if (segments[j] is TextLineLayout3 result)
				{
					row = i;
					column = j;
					return result;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Uses the same cursor contract as FindNextLine, but over the rows of a single line and
	/// looking for a ScriptedAtom.
	/// </summary>
	private static ScriptedAtom FindNextAtom(TextLineLayout3 line, ref int row, ref int column)
	{
		if (row >= line.RowCount())
		{
			return null;
		}
		if (column >= line[row].CountElements())
		{
			row++;
			column = 0;
		}
		for (int i = row; i < line.RowCount(); i++)
		{
			PathSegmentList segments = line[i];
			for (int j = column; j < segments.CountElements(); j++)
			{
				if (segments[j] is ScriptedAtom result)
				{
					row = i;
					column = j;
					return result;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// For every single-row line, takes the atoms in its first row and tries to attach each one to
	/// the first later line, below it, whose geometry fits. The column++ in the loop header moves
	/// the cursor past the line just handled.
	/// </summary>
	private static void MergeCaptions(RegionLayout layout)
	{
		if (layout == null)
		{
			return;
		}
		int row = 0;
		for (int column = 0; ; column++)
		{
			TextLineLayout3 line = FindNextLine(layout, ref row, ref column);
			if (line == null)
			{
				break;
			}
			if (line.RowCount() != 1)
			{
				continue;
			}
			int atomRow = 0;
			int atomColumn = 0;
			while (atomRow == 0)
			{
				ScriptedAtom atom = FindNextAtom(line, ref atomRow, ref atomColumn);
				if (atom == null)
				{
					break;
				}
				// The search for a host line begins on the row after the caption's line.
				int nextRow = row + 1;
				int nextColumn = 0;
				while (true)
				{
					TextLineLayout3 next = FindNextLine(layout, ref nextRow, ref nextColumn);
					if (next == null)
					{
						break;
					}
					// The gap runs from the atom's bottom to the candidate's top. For an atom 10
					// high with its bottom at 100, a candidate whose top is at 115 gives a gap of
					// 15, which exceeds 10 and ends the search for that atom.
					float gap = next.GetBounds2().Top - atom.GetBounds2().Bottom;
					if (gap > atom.GetBounds2().Height)
					{
						break;
					}
					// Accepts a host only if it has more than one row; overlaps the atom by less
					// than half the atom's height; has its left edge at or before the atom's left
					// edge, with the atom's left edge no further right than half of the host's
					// Left plus Right; has a width ratio in [0.5, 1.2), so a host 100 wide accepts
					// an atom 60 wide but not one 130 wide; and has a first vertical delta that
					// matches the Y offset within 0.5.
					if (next.RowCount() > 1 && gap > 0f - atom.GetBounds2().Height / 2f && !(atom.GetBounds2().Left < next.GetBounds2().Left) && !(atom.GetBounds2().Left > (next.GetBounds2().Left + next.GetBounds2().Right) / 2f) && !(atom.GetBounds2().Width / next.GetBounds2().Width < 0.5f) && !(atom.GetBounds2().Width / next.GetBounds2().Width >= 1.2f) && Math.Abs(next.GetVerticalDeltas()[0] - (next[0].GetLocation().Y - atom.GetLocation().Y)) <= 0.5)
					{
						// The atom moves to the first matching host only, and empty groups are
						// pruned on both sides after the move.
						next.AddElement(atom);
						next.PruneEmptyGroups();
						line.RemoveElement(atom);
						layout.PruneEmptyGroups();
						break;
					}
					nextColumn++;
				}
				atomColumn++;
			}
		}
	}

	/// <summary>
	/// For each line with exactly two rows, compares the vertical gap between the rows with the
	/// average score of neighbours found before it, or failing that after it in its row. If the gap
	/// is more than twice that average, the line is split: a gap of 30 against an average of 10
	/// gives 3, which splits. The line's parts go to detached and its slot is cleared. Returns true
	/// when anything was detached.
	/// </summary>
	internal static bool MergePairedGroups(RegionLayout layout)
	{
		if (layout == null)
		{
			return false;
		}
		RegionLayout detached = new RegionLayout();
		foreach (GridCursor item in layout)
		{
			TextLineLayout3 line = item.GetCurrent() as TextLineLayout3;
			bool split = false;
			if (line != null && line.RowCount() == 2)
			{
				float distance = (float)LayoutMath.VerticalGapBetween(line[0], line[1]);
				SortedItems previous = layout.ExtendPrevious(item, distance, 0f);
				split = !previous.IsEmpty() && distance / previous.AverageScore(line) > 2d;
				if (!split)
				{
					SortedItems next = layout.ExtendNextInRow(item, distance, 0f);
					split = !next.IsEmpty() && distance / next.AverageScore(line) > 2d;
				}
			}
			if (split)
			{
				foreach (GridCursor part in line)
				{
					detached.AddElement(part.GetCurrent());
				}
				item.ClearCurrent();
			}
		}
		// Detached parts are appended only after the loop, so the layout's membership is unchanged
		// while it is being enumerated.
		layout.AppendAll(detached);
		return !detached.IsEmptyGroup();
	}

	/// <summary>
	/// Walks each row from column 1. At every shape or atom, it gathers same-bottom neighbours on
	/// both sides into a span. Once the span stops growing, or the row ends, MoveToGroup wraps the
	/// span into a new line, and all such lines are appended to the layout after the scan.
	/// </summary>
	internal static bool TrimLines(RegionLayout layout)
	{
		if (layout == null)
		{
			return false;
		}
		bool result = false;
		RegionLayout collected = new RegionLayout();
		for (int i = 0; i < layout.RowCount(); i++)
		{
			PathSegmentList row = layout[i];
			SortedItems span = new SortedItems();
			bool ready = false;
			for (int j = 1; j < row.GetCount(); j++)
			{
				if (row[j] is ShapeElement3 || row[j] is ScriptedAtom)
				{
					// If the current element is not already part of the span, a new span is
					// started.
					if (!span.Contains(layout.ElementAt(i, j)))
					{
						span.ClearAll();
					}
					ready = true;
					// At column 1 only the left-side search runs. ready remains true only while
					// neither search changes the span, and the last column of a row forces it to
					// true.
					if (j != 1)
					{
						ready = FilterSpanCandidates(j, i, span, layout, true) & ready;
					}
					ready = FilterSpanCandidates(j, i, span, layout, false) & ready;
					ready = j == row.GetCount() - 1 | ready;
					// The current element is added only when a neighbour was found, so a single
					// isolated element never forms a group.
					if (!span.IsEmpty())
					{
						span.TryAdd(layout.ElementAt(i, j));
					}
				}
				if (ready && !span.IsEmpty())
				{
					MoveToGroup(span, collected, layout);
					span.ClearAll();
				}
			}
		}
		layout.AppendAll(collected);
		return result;
	}

	/// <summary>
	/// Finds the nearest elements on one side, drops wide text lines and any element whose bottom
	/// differs from the current element's bottom by 3 or more, and then adds the remaining elements
	/// to the span. Returns the negation of TryAdd's result.
	/// </summary>
	internal static bool FilterSpanCandidates(int column, int row, SortedItems span, RegionLayout layout, bool toRight)
	{
		if (layout == null)
		{
			return false;
		}
		SortedItems candidates = (toRight ? layout.FindNearestRight(layout.ElementAt(row, column), 0f, 1f) : layout.FindNearestLeft(layout.ElementAt(row, column), 0f, 1f));
		// Iterating backwards lets RemoveAtIndex run without shifting entries that have not yet
		// been visited.
		for (int index = candidates.ItemCount() - 1; index >= 0; index--)
		{
			if (candidates[index].GetCurrent() is TextLineLayout3 && LayoutMath.IsWide(candidates[index].GetCurrent()))
			{
				candidates.RemoveAtIndex(index);
			}
		}
		PathNode2 current = layout.ElementAt(row, column).GetCurrent();
		for (int index2 = candidates.ItemCount() - 1; index2 >= 0; index2--)
		{
			PathNode2 other = candidates[index2].GetCurrent();
			// Bottoms of 100 and 102.5 differ by 2.5, so the candidate is kept; bottoms of 100 and
			// 103 differ by 3, so it is removed.
			if (Math.Abs(current.GetBounds2().Bottom - other.GetBounds2().Bottom) >= 3f)
			{
				candidates.RemoveAtIndex(index2);
			}
		}
		return !span.TryAdd(candidates);
	}

	/// <summary>
	/// Looks at the elements that overlap the span's union bounds and are not in the span. If any
	/// of them is a wide text line, it returns and leaves the span where it is. Otherwise it moves
	/// every span item into one new line, clears their slots, and adds that line to target.
	/// </summary>
	internal static void MoveToGroup(SortedItems span, RegionLayout target, RegionLayout layout)
	{
		if (span == null || layout == null)
		{
			return;
		}
		SortedItems overlapping = layout.SelectIntersecting(span.GetUnionBounds());
		if (overlapping == null)
		{
			return;
		}
		overlapping.Remove(span);
		foreach (GridCursor item in overlapping)
		{
			if (item.GetCurrent() is TextLineLayout3 && LayoutMath.IsWide(item.GetCurrent()))
			{
				return;
			}
		}
		TextLineLayout3 line = new TextLineLayout3();
		foreach (GridCursor item2 in span)
		{
			line.AddElement(item2.GetCurrent());
			item2.ClearCurrent();
		}
		target.AddElement(line);
	}

	/// <summary>
	/// Replaces each slot that is neither a text line nor a ShapeSequence with a one-element line,
	/// prepared before it is stored back in place.
	/// </summary>
	internal static void WrapUngroupedItems(RegionLayout layout)
	{
		if (layout == null)
		{
			return;
		}
		foreach (GridCursor item in layout)
		{
			if (item.GetCurrent() is TextLineLayout3)
			{
				continue;
			}
			if (!(item.GetCurrent() is ShapeSequence))
			{
				TextLineLayout3 line = new TextLineLayout3();
				line.AddElement(item.GetCurrent());
				line.PrepareItems();
				item.SetCurrent(line);
			}
		}
	}
}
[Serializable]
internal sealed class SerializationGuard : OperatorSet
{
	private bool initialized = false;

	/// <summary>
	/// The normal constructor limits allowedTypes to ProtocolMessage. The serialization constructor
	/// below runs no such setup.
	/// </summary>
	public SerializationGuard()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}

	public SerializationGuard(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581231323);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[1] { typeof(ProtocolMessage) };
	}

	/// <summary>
	/// Takes the name from the top of the context. For an array node, the name is its first
	/// element's summary and the arguments are all its elements. For a string literal, the name is
	/// its summary and there are no arguments. Otherwise a fixed name is used. A failed invocation
	/// sends an error, and the method returns true on every path.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		string name;
		ProtocolMessage[] arguments;
		if (context.PeekIs(typeof(ArrayNode)))
		{
			PayloadNode2 payload = context.PeekOpn();
			name = payload.GetElement(0).GetSummary();
			arguments = payload.ToElementArray();
		}
		else if (context.PeekIs(typeof(StringLiteral)))
		{
			name = context.PeekIxt().GetSummary();
			arguments = null;
		}
		else
		{
			name = StringDecoder2.GetString(1580222071);
			arguments = null;
		}
		if (!context.GetCurrentScope().TryInvoke(name, arguments))
		{
			ProtocolMessage.SendError(context, new TypeTokenTwo());
		}
		return true;
	}
}
[Serializable]
internal sealed class DefaultSerializationCheck : NodeRegistry
{
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580221237);
	}

	/// <summary>
	/// Every call sends the same error and returns true.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		ProtocolMessage.SendError(context, new TypeTokenTwo());
		return true;
	}
}
[Serializable]
internal sealed class OrderedMap<T0, T1> : System.Collections.Generic.Dictionary<T0, T1>
{
	/// <summary>
	/// Records keys in the order they were first inserted; assigning to an existing key keeps that
	/// key's position.
	/// </summary>
	private System.Collections.Generic.List<T0> keys = new System.Collections.Generic.List<T0>();

	public OrderedMap()
	{
	}

	public OrderedMap(int capacity)
		: base(capacity)
	{
	}

	public OrderedMap(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context)
	{
		// Restores the order list from the entry that GetObjectData writes under the same decoded
		// name.
		keys = (System.Collections.Generic.List<T0>)info.GetValue(StringDecoder2.GetString(1580225753), typeof(System.Collections.Generic.List<T0>));
	}

	/// <summary>
	/// Appends the key only when it is new, so setting a, then b, then a again leaves the list as
	/// a, b. These members hide the Dictionary members rather than overriding them, so calls made
	/// through a Dictionary reference do not update keys.
	/// </summary>
	public new T1 this[T0 key]
	{
		get
		{
			return base[key];
		}
		set
		{
			if (!base.ContainsKey(key))
			{
				keys.Add(key);
			}
			base[key] = value;
		}
	}

	/// <summary>
	/// Returns the live list itself, so a change a caller makes to it changes the map's order.
	/// </summary>
	public System.Collections.Generic.ICollection<T0> GetKeys()
	{
		return keys;
	}

	/// <summary>
	/// Unlike Dictionary.Add, a duplicate key overwrites the existing value instead of throwing.
	/// </summary>
	public new void Add(T0 key, T1 value)
	{
		this[key] = value;
	}

	public void Add(System.Collections.Generic.KeyValuePair<T0, T1> pair)
	{
		this[pair.Key] = pair.Value;
	}

	public void ClearAll()
	{
		keys.Clear();
		Clear();
	}

	/// <summary>
	/// The list is touched only after the base removal succeeds, so a missing key leaves both the
	/// dictionary and the list as they were.
	/// </summary>
	public bool RemoveKey(T0 key)
	{
		if (!base.Remove(key))
		{
			return false;
		}
		keys.Remove(key);
		return true;
	}

	public bool RemoveKey(global::System.Collections.Generic.KeyValuePair<T0, T1> pair)
	{
		return RemoveKey(pair.Key);
	}

	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		base.GetObjectData(info, context);
		info.AddValue(StringDecoder2.GetString(1580225753), keys, typeof(System.Collections.Generic.List<T0>));
	}

	public void Observe(T0 key)
	{
	}
}
/// <summary>
/// Walks the tree depth first and yields only empty nodes, plus a null for each terminal node. For
/// a root R with an empty child A and a terminal child B, it yields A and then null.
/// </summary>
internal sealed class TreeEnumerator : System.Collections.Generic.IEnumerator<IElementNode>, System.Collections.IEnumerator, System.IDisposable
{
	private sealed class PathEntry
	{
		public IElementNode Node;

		public int Index;

		public PathEntry(IElementNode node, int index)
		{
			Node = node;
			Index = index;
		}
	}

	private IElementNode current;

	/// <summary>
	/// Holds the position of current within its parent's children, and is stored in each PathEntry
	/// when current is pushed.
	/// </summary>
	private int childIndex;

	private readonly System.Collections.Generic.Stack<PathEntry> stack;

	private readonly System.Collections.Generic.LinkedList<IElementNode> pending;

	private readonly IElementNode root;

	internal TreeEnumerator(IElementNode start)
	{
		current = start;
		stack = new System.Collections.Generic.Stack<PathEntry>();
		pending = new System.Collections.Generic.LinkedList<IElementNode>();
		root = start;
	}

	/// <summary>
	/// A node whose IsEmpty call throws counts as terminal; otherwise a node is terminal when its
	/// contents equal Terminal.
	/// </summary>
	private bool IsTerminal()
	{
		try
		{
			current.IsEmpty();
		}
		catch (Exception)
		{
			return true;
		}
		return current.GetContents() == ContentBlock2.Terminal;
	}

	/// <summary>
	/// First drops the item returned last time. It then descends through first children, pushing
	/// path entries, and pops when it reaches a dead end. A popped null or empty entry is queued.
	/// The walk then unwinds past entries that were last children and moves to the next sibling,
	/// stopping as soon as something has been queued.
	/// </summary>
	public bool MoveNext()
	{
		if (pending.Count > 0)
		{
			pending.RemoveFirst();
		}
		if (pending.Count <= 0)
		{
			while (current != null || stack.Count != 0)
			{
				if (current != null)
				{
					if (IsTerminal())
					{
						stack.Push(new PathEntry(null, childIndex));
						current = null;
						childIndex = 0;
						continue;
					}
					stack.Push(new PathEntry(current, childIndex));
					childIndex = 0;
					if (!current.IsEmpty())
					{
						if (current.GetContents() != ContentBlock2.Terminal && current.GetChildren().Count >= 1)
						{
							current = current.GetChildren()[0];
							continue;
						}
					}
					current = null;
					continue;
				}
				PathEntry entry = stack.Pop();
				if (entry.Node == null || entry.Node.IsEmpty())
				{
					pending.AddLast(entry.Node);
				}
				// Unwinding stops at an entry that still has a later sibling; when the stack
				// empties, current stays null and the walk ends.
				while (stack.Count != 0 && entry.Index == stack.Peek().Node.GetChildren().Count - 1)
				{
					entry = stack.Pop();
				}
				if (stack.Count != 0)
				{
					current = stack.Peek().Node.GetChildren()[entry.Index + 1];
					childIndex = entry.Index + 1;
				}
				if (pending.Count > 0)
				{
					break;
				}
			}
		}
		return pending.Count > 0;
	}

	public void Reset()
	{
		current = root;
		childIndex = 0;
		stack.Clear();
		pending.Clear();
	}

	/// <summary>
	/// Before the first MoveNext, and after it returns false, Current is null.
	/// </summary>
	public IElementNode Current
	{
		get
		{
			if (pending.First != null)
			{
				return pending.First.Value;
			}
			return null;
		}
	}

	object global::System.Collections.IEnumerator.Current
	{
		get
		{
			return Current;
		}
	}

	public void Dispose()
	{
	}
}
internal sealed class VectorForceModel : MathOperationBase
{
	private Direction6 direction;

	private double length;

	public VectorForceModel(Direction6 value)
	{
		direction = value;
		// The Euclidean norm of the direction, so (3, 4) gives 5. A zero direction gives 0, and
		// Compute then yields NaN or infinity under double arithmetic.
		length = Math.Sqrt(direction.DirectionX() * direction.DirectionX() + direction.DirectionY() * direction.DirectionY());
	}

	/// <summary>
	/// Returns the scalar projection of (x, y) onto the direction: (6, 8) on (3, 4) gives (18 + 32)
	/// / 5 = 10.
	/// </summary>
	public override double Compute(double x, double y)
	{
		return (x * direction.DirectionX() + y * direction.DirectionY()) / length;
	}

	/// <summary>
	/// The direction is not normalized here, so with (3, 4) and an amount of 2 the point shifts by
	/// (6, 8). The point is then flagged as both updated and touched.
	/// </summary>
	public override void Apply(OutlineData data, int index, double amount)
	{
		double deltaX = direction.DirectionX() * amount;
		double deltaY = direction.DirectionY() * amount;
		data.offsetX[index] += deltaX;
		data.offsetY[index] += deltaY;
		data.updated[index] = true;
		data.touched[index] = true;
	}
}
internal sealed class SourceSpan : Token2
{
	protected internal int line;

	protected internal int column;

	/// <summary>
	/// Remains -1 unless it is set explicitly or copied from a token.
	/// </summary>
	protected internal int endLine = -1;

	protected internal int index;

	/// <summary>
	/// Not serialized, so after deserialization GetText can return only text that was already
	/// cached.
	/// </summary>
	[NonSerialized]
	protected internal ICounterSet source;

	protected internal string text;

	protected internal int startLine = -1;

	protected internal int startOffset;

	protected internal int endOffset;

	public SourceSpan(int lineValue)
	{
		line = lineValue;
	}

	public SourceSpan(ICounterSet sourceValue, int lineValue, int indexValue, int startOffsetValue, int endOffsetValue)
	{
		source = sourceValue;
		line = lineValue;
		index = indexValue;
		startOffset = startOffsetValue;
		endOffset = endOffsetValue;
	}

	public SourceSpan(int lineValue, string textValue)
	{
		line = lineValue;
		index = 0;
		text = textValue;
	}

	/// <summary>
	/// Offsets are copied only from another SourceSpan; any other token leaves both offsets at 0.
	/// </summary>
	public SourceSpan(Token2 token)
	{
		text = token.GetText();
		line = token.GetLine();
		column = token.GetColumn();
		startLine = token.GetStartLine();
		endLine = token.GetEndLine();
		index = token.GetIndex();
		if (token is SourceSpan span)
		{
			startOffset = span.startOffset;
			endOffset = span.endOffset;
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetLine()
	{
		return line;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetLine(int value)
	{
		line = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetColumn()
	{
		return column;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetColumn(int value)
	{
		column = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetEndLine()
	{
		return endLine;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetEndLine(int value)
	{
		endLine = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetIndex()
	{
		return index;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetIndex(int value)
	{
		index = value;
	}

	internal int GetStartOffset()
	{
		return startOffset;
	}

	internal void SetStartOffset(int value)
	{
		startOffset = value;
	}

	internal int GetEndOffset()
	{
		return endOffset;
	}

	internal void SetEndOffset(int value)
	{
		endOffset = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetStartLine()
	{
		return startLine;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetStartLine(int value)
	{
		startLine = value;
	}

	internal ICounterSet GetSource()
	{
		return source;
	}

	internal void SetSource(ICounterSet value)
	{
		source = value;
	}

	/// <summary>
	/// Text that is already set wins. Otherwise the text is sliced from the source between the two
	/// offsets and cached. With neither text nor a source, it returns null.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public string GetText()
	{
		if (text != null)
		{
			return text;
		}
		if (source == null)
		{
			return null;
		}
		text = source.Slice(startOffset, endOffset);
		return text;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetText(string value)
	{
		text = value;
	}

	/// <summary>
	/// The index part appears only when the index is positive. Text passes through three
	/// replacements, and a null text is shown as a fixed placeholder, followed by start line,
	/// offsets, line, index, column and end line.
	/// </summary>
	public override string ToString()
	{
		string indexText = string.Empty;
		if (index > 0)
		{
			indexText = StringDecoder2.GetString(1580709136) + index;
		}
		string shown = GetText();
		if (shown != null)
		{
			shown = shown.Replace(StringDecoder2.GetString(1580706464), StringDecoder2.GetString(1580706488));
			shown = shown.Replace(StringDecoder2.GetString(1580706482), StringDecoder2.GetString(1580709194));
			shown = shown.Replace(StringDecoder2.GetString(1580709212), StringDecoder2.GetString(1580709204));
		}
		else
		{
			shown = StringDecoder2.GetString(1580709152);
		}
		return StringDecoder2.GetString(1580709168) + GetStartLine() + StringDecoder2.GetString(1580709144) + startOffset + StringDecoder2.GetString(1580706436) + endOffset + StringDecoder2.GetString(1580709108) + shown + StringDecoder2.GetString(1580709314) + line + StringDecoder2.GetString(1580706472) + indexText + StringDecoder2.GetString(1580709144) + column + StringDecoder2.GetString(1580706436) + GetEndLine() + StringDecoder2.GetString(1580709332);
	}
}
