/*
 * Builds a graph of top-level shapes from a ShapeList's connections and derives layout data from
 * it. Build creates one node per distinct top-level shape ID that has an XForm. For each ShapeSet
 * it adds a directed edge from the first shape to the third, along with undirected neighbor links.
 * It then groups nodes into connected components by breadth-first search and grows one spanning
 * tree per component from a chosen root. ComputeLevels can be called afterwards to assign
 * longest-path levels. The static ComputeWeights uses only the Parent and Children links.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class ShapeGraph
{
	/// <summary>
	/// A node's Index equals its position in this list, so arrays sized by nodes.Count can be
	/// indexed by Index.
	/// </summary>
	private readonly List<LayoutNode3> nodes;

	private readonly Dictionary<long, LayoutNode3> nodesById;

	private readonly List<List<LayoutNode3>> components;

	private readonly List<LayoutNode3> roots;

	private ShapeGraph()
	{
		nodes = new List<LayoutNode3>();
		nodesById = new Dictionary<long, LayoutNode3>();
		components = new List<List<LayoutNode3>>();
		roots = new List<LayoutNode3>();
	}

	public List<LayoutNode3> Nodes()
	{
		return nodes;
	}

	public List<List<LayoutNode3>> Components()
	{
		return components;
	}

	public List<LayoutNode3> Roots()
	{
		return roots;
	}

	public static ShapeGraph Build(ShapeList shapeList)
	{
		ShapeGraph graph = new ShapeGraph();
		if (shapeList != null)
		{
			foreach (ShapeSet shapeSet in shapeList)
			{
				LayoutNode3 from = graph.GetOrCreateNode(shapeSet.FirstShape());
				LayoutNode3 to = graph.GetOrCreateNode(shapeSet.ThirdShape());
				// Connections with an unresolved end are dropped, as are self-loops where both
				// ends share one top shape, such as a connector between two children of the same
				// group.
				if (from != null && to != null && (object)from != (object)to)
				{
					AddEdge(from, to);
				}
			}
		}
		graph.FindComponents();
		graph.BuildTrees();
		return graph;
	}

	private static Shape GetTopShape(Shape shape)
	{
		if (shape == null)
		{
			return null;
		}
		// The walk up the parent chain stops after 64 steps, so a cyclic parent chain cannot loop
		// forever; in that case an ancestor that still has a parent is returned.
		int num = 0;
		Shape top = shape;
		for (; top.ParentShape != null && num++ < 64; top = top.ParentShape)
		{
		}
		return top;
	}

	private LayoutNode3 GetOrCreateNode(Shape shape)
	{
		Shape top = GetTopShape(shape);
		if (top == null || top.XForm == null)
		{
			return null;
		}
		LayoutNode3 node;
		if (nodesById.TryGetValue(top.ID, out node))
		{
			return node;
		}
		// Nodes are keyed by the top shape's ID, so every child shape of one group maps to the
		// same node.
		node = new LayoutNode3(top, nodes.Count);
		nodes.Add(node);
		nodesById[top.ID] = node;
		return node;
	}

	private static void AddEdge(LayoutNode3 from, LayoutNode3 to)
	{
		// A repeated connection A→B adds no second edge, but a reverse connection B→A still adds
		// its own outgoing edge from B.
		if (!from.Outgoing.Contains(to))
		{
			from.Outgoing.Add(to);
			to.Incoming.Add(from);
		}
		if (!from.Neighbors.Contains(to))
		{
			from.Neighbors.Add(to);
		}
		if (!to.Neighbors.Contains(from))
		{
			to.Neighbors.Add(from);
		}
	}

	private void FindComponents()
	{
		List<LayoutNode3> queue = new List<LayoutNode3>();
		for (int i = 0; i < nodes.Count; i++)
		{
			LayoutNode3 node = nodes[i];
			// A negative ComponentIndex marks a node that no component has reached yet.
			if (node.ComponentIndex < 0)
			{
				List<LayoutNode3> component = new List<LayoutNode3>();
				int num = components.Count;
				components.Add(component);
				node.ComponentIndex = num;
				queue.Clear();
				queue.Add(node);
				// The queue list also records the visiting order: j walks forward over it instead
				// of removing items, and each node is marked as it is enqueued, so no node is
				// added twice.
				for (int j = 0; j < queue.Count; j++)
				{
					LayoutNode3 current = queue[j];
					component.Add(current);
					for (int k = 0; k < current.Neighbors.Count; k++)
					{
						LayoutNode3 neighbor = current.Neighbors[k];
						if (neighbor.ComponentIndex < 0)
						{
							neighbor.ComponentIndex = num;
							queue.Add(neighbor);
						}
					}
				}
			}
		}
	}

	private void BuildTrees()
	{
		bool[] visited = new bool[nodes.Count];
		List<LayoutNode3> queue = new List<LayoutNode3>();
		for (int i = 0; i < components.Count; i++)
		{
			List<LayoutNode3> component = components[i];
			LayoutNode3 root = SelectRoot(component);
			roots.Add(root);
			root.Parent = null;
			root.Depth = 0;
			visited[root.Index] = true;
			queue.Clear();
			queue.Add(root);
			// Children are taken from Outgoing first so that directed edges shape the tree.
			// Neighbors then adds nodes reachable only through incoming edges.
			for (int j = 0; j < queue.Count; j++)
			{
				LayoutNode3 current = queue[j];
				VisitChildren(current, current.Outgoing, visited, queue);
				VisitChildren(current, current.Neighbors, visited, queue);
			}
		}
	}

	private static void VisitChildren(LayoutNode3 parent, List<LayoutNode3> candidates, bool[] visited, List<LayoutNode3> queue)
	{
		for (int i = 0; i < candidates.Count; i++)
		{
			LayoutNode3 child = candidates[i];
			if (!visited[child.Index])
			{
				visited[child.Index] = true;
				child.Parent = parent;
				child.Depth = parent.Depth + 1;
				parent.Children.Add(child);
				queue.Add(child);
			}
		}
	}

	/// <summary>
	/// The root is the lowest-Index node with no incoming edges. If every node has one, as in a
	/// cycle A→B→A, the node with the most outgoing edges is used, ties going to more neighbors and
	/// then to the earlier node.
	/// </summary>
	private static LayoutNode3 SelectRoot(List<LayoutNode3> component)
	{
		LayoutNode3 source = null;
		LayoutNode3 busiest = null;
		for (int i = 0; i < component.Count; i++)
		{
			LayoutNode3 node = component[i];
			if (node.Incoming.Count == 0 && (source == null || node.Index < source.Index))
			{
				source = node;
			}
			if (busiest == null || node.Outgoing.Count > busiest.Outgoing.Count || (node.Outgoing.Count == busiest.Outgoing.Count && node.Neighbors.Count > busiest.Neighbors.Count))
			{
				busiest = node;
			}
		}
		if (source == null)
		{
			return busiest;
		}
		return source;
	}

	public void ComputeLevels()
	{
		int count = nodes.Count;
		if (count == 0)
		{
			return;
		}
		// Back edges are left out so that cycles do not keep any node's pending count above zero.
		Dictionary<long, bool> backEdges = FindBackEdges();
		int[] pending = new int[count];
		for (int i = 0; i < count; i++)
		{
			LayoutNode3 node = nodes[i];
			node.Level = 0;
			for (int j = 0; j < node.Incoming.Count; j++)
			{
				if (!IsBackEdge(backEdges, node.Incoming[j], node))
				{
					// pending counts a node's incoming edges that are not back edges; nodes whose
					// count is zero seed the queue.
					pending[i]++;
				}
			}
		}
		List<LayoutNode3> queue = new List<LayoutNode3>();
		for (int k = 0; k < count; k++)
		{
			if (pending[k] == 0)
			{
				queue.Add(nodes[k]);
			}
		}
		for (int num = 0; num < queue.Count; num++)
		{
			LayoutNode3 current = queue[num];
			for (int l = 0; l < current.Outgoing.Count; l++)
			{
				LayoutNode3 next = current.Outgoing[l];
				if (!IsBackEdge(backEdges, current, next))
				{
					// A node's level becomes the largest predecessor level plus one. For example,
					// with A→B, A→C and C→B: A is 0, C is 1, and B is first 1, then 2.
					if (next.Level < current.Level + 1)
					{
						next.Level = current.Level + 1;
					}
					pending[next.Index]--;
					if (pending[next.Index] == 0)
					{
						queue.Add(next);
					}
				}
			}
		}
		NormalizeLevels();
	}

	private void NormalizeLevels()
	{
		for (int i = 0; i < components.Count; i++)
		{
			List<LayoutNode3> component = components[i];
			int num = int.MaxValue;
			for (int j = 0; j < component.Count; j++)
			{
				num = Math.Min(num, component[j].Level);
			}
			// Components that already start at level 0 are left unchanged, as are empty ones.
			if (num == 0 || num == int.MaxValue)
			{
				continue;
			}
			for (int k = 0; k < component.Count; k++)
			{
				component[k].Level -= num;
			}
		}
	}

	private Dictionary<long, bool> FindBackEdges()
	{
		int count = nodes.Count;
		Dictionary<long, bool> backEdges = new Dictionary<long, bool>();
		int[] state = new int[count];
		int[] nextChild = new int[count];
		List<LayoutNode3> stack = new List<LayoutNode3>();
		// There are two passes: the first starts a depth-first search only from nodes with no
		// incoming edges, and the second from any node still unvisited, so cycles without a source
		// are covered too. State 0 means unseen, 1 means on the stack, and 2 means finished.
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < count; j++)
			{
				LayoutNode3 start = nodes[j];
				if (state[start.Index] == 0 && (i != 0 || start.Incoming.Count <= 0))
				{
					state[start.Index] = 1;
					stack.Add(start);
					while (stack.Count > 0)
					{
						LayoutNode3 top = stack[stack.Count - 1];
						// nextChild stores each node's position in its Outgoing list, which lets
						// the depth-first search run from an explicit stack without recursion.
						if (nextChild[top.Index] < top.Outgoing.Count)
						{
							LayoutNode3 child = top.Outgoing[nextChild[top.Index]++];
							if (state[child.Index] == 1)
							{
								// An edge into a node that is still on the stack closes a cycle
								// and is recorded as a back edge.
								backEdges[EdgeKey(top, child)] = true;
							}
							else if (state[child.Index] == 0)
							{
								state[child.Index] = 1;
								stack.Add(child);
							}
						}
						else
						{
							state[top.Index] = 2;
							stack.RemoveAt(stack.Count - 1);
						}
					}
				}
			}
		}
		return backEdges;
	}

	private static bool IsBackEdge(Dictionary<long, bool> backEdges, LayoutNode3 from, LayoutNode3 to)
	{
		// The Count check avoids building a key when no back edges exist.
		return backEdges.Count > 0 && backEdges.ContainsKey(EdgeKey(from, to));
	}

	private static long EdgeKey(LayoutNode3 from, LayoutNode3 to)
	{
		// The from index goes in the high 32 bits and the to index in the low 32 bits; the uint
		// cast stops sign extension. For example, from 1 and to 2 gives 0x0000000100000002.
		return (long)from.Index << 32 | (uint)to.Index;
	}

	public static void ComputeWeights(List<LayoutNode3> nodeList)
	{
		List<LayoutNode3> order = new List<LayoutNode3>(nodeList.Count);
		List<LayoutNode3> stack = new List<LayoutNode3>();
		for (int i = 0; i < nodeList.Count; i++)
		{
			LayoutNode3 node = nodeList[i];
			node.Weight = 1;
			if (node.Parent == null)
			{
				// Nodes with no Parent are the tree roots from which the stack walk starts.
				stack.Add(node);
			}
		}
		while (stack.Count > 0)
		{
			LayoutNode3 current = stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);
			order.Add(current);
			for (int j = 0; j < current.Children.Count; j++)
			{
				stack.Add(current.Children[j]);
			}
		}
		// The stack produces a preorder, so walking it backwards reaches every child before its
		// parent. Each weight therefore ends up as the number of leaves in the subtree: a root
		// with one leaf child and one child that has two leaves gets 3.
		for (int num = order.Count - 1; num >= 0; num--)
		{
			LayoutNode3 node = order[num];
			if (node.Children.Count != 0)
			{
				int sum = 0;
				for (int j = 0; j < node.Children.Count; j++)
				{
					sum += node.Children[j].Weight;
				}
				node.Weight = sum;
			}
		}
	}
}
