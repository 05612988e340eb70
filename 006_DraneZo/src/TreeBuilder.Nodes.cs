/*
 * Builds a tree of TreeNode layers from a page's node graph and orders child layers by a Depth
 * taken from each element's style owner. Build makes a RootNode, adds a node for each page child
 * after the first, then adds the first child as the leading node, and finally sets the element to
 * a position-ordered copy of the page. CreateNode runs an element through NodeBuilderState, whose
 * Visit decides for each node whether it splits off into a child layer, becomes a floating wrapper
 * or stays inline, and records markers and grouped nodes. The collected lists then feed the
 * private constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class TreeBuilder
{
	internal partial class TreeNode
	{
		public List<INode> Entries;

		public List<TreeNode> PrecedingNodes;

		public List<TreeNode> NegativeNodes;

		public List<TreeNode> NeutralNodes;

		public List<TreeNode> PositiveNodes;

		public List<INode> Remainder;

		/// <summary>
		/// 0 when the style owner is the default; otherwise the owner cast to int. The sign of
		/// Depth decides which child list a node joins.
		/// </summary>
		public long Depth;

		private INode element;

		public TreeNode()
		{
			Entries = new List<INode>();
			PrecedingNodes = new List<TreeNode>();
			NegativeNodes = new List<TreeNode>();
			NeutralNodes = new List<TreeNode>();
			PositiveNodes = new List<TreeNode>();
			Remainder = new List<INode>();
		}

		private TreeNode(INode obj, IEnumerable<TreeNode> children, List<INode> fillerXObjects, List<TreeNode> hiddenLayouts, List<INode> hiddenText)
		{
			SetElement(obj);
			Entries = fillerXObjects;
			PrecedingNodes = hiddenLayouts;
			NegativeNodes = new List<TreeNode>();
			NeutralNodes = new List<TreeNode>();
			PositiveNodes = new List<TreeNode>();
			Remainder = new List<INode>();
			Remainder = hiddenText;
			// Children with negative or positive Depth are inserted in depth order, while
			// zero-depth children keep their arrival order.
			foreach (TreeNode child in children)
			{
				if (child.Depth < 0)
				{
					InsertSorted(NegativeNodes, child);
				}
				else if (child.Depth == 0)
				{
					NeutralNodes.Add(child);
				}
				else
				{
					InsertSorted(PositiveNodes, child);
				}
			}
			IOwner owner = obj.GetStyle().GetOwner();
			Depth = owner.IsDefault() ? 0L : (int)(object)owner;
		}

		public void SetElement(INode obj)
		{
			element = obj;
			IOwner owner = GetElement().GetStyle().GetOwner();
			Depth = owner.IsDefault() ? 0L : (int)(object)owner;
		}

		/// <summary>
		/// True only when all six lists are empty; the element itself is not counted.
		/// </summary>
		public bool IsEmpty()
		{
			return Entries.Count + PrecedingNodes.Count + NegativeNodes.Count + NeutralNodes.Count + PositiveNodes.Count + Remainder.Count == 0;
		}

		/// <summary>
		/// With insertAtEnd set, the node is appended without regard to depth; otherwise nonzero
		/// depths go through InsertSorted. Zero-depth nodes are appended either way.
		/// </summary>
		public void AddNode(TreeNode lay, bool insertAtEnd)
		{
			if (lay.Depth < 0)
			{
				if (insertAtEnd)
				{
					NegativeNodes.Insert(NegativeNodes.Count, lay);
				}
				else
				{
					InsertSorted(NegativeNodes, lay);
				}
				return;
			}
			if (lay.Depth == 0)
			{
				if (insertAtEnd)
				{
					NeutralNodes.Insert(NeutralNodes.Count, lay);
				}
				else
				{
					NeutralNodes.Add(lay);
				}
				return;
			}
			if (insertAtEnd)
			{
				PositiveNodes.Insert(PositiveNodes.Count, lay);
			}
			else
			{
				InsertSorted(PositiveNodes, lay);
			}
		}

		private static void InsertSorted(List<TreeNode> layouts, TreeNode newLayout)
		{
			// The comparison never returns 0, so the search cannot report a match and returns the
			// bitwise complement of an insertion point, for example ~(-3) = 2.
			Func<TreeNode, TreeNode, int> comparison = (TreeNode i1, TreeNode i2) =>
			{
				if (i1.Depth <= i2.Depth)
				{
					return -1;
				}
				return 1;
			};
			int num = ListSearch.BinarySearch(layouts, newLayout, comparison);
			if (num < 0)
			{
				num = ~num;
			}
			layouts.Insert(num, newLayout);
		}

		public static RootNode Build(PageNode page, int nestingLevel)
		{
			RootNode root = new RootNode();
			// The first child is skipped here and added afterwards as the leading node, so the
			// page must have at least one child.
			foreach (INode item in page.GetChildren().Skip(1))
			{
				root.AddNode(CreateNode(item, nestingLevel, null, false), false);
			}
			root.AddLeading(CreateNode(page.GetChildren()[0], nestingLevel, null, false));
			// Set last, after every child layer has been added.
			root.SetElement(page.CreateCopy(new NodeOrdering.PositionComparer(), true, true));
			return root;
		}

		public static TreeNode CreateNode(INode obj, int nestingLevel, List<TreeNode> layoutList, bool addToEnd)
		{
			NodeBuilderState state = new NodeBuilderState();
			state.Siblings = layoutList;
			state.Level = nestingLevel;
			state.Transparent = addToEnd;
			state.Deferred = new List<TreeNode>();
			// Without a caller-supplied list, split-off nodes collect in this node's own Deferred
			// list and become its children.
			if (state.Siblings == null)
			{
				state.Siblings = state.Deferred;
			}
			state.Markers = new List<INode>();
			state.Wrappers = new List<TreeNode>();
			state.Groups = new List<INode>();
			state.Transform = null;
			// Visit and VisitChildren call each other: VisitChildren maps each child through
			// Visit, and Visit goes deeper into inline nodes through Transform.
			state.TransformChildren = state.Visit;
			state.Transform = state.VisitChildren;
			obj = state.Transform(obj);
			// Deferred becomes the children, Markers becomes Entries, Wrappers becomes
			// PrecedingNodes and Groups becomes Remainder.
			return new TreeNode(obj, state.Deferred, state.Markers, state.Wrappers, state.Groups);
		}

		internal sealed class NodeBuilderState
		{
			public List<TreeNode> Siblings;

			public int Level;

			public bool Transparent;

			public List<TreeNode> Deferred;

			public List<TreeNode> Wrappers;

			public List<INode> Markers;

			public List<INode> Groups;

			public Func<INode, INode> Transform;

			public Func<INode, INode> TransformChildren;

			internal INode Visit(INode obj)
			{
				NodeReference reference = obj as NodeReference;
				if (reference != null)
				{
					// The reference is resolved first so that every later test runs on the target
					// node.
					obj = reference.Resolve();
				}
				if (obj.GetChildren().Count > 0 && obj.GetChildren()[0].GetKind() == ResourceLookup.GetString(488621286) && obj.GetKind() == ResourceLookup.GetString(488621509))
				{
					INode first = obj.GetChildren()[0];
					if (!first.IsHidden())
					{
						// The range runs from the first child's start to its start plus length;
						// start 10 and length 5 give (10, 15).
						obj.SetRange(Tuple.Create<float, float>((float)first.GetStart(), (float)(first.GetStart() + first.GetLength())));
						if (obj.GetChildren().Count > 1)
						{
							obj.GetChildren().RemoveAt(0);
							obj.GetChildren().Add(first);
						}
					}
				}
				NodeStyle style = obj.GetStyle();
				// Placed nodes with a non-default owner, nodes with opacity below 1, invisible
				// nodes and detached nodes each become a separate layer with a fresh sibling list.
				// Returning null drops them from the parent's children.
				if ((style.GetPlacement() != Placement.None && !style.GetOwner().IsDefault()) || (float)style.GetOpacity() < 1f || style.IsInvisible() || style.GetPlacement() == Placement.Detached)
				{
					Siblings.Add(CreateNode(obj, Level, null, false));
				}
				else
				{
					bool shifted = style.GetOffsetX() != 0 || style.GetOffsetY() != 0;
					if (style.GetPlacement() != Placement.None)
					{
						if (Transparent && style.GetPlacement() == Placement.Stacked)
						{
							// Stacked nodes under a transparent parent go to the end of Deferred
							// and collect their own split-off nodes there too.
							Deferred.Insert(Deferred.Count, CreateNode(obj, Level, Deferred, true));
						}
						else if (shifted)
						{
							Siblings.Add(CreateNode(obj, Level, null, false));
						}
						else
						{
							// The new node shares this Siblings list, so its split-off descendants
							// land beside it rather than under it.
							Siblings.Insert(Siblings.Count, CreateNode(obj, Level, Siblings, false));
						}
					}
					else if (shifted)
					{
						if (Transparent)
						{
							Deferred.Add(CreateNode(obj, Level, Siblings, true));
						}
						else
						{
							Siblings.Add(CreateNode(obj, Level, Siblings, true));
						}
					}
					else if (obj.IsFloating())
					{
						// Floating nodes are taken out of the inline children and kept as
						// wrappers, which become PrecedingNodes.
						Wrappers.Add(CreateNode(obj, Level, Siblings, Transparent));
					}
					else
					{
						if (obj is BlockNode || obj is FrameNode)
						{
							// Block and frame nodes are replaced inline by a WrappedNode around
							// their own subtree.
							return new WrappedNode(CreateNode(obj, Level, Siblings, Transparent));
						}
						int? markerIndex;
						int? groupIndex;
						// The indices are taken before recursing, so this node is inserted ahead
						// of any markers or groups its descendants add. For example, with 2
						// markers, descendants fill slots 2 and 3, and this node is then inserted
						// at slot 2.
						if (obj.IsMarker())
						{
							markerIndex = Markers.Count;
							groupIndex = Groups.Count;
						}
						else if (obj is GroupedNode)
						{
							markerIndex = null;
							groupIndex = Groups.Count;
						}
						else
						{
							markerIndex = null;
							groupIndex = null;
						}
						obj = Transform.Invoke(obj);
						if (markerIndex.HasValue)
						{
							Markers.Insert(markerIndex.Value, obj);
						}
						if (groupIndex.HasValue)
						{
							Groups.Insert(groupIndex.Value, obj);
						}
						return obj;
					}
				}
				// Null tells VisitChildren to drop the node, because it now lives in a different
				// list.
				return null;
			}

			internal INode VisitChildren(INode part)
			{
				// Only source nodes and containers have their children rewritten; any other node
				// is returned unchanged.
				if (part is ISourceNode || part.IsContainer())
				{
					List<INode> list = new List<INode>();
					foreach (INode item in part.GetChildren())
					{
						INode result = TransformChildren.Invoke(item);
						if (result == null)
						{
							continue;
						}
						list.Add(result);
					}
					// The children become the non-null results, in their original order.
					part.SetChildren(list);
				}
				return part;
			}
		}
	}
}
