internal sealed partial class NodeBuilder
{
	internal partial class BuildNode
	{
		/// <summary>
		/// Orders BuildNodes by Weight for InsertSorted. Compare never returns 0, so a search never
		/// reports an exact match and always ends at an insertion point.
		/// </summary>
		[global::System.Serializable]
		internal sealed class WeightComparer
		{
			public static readonly global::NodeBuilder.BuildNode.WeightComparer Instance = new global::NodeBuilder.BuildNode.WeightComparer();

			/// <summary>
			/// InsertSorted fills this on first use, so later inserts reuse one delegate instead of
			/// creating a new one each call.
			/// </summary>
			public static global::System.Func<global::NodeBuilder.BuildNode, global::NodeBuilder.BuildNode, int> CachedCompare;

			internal int Compare(global::NodeBuilder.BuildNode first, global::NodeBuilder.BuildNode second)
			{
				if (first.Weight <= second.Weight)
				{
					return -1;
				}
				return 1;
			}
		}

		/// <summary>
		/// Holds the state of one CreateNode call. Visit and VisitChildren call each other through
		/// the two delegates, and every visited element either stays in its parent's child list or
		/// moves into one of the lists below.
		/// </summary>
		internal sealed class BuildContext
		{
			/// <summary>
			/// Holds the caller's list when one was given, so nodes found deeper join the outer
			/// level; otherwise it is the same list as Deferred.
			/// </summary>
			public global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> Siblings;

			public int Level;

			public bool IsNested;

			/// <summary>
			/// These become the nodes of the returned BuildNode, where the constructor sorts them
			/// by the sign of their Weight.
			/// </summary>
			public global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> Deferred;

			/// <summary>
			/// Branches, Collected and Tagged become the new node's Children, Leaves and Trailing,
			/// in that order.
			/// </summary>
			public global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> Branches;

			public global::System.Collections.Generic.List<global::dyw> Collected;

			public global::System.Collections.Generic.List<global::dyw> Tagged;

			public global::System.Func<global::dyw, global::dyw> VisitChildrenFunc;

			public global::System.Func<global::dyw, global::dyw> VisitFunc;

			/// <summary>
			/// Returns the element to keep in the parent's child list, a DrawingScope to put in its
			/// place, or null when the element was moved into a node list and must be dropped.
			/// </summary>
			internal global::dyw Visit(global::dyw element)
			{
				// An xvp wrapper is replaced by what gdfj returns, so every check below sees that
				// element.
				global::xvp wrapper = element as global::xvp;
				if (wrapper != null)
				{
					element = wrapper.gdfj();
				}
				// When the element and its first child carry the two compared names, the element
				// takes a float range from the first child, where values 10 and 4 give (10, 14).
				if (element.__n551b3ef7262d9c41affe808e().Count > 0 && element.__n551b3ef7262d9c41affe808e()[0].__n51fa83329d6dbe4232374c58() == global::StringResolver.biuy(-1442309956) && element.__n51fa83329d6dbe4232374c58() == global::StringResolver.biuy(-1442310049))
				{
					global::dyw first = element.__n551b3ef7262d9c41affe808e()[0];
					if (!first.__n9c65252f6009b2d1590da3f6())
					{
						element.__n0e276151b789dedde4d416a9(global::System.Tuple.Create((float)first.__n9f7485cff7d7c502fdd5ac5c(), (float)(first.__n9f7485cff7d7c502fdd5ac5c() + first.__nf24aaf603dd5913ecce8be76())));
						// A first child is moved to the end only when other children exist.
						if (element.__n551b3ef7262d9c41affe808e().Count > 1)
						{
							element.__n551b3ef7262d9c41affe808e().RemoveAt(0);
							element.__n551b3ef7262d9c41affe808e().Add(first);
						}
					}
				}
				global::fpt style = element.__n2d307113f983421a880ab804();
				// Any of these style conditions turns the element into a node in Siblings with its
				// own sibling list, and the element leaves its parent.
				if (((byte)style.bpgp() != 0 && !style.bpfs().coul()) || (float)style.bpoh() < 1f || style.bpoy() || style.bpgp() == (global::szo)6)
				{
					Siblings.Add(global::NodeBuilder.BuildNode.CreateNode(element, Level));
					return null;
				}
				bool flag = (byte)style.bpgb() != 0 || (byte)style.bpgd() != 0;
				if ((byte)style.bpgp() != 0)
				{
					// In a nested context, a bpgp value of 1 sends the node to Deferred, which is
					// the node now being built, instead of to Siblings.
					if (IsNested && style.bpgp() == (global::szo)1)
					{
						Deferred.Insert(Deferred.Count, global::NodeBuilder.BuildNode.CreateNode(element, Level, Deferred, true));
					}
					else if (flag)
					{
						Siblings.Add(global::NodeBuilder.BuildNode.CreateNode(element, Level));
					}
					else
					{
						Siblings.Insert(Siblings.Count, global::NodeBuilder.BuildNode.CreateNode(element, Level, Siblings));
					}
				}
				else if (flag)
				{
					// Nested contexts keep these nested nodes in their own Deferred list, while
					// top-level contexts add them to Siblings.
					if (IsNested)
					{
						Deferred.Add(global::NodeBuilder.BuildNode.CreateNode(element, Level, Siblings, true));
					}
					else
					{
						Siblings.Add(global::NodeBuilder.BuildNode.CreateNode(element, Level, Siblings, true));
					}
				}
				else
				{
					// Elements that report true here become child nodes in Branches and are
					// removed from the parent.
					if (element.__n87bae0ef1fa5fed5ad53b3ef())
					{
						Branches.Add(global::NodeBuilder.BuildNode.CreateNode(element, Level, Siblings, IsNested));
						return null;
					}
					if (!(element is global::sjp) && !(element is global::jev))
					{
						int? collectedIndex;
						int? taggedIndex;
						// The indexes are taken before the children are visited, so the element
						// goes in ahead of anything its descendants add. If Collected holds 2
						// items and the children add 3, the element is inserted at index 2, before
						// those 3.
						if (element.__n1005720adca80b01f2ec7650())
						{
							collectedIndex = Collected.Count;
							taggedIndex = Tagged.Count;
						}
						else if (element is global::zup)
						{
							collectedIndex = null;
							taggedIndex = Tagged.Count;
						}
						else
						{
							collectedIndex = null;
							taggedIndex = null;
						}
						element = VisitChildrenFunc(element);
						if (collectedIndex.HasValue)
						{
							Collected.Insert(collectedIndex.Value, element);
						}
						if (taggedIndex.HasValue)
						{
							Tagged.Insert(taggedIndex.Value, element);
						}
						return element;
					}
					// sjp and jev elements stay in the parent's list, but as a DrawingScope over a
					// node built for them.
					return new global::NodeBuilder.DrawingScope(global::NodeBuilder.BuildNode.CreateNode(element, Level, Siblings, IsNested));
				}
				return null;
			}

			internal global::dyw VisitChildren(global::dyw element)
			{
				// Only okp elements, or elements that report true here, have their children
				// visited; the children of any other element are left unchanged.
				if (element is global::okp || element.__n837980eaa57ef4506f970594())
				{
					global::System.Collections.Generic.List<global::dyw> list = new global::System.Collections.Generic.List<global::dyw>();
					foreach (global::dyw item in element.__n551b3ef7262d9c41affe808e())
					{
						global::dyw visited = VisitFunc(item);
						if (visited != null)
						{
							list.Add(visited);
						}
					}
					// The child list is replaced with the non-null results, so moved elements
					// disappear and substitutes such as DrawingScope take their place.
					element.__nfa0058f4d5a3c54270378e3d(list);
				}
				return element;
			}
		}

		public global::System.Collections.Generic.List<global::dyw> Leaves;

		public global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> Children;

		public global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> NegativeNodes;

		public global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> ZeroNodes;

		public global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> PositiveNodes;

		public global::System.Collections.Generic.List<global::dyw> Trailing;

		/// <summary>
		/// Sort key for the sign lists. It is 0 when the source style's order reports coul(), and
		/// otherwise it is that order's int value.
		/// </summary>
		public long Weight;

		private global::dyw _source;

		public BuildNode()
		{
			Leaves = new global::System.Collections.Generic.List<global::dyw>();
			Children = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			NegativeNodes = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			ZeroNodes = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			PositiveNodes = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			Trailing = new global::System.Collections.Generic.List<global::dyw>();
		}

		/// <summary>
		/// The nodes are split by the sign of Weight: negative and positive nodes are kept sorted,
		/// while zero-weight nodes keep their incoming order.
		/// </summary>
		private BuildNode(global::dyw source, global::System.Collections.Generic.IEnumerable<global::NodeBuilder.BuildNode> nodes, global::System.Collections.Generic.List<global::dyw> leaves, global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> children, global::System.Collections.Generic.List<global::dyw> trailing)
		{
			SetSource(source);
			Leaves = leaves;
			Children = children;
			NegativeNodes = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			ZeroNodes = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			PositiveNodes = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			Trailing = new global::System.Collections.Generic.List<global::dyw>();
			Trailing = trailing;
			foreach (global::NodeBuilder.BuildNode item in nodes)
			{
				if (item.Weight < 0)
				{
					InsertSorted(NegativeNodes, item);
				}
				else if (item.Weight == 0L)
				{
					ZeroNodes.Add(item);
				}
				else
				{
					InsertSorted(PositiveNodes, item);
				}
			}
			jew order = source.__n2d307113f983421a880ab804().bpfs();
			Weight = (order.coul() ? 0 : ((int)order));
		}

		public void SetSource(global::dyw source)
		{
			_source = source;
			jew order = evnu().__n2d307113f983421a880ab804().bpfs();
			Weight = (order.coul() ? 0 : ((int)order));
		}

		public bool IsEmpty()
		{
			return Leaves.Count + Children.Count + NegativeNodes.Count + ZeroNodes.Count + PositiveNodes.Count + Trailing.Count == 0;
		}

		/// <summary>
		/// With append set, the node goes to the end of its sign list unsorted; otherwise negative
		/// and positive nodes are placed by weight. Zero-weight nodes are appended in both cases.
		/// </summary>
		public void AddNode(global::NodeBuilder.BuildNode node, bool append)
		{
			if (node.Weight < 0)
			{
				if (append)
				{
					NegativeNodes.Insert(NegativeNodes.Count, node);
				}
				else
				{
					InsertSorted(NegativeNodes, node);
				}
			}
			else if (node.Weight == 0L)
			{
				if (append)
				{
					ZeroNodes.Insert(ZeroNodes.Count, node);
				}
				else
				{
					ZeroNodes.Add(node);
				}
			}
			else if (append)
			{
				PositiveNodes.Insert(PositiveNodes.Count, node);
			}
			else
			{
				InsertSorted(PositiveNodes, node);
			}
		}

		private static void InsertSorted(global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> nodes, global::NodeBuilder.BuildNode node)
		{
			global::System.Func<global::NodeBuilder.BuildNode, global::NodeBuilder.BuildNode, int> func = global::NodeBuilder.BuildNode.WeightComparer.CachedCompare;
			if (func == null)
			{
				func = global::NodeBuilder.BuildNode.WeightComparer.Instance.Compare;
				global::NodeBuilder.BuildNode.WeightComparer.CachedCompare = func;
			}
			// A negative result is turned into an insertion point with ~, so -3 becomes index 2; a
			// nonnegative result is used unchanged.
			int index = global::vou.fpxx(nodes, node, func);
			if (index < 0)
			{
				index = ~index;
			}
			nodes.Insert(index, node);
		}

		/// <summary>
		/// Root is cast to okp, which throws for any other type, and its first child is read at
		/// index 0. The children after the first are added sorted by weight, the first child's node
		/// goes to evnf, and the source is set last.
		/// </summary>
		public static global::NodeBuilder.ruy Build(global::hhr root, int level)
		{
			global::NodeBuilder.ruy result = new global::NodeBuilder.ruy();
			foreach (global::dyw item in global::System.Linq.Enumerable.Skip(root.__n551b3ef7262d9c41affe808e(), 1))
			{
				result.AddNode(CreateNode(item, level), false);
			}
			result.evnf(CreateNode(root.__n551b3ef7262d9c41affe808e()[0], level));
			result.SetSource(((global::okp)root).__n0a1471e8abc7e3fc61d672f7(new global::xrc.xrd()));
			return result;
		}

		public static global::NodeBuilder.BuildNode CreateNode(global::dyw element, int level)
		{
			return CreateNode(element, level, null);
		}

		public static global::NodeBuilder.BuildNode CreateNode(global::dyw element, int level, global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> siblings)
		{
			return CreateNode(element, level, siblings, false);
		}

		/// <summary>
		/// Visits the element's children with a fresh context and builds a node whose source is the
		/// possibly rewritten element, filled from the context's lists.
		/// </summary>
		public static global::NodeBuilder.BuildNode CreateNode(global::dyw element, int level, global::System.Collections.Generic.List<global::NodeBuilder.BuildNode> siblings, bool nested)
		{
			global::NodeBuilder.BuildNode.BuildContext context = new global::NodeBuilder.BuildNode.BuildContext();
			context.Siblings = siblings;
			context.Level = level;
			context.IsNested = nested;
			context.Deferred = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			// Without a caller's list, the nodes found at this level go into the new node's own
			// Deferred list.
			if (context.Siblings == null)
			{
				context.Siblings = context.Deferred;
			}
			context.Collected = new global::System.Collections.Generic.List<global::dyw>();
			context.Branches = new global::System.Collections.Generic.List<global::NodeBuilder.BuildNode>();
			context.Tagged = new global::System.Collections.Generic.List<global::dyw>();
			context.VisitChildrenFunc = null;
			// Both delegates must be set before the first call, because Visit and VisitChildren
			// reach each other only through them.
			context.VisitFunc = context.Visit;
			context.VisitChildrenFunc = context.VisitChildren;
			// The element itself is not passed to Visit, so its own style is not checked here;
			// only its children's styles are.
			element = context.VisitChildrenFunc(element);
			return new global::NodeBuilder.BuildNode(element, context.Deferred, context.Collected, context.Branches, context.Tagged);
		}
	}

	internal sealed partial class DrawingScope : dyw, global::System.IDisposable
	{
		private global::NodeBuilder.BuildNode _node;

		private dyw _content;

		public DrawingScope(global::NodeBuilder.BuildNode node)
		{
			evos(node);
		}

		/// <summary>
		/// Each Draw overload fills missing arguments with 0 for coordinates and false for flags,
		/// and all of them reach the four-argument Draw.
		/// </summary>
		public void Draw()
		{
			Draw(0f, 0f, false, false);
		}

		public void Draw(float x)
		{
			Draw(x, 0f, false, false);
		}

		public void Draw(float x, float y)
		{
			Draw(x, y, false, false);
		}

		public void Draw(float x, float y, bool flag)
		{
			Draw(x, y, flag, false);
		}

		public void DrawAt(float x, float y)
		{
			DrawAt(x, y, false);
		}
	}
}
