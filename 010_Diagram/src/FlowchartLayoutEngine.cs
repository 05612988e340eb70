/*
 * Lays out a graph as a layered flowchart and sets the shapes' coordinates. ArrangeShapes takes
 * each connected component of the computed graph and runs LayoutComponent on it. LayoutComponent
 * builds layers from each node's Layer and adds placeholder nodes so every edge joins adjacent
 * layers. It then reorders each layer to cut edge crossings, packs and aligns nodes along their
 * layer, and writes X and Y for the chosen direction. Position is the coordinate along a layer,
 * and the layer offset runs across layers. The laid-out components are wrapped in groups and
 * handed to ArrangeInRows.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;
using Aspose.Diagram.AutoLayout;

internal sealed class FlowchartLayoutEngine : LayoutEngineBase
{
	public FlowchartLayoutEngine(LayoutOptions options) : base(options)
	{
	}

	/// <summary>
	/// Maps the layout direction to the matching flowchart route style; any direction not listed
	/// falls back to top-to-bottom.
	/// </summary>
	protected override RouteStyleValue GetRouteStyle()
	{
		switch (GetDirection())
		{
		case LayoutDirection.LeftToRight:
			return RouteStyleValue.FlowchartLeftToRight;
		case LayoutDirection.RightToLeft:
			return RouteStyleValue.FlowchartRightToLeft;
		case LayoutDirection.BottomToTop:
			return RouteStyleValue.FlowchartBottomToTop;
		case LayoutDirection.TopToBottom:
		default:
			return RouteStyleValue.FlowchartTopToBottom;
		}
	}

	protected override void ArrangeShapes()
	{
		// The components and their nodes are read only after Compute has run on the graph.
		graph.Compute();
		int index;
		LayoutGroup group;
		List<LayoutGroup> list;
		List<LayoutNode3> component;
		// For left-to-right or right-to-left layouts, layers run vertically, so BuildLayers swaps
		// each node's width and height.
		bool flag = GetDirection() == LayoutDirection.LeftToRight || GetDirection() == LayoutDirection.RightToLeft;
		list = new List<LayoutGroup>();
		index = 0;
		while (index < graph.GetComponents().Count)
		{
			component = graph.GetComponents()[index];
			// Each component is laid out on its own; the group's bounds are taken afterwards, so
			// ArrangeInRows sees the final coordinates.
			LayoutComponent(component, flag);
			group = new LayoutGroup();
			group.Nodes.AddRange(component);
			group.UpdateBounds();
			list.Add(group);
			index++;
		}
		ArrangeInRows(list);
	}

	private void LayoutComponent(List<LayoutNode3> list, bool isHorizontalLayout)
	{
		// The order matters: crossing reduction needs the placeholder chains, and positioning
		// needs the final order within each layer.
		List<List<LayoutNode2>> layers = BuildLayers(list, isHorizontalLayout);
		ReduceCrossings(layers);
		AssignPositions(layers);
		ApplyCoordinates(layers);
	}

	/// <summary>
	/// Creates one list per layer from 0 to the highest Layer. For example, nodes on layers 0 and 2
	/// give three lists, and layer 1 holds only placeholders.
	/// </summary>
	private static List<List<LayoutNode2>> BuildLayers(List<LayoutNode3> list, bool isHorizontalLayout)
	{
		LayoutNode3 node;
		List<List<LayoutNode2>> layers;
		LayoutNode3 source;
		int index;
		int layerIndex;
		int nodeIndex;
		List<LayoutNode3> ordered;
		int sourceIndex;
		int neighborIndex;
		LayoutNode3 target;
		int maxLayer = 0;
		index = 0;
		while (index < list.Count)
		{
			maxLayer = Math.Max(maxLayer, list[index].Layer);
			index++;
		}
		layers = new List<List<LayoutNode2>>();
		layerIndex = 0;
		while (layerIndex <= maxLayer)
		{
			layers.Add(new List<LayoutNode2>());
			layerIndex++;
		}
		// Nodes are appended in the depth-first order from OrderNodes, so the starting order in
		// each layer follows the tree.
		ordered = OrderNodes(list);
		Dictionary<int, LayoutNode2> dictionary = new Dictionary<int, LayoutNode2>();
		nodeIndex = 0;
		while (nodeIndex < ordered.Count)
		{
			node = ordered[nodeIndex];
			// LayoutNode2's Width is its extent along the layer and its Height is its extent
			// across layers, hence the swap for horizontal layouts.
			LayoutNode2 layoutNode = new LayoutNode2(node, node.Layer, isHorizontalLayout ? node.Height : node.Width, isHorizontalLayout ? node.Width : node.Height);
			dictionary[node.Id] = layoutNode;
			layers[node.Layer].Add(layoutNode);
			nodeIndex++;
		}
		// Each neighbor on another layer gets a chain running from the lower layer to the higher
		// one; neighbors on the same layer add no edge.
		sourceIndex = 0;
		while (sourceIndex < ordered.Count)
		{
			source = ordered[sourceIndex];
			neighborIndex = 0;
			while (neighborIndex < source.Neighbors.Count)
			{
				target = source.Neighbors[neighborIndex];
				if (source.Layer != target.Layer)
				{
					bool flag = source.Layer < target.Layer;
					AddEdgeChain(layers, dictionary[flag ? source.Id : target.Id], dictionary[flag ? target.Id : source.Id]);
				}
				neighborIndex++;
			}
			sourceIndex++;
		}
		// Order is assigned only after all placeholders are added, so placeholders come after the
		// real nodes of their layer.
		sourceIndex = 0;
		while (sourceIndex < layers.Count)
		{
			neighborIndex = 0;
			while (neighborIndex < layers[sourceIndex].Count)
			{
				layers[sourceIndex][neighborIndex].Order = neighborIndex;
				neighborIndex++;
			}
			sourceIndex++;
		}
		return layers;
	}

	/// <summary>
	/// Links start to end through one placeholder per skipped layer. For example, levels 1 and 4
	/// give placeholders on levels 2 and 3, linked 1→2→3→4. Adjacent levels are linked directly.
	/// </summary>
	private static void AddEdgeChain(List<List<LayoutNode2>> layers, LayoutNode2 start, LayoutNode2 end)
	{
		LayoutNode2 previous = start;
		for (int index = start.Level + 1; index < end.Level; index++)
		{
			LayoutNode2 placeholder = new LayoutNode2(null, index, 0.0, 0.0);
			layers[index].Add(placeholder);
			LayoutNode2.LinkNodes(previous, placeholder);
			previous = placeholder;
		}
		LayoutNode2.LinkNodes(previous, end);
	}

	/// <summary>
	/// Iterative depth-first walk from the nodes with no Parent. Roots are pushed in reverse list
	/// order and children in reverse child order, so the first root and the first child are popped
	/// first. The visited set is keyed by Id, so each node is added once. Nodes that cannot be
	/// reached from a root are appended at the end in list order.
	/// </summary>
	private static List<LayoutNode3> OrderNodes(List<LayoutNode3> list)
	{
		List<LayoutNode3> stack;
		int index;
		LayoutNode3 node;
		Dictionary<int, bool> visited;
		int childIndex;
		List<LayoutNode3> result = new List<LayoutNode3>();
		visited = new Dictionary<int, bool>();
		stack = new List<LayoutNode3>();
		index = list.Count - 1;
		while (index >= 0)
		{
			if (list[index].Parent == null)
			{
				stack.Add(list[index]);
			}
			index--;
		}
		while (stack.Count > 0)
		{
			node = stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);
			if (!visited.ContainsKey(node.Id))
			{
				visited[node.Id] = true;
				result.Add(node);
				childIndex = node.Children.Count - 1;
				while (childIndex >= 0)
				{
					stack.Add(node.Children[childIndex]);
					childIndex--;
				}
			}
		}
		index = 0;
		while (index < list.Count)
		{
			if (!visited.ContainsKey(list[index].Id))
			{
				visited[list[index].Id] = true;
				result.Add(list[index]);
			}
			index++;
		}
		return result;
	}

	/// <summary>
	/// Runs eight sweeps, alternating downward (keyed on parents) and upward (keyed on children),
	/// with a transposition pass after each. With fewer than two layers there is nothing to order.
	/// </summary>
	private static void ReduceCrossings(List<List<LayoutNode2>> layers)
	{
		int index;
		int layerIndex;
		if (layers.Count < 2)
		{
			return;
		}
		index = 0;
		while (index < 8)
		{
			if (index % 2 == 0)
			{
				layerIndex = 1;
				while (layerIndex < layers.Count)
				{
					ReorderLayer(layers[layerIndex], true);
					layerIndex++;
				}
			}
			else
			{
				layerIndex = layers.Count - 2;
				while (layerIndex >= 0)
				{
					ReorderLayer(layers[layerIndex], false);
					layerIndex--;
				}
			}
			TransposeAdjacent(layers);
			index++;
		}
	}

	/// <summary>
	/// Sorts the layer by the median Order of each node's neighbors in the reference layer; the
	/// node's current Order is also passed to MedianOrder. Afterwards Order is renumbered to match
	/// the new positions.
	/// </summary>
	private static void ReorderLayer(List<LayoutNode2> layer, bool lookUp)
	{
		double[] keys;
		int index;
		LayoutNode2 node;
		if (layer.Count < 2)
		{
			return;
		}
		keys = new double[layer.Count];
		index = 0;
		while (index < layer.Count)
		{
			node = layer[index];
			keys[index] = LayoutNode2.MedianOrder(lookUp ? node.Parents : node.Children, node.Order);
			index++;
		}
		LayoutNode2.SortByKey(layer, keys);
		index = 0;
		while (index < layer.Count)
		{
			layer[index].Order = index;
			index++;
		}
	}

	/// <summary>
	/// Swaps neighboring nodes whenever that lowers their crossing count. It makes at most four
	/// passes and stops early after a pass with no swap. Order is updated at once, so later
	/// comparisons see the new arrangement.
	/// </summary>
	private static void TransposeAdjacent(List<List<LayoutNode2>> layers)
	{
		int pass;
		List<LayoutNode2> list;
		int layerIndex;
		LayoutNode2 first;
		LayoutNode2 second;
		bool flag;
		int index;
		flag = true;
		pass = 0;
		while (flag && pass < 4)
		{
			flag = false;
			layerIndex = 0;
			while (layerIndex < layers.Count)
			{
				list = layers[layerIndex];
				index = 0;
				while (index + 1 < list.Count)
				{
					first = list[index];
					second = list[index + 1];
					if (CountCrossings(first, second) > CountCrossings(second, first))
					{
						list[index] = second;
						list[index + 1] = first;
						second.Order = index;
						first.Order = index + 1;
						flag = true;
					}
					index++;
				}
				layerIndex++;
			}
			pass++;
		}
	}

	/// <summary>
	/// Counts crossings between v's edges and w's edges when v sits left of w, for both the parent
	/// side and the child side.
	/// </summary>
	private static int CountCrossings(LayoutNode2 v, LayoutNode2 w)
	{
		return CountInversions(v.Parents, w.Parents) + CountInversions(v.Children, w.Children);
	}

	/// <summary>
	/// Counts the pairs where an upper neighbor lies right of a lower neighbor. For example, orders
	/// {2,5} against {3} give one, from 5 &gt; 3.
	/// </summary>
	private static int CountInversions(List<LayoutNode2> upper, List<LayoutNode2> lower)
	{
		int count = 0;
		int index = 0;
		while (index < upper.Count)
		{
			int lowerIndex = 0;
			while (lowerIndex < lower.Count)
			{
				if (upper[index].Order > lower[lowerIndex].Order)
				{
					count++;
				}
				lowerIndex++;
			}
			index++;
		}
		return count;
	}

	/// <summary>
	/// Packs each layer left to right with the configured spacing and centers it on zero. Eight
	/// alternating alignment sweeps then pull nodes toward their neighbors.
	/// </summary>
	private void AssignPositions(List<List<LayoutNode2>> layers)
	{
		int index;
		List<LayoutNode2> layer;
		double position;
		int nodeIndex;
		int pass;
		int layerIndex;
		double spacing = GetShapeSpacing();
		index = 0;
		while (index < layers.Count)
		{
			layer = layers[index];
			position = 0.0;
			nodeIndex = 0;
			while (nodeIndex < layer.Count)
			{
				// Position is the node's center. With widths 40 and 20 and spacing 10, the centers
				// are 20 and 60. Centering the span 0..70 moves them to -15 and 25.
				position += layer[nodeIndex].Width / 2.0;
				layer[nodeIndex].Position = position;
				position += layer[nodeIndex].Width / 2.0 + spacing;
				nodeIndex++;
			}
			CenterLayer(layer);
			index++;
		}
		pass = 0;
		while (pass < 8)
		{
			if (pass % 2 == 0)
			{
				layerIndex = 1;
				while (layerIndex < layers.Count)
				{
					AlignLayer(layers[layerIndex], true, spacing);
					layerIndex++;
				}
			}
			else
			{
				layerIndex = layers.Count - 2;
				while (layerIndex >= 0)
				{
					AlignLayer(layers[layerIndex], false, spacing);
					layerIndex--;
				}
			}
			pass++;
		}
	}

	private static void CenterLayer(List<LayoutNode2> layer)
	{
		double center;
		int index;
		if (layer.Count == 0)
		{
			return;
		}
		// The midpoint of the span from the first node's left edge to the last node's right edge.
		center = (layer[0].Left() + layer[layer.Count - 1].Right()) / 2.0;
		index = 0;
		while (index < layer.Count)
		{
			layer[index].Position -= center;
			index++;
		}
	}

	/// <summary>
	/// Priority is the number of neighbors in the reference layer. Placeholders that have neighbors
	/// get 1048576 added, so they are moved before every real node. Each node is moved toward the
	/// median position of its neighbors, with its current position passed as well. Nodes with
	/// priority zero stay where they are.
	/// </summary>
	private static void AlignLayer(List<LayoutNode2> layer, bool lookUp, double separation)
	{
		int count;
		int[] priorities;
		int index;
		List<LayoutNode2> neighbors;
		LayoutNode2 node;
		count = layer.Count;
		if (count == 0)
		{
			return;
		}
		priorities = new int[count];
		double[] targets = new double[count];
		index = 0;
		while (index < count)
		{
			node = layer[index];
			neighbors = lookUp ? node.Parents : node.Children;
			priorities[index] = neighbors.Count;
			if (node.IsPlaceholder() && neighbors.Count > 0)
			{
				priorities[index] += 1048576;
			}
			targets[index] = LayoutNode2.MedianPosition(neighbors, node.Position);
			index++;
		}
		foreach (int value in SortIndicesByPriority(priorities))
		{
			if (priorities[value] != 0)
			{
				MoveNode(layer, value, targets[value], priorities, separation);
			}
		}
	}

	/// <summary>
	/// Insertion sort of the indices by descending key. Equal keys keep their index order because
	/// the comparison is strict; for example, keys {1,3,1} give {1,0,2}.
	/// </summary>
	private static int[] SortIndicesByPriority(int[] keys)
	{
		int[] indices = new int[keys.Length];
		for (int index = 0; index < indices.Length; index++)
		{
			indices[index] = index;
		}
		for (int index = 1; index < indices.Length; index++)
		{
			int current = indices[index];
			int currentKey = keys[current];
			int previous = index - 1;
			while (previous >= 0 && keys[indices[previous]] < currentKey)
			{
				indices[previous + 1] = indices[previous];
				previous--;
			}
			indices[previous + 1] = current;
		}
		return indices;
	}

	/// <summary>
	/// Moves node i toward x, but never past the nearest node whose key is higher than its own.
	/// Nodes in between with equal or lower keys are pushed along to keep the separation. Offsets
	/// within 1E-09 are ignored.
	/// </summary>
	private static void MoveNode(List<LayoutNode2> layer, int i, double x, int[] keys, double separation)
	{
		int index;
		int inner;
		LayoutNode2 node;
		double offset;
		double room;
		double shift;
		double limit;
		node = layer[i];
		offset = x - node.Position;
		if (offset > 1E-09)
		{
			index = i + 1;
			while (index < layer.Count && keys[index] <= keys[i])
			{
				index++;
			}
			room = double.MaxValue;
			if (index < layer.Count)
			{
				// Free room is the gap to the blocking node less the width and spacing of each
				// node in between. For example, a right edge at 50, a blocker's left edge at 100,
				// separation 10 and one 20-wide node between give 100-10-50-30 = 10.
				room = layer[index].Left() - separation - node.Right();
				inner = i + 1;
				while (inner < index)
				{
					room -= layer[inner].Width + separation;
					inner++;
				}
			}
			shift = Math.Min(offset, room);
			if (shift <= 1E-09)
			{
				return;
			}
			node.Position += shift;
			inner = i + 1;
			// Pushes each node in between to the right just far enough to keep the separation from
			// its left neighbor.
			while (inner < index)
			{
				limit = layer[inner - 1].Right() + separation;
				if (layer[inner].Left() < limit)
				{
					layer[inner].Position += limit - layer[inner].Left();
				}
				inner++;
			}
		}
		else if (offset < -1E-09)
		{
			// Mirror of the rightward case: finds the nearest higher-priority node on the left and
			// limits the leftward shift to the room before it.
			index = i - 1;
			while (index >= 0 && keys[index] <= keys[i])
			{
				index--;
			}
			room = double.MaxValue;
			if (index >= 0)
			{
				room = node.Left() - separation - layer[index].Right();
				inner = index + 1;
				while (inner < i)
				{
					room -= layer[inner].Width + separation;
					inner++;
				}
			}
			shift = Math.Min(-offset, room);
			if (shift <= 1E-09)
			{
				return;
			}
			node.Position -= shift;
			// Pushes the nodes in between leftward, starting next to the moved node and working
			// toward the blocker.
			inner = i - 1;
			while (inner > index)
			{
				limit = layer[inner + 1].Left() - separation;
				if (layer[inner].Right() > limit)
				{
					layer[inner].Position -= layer[inner].Right() - limit;
				}
				inner--;
			}
		}
	}

	/// <summary>
	/// Each layer is as thick as its tallest node, and offset is the layer's center line. With
	/// heights 40 and 60 and spacing 10, the offsets are 20, then 20 + 20 + 10 + 30 = 80.
	/// </summary>
	private void ApplyCoordinates(List<List<LayoutNode2>> layers)
	{
		LayoutNode2 node;
		int index;
		double offset;
		List<LayoutNode2> layer;
		int heightIndex;
		int nodeIndex;
		double previousHalf;
		double maxHeight;
		double spacing = GetShapeSpacing();
		offset = 0.0;
		previousHalf = 0.0;
		index = 0;
		while (index < layers.Count)
		{
			layer = layers[index];
			maxHeight = 0.0;
			heightIndex = 0;
			while (heightIndex < layer.Count)
			{
				maxHeight = Math.Max(maxHeight, layer[heightIndex].Height);
				heightIndex++;
			}
			offset = index == 0 ? maxHeight / 2.0 : offset + previousHalf + spacing + maxHeight / 2.0;
			previousHalf = maxHeight / 2.0;
			nodeIndex = 0;
			while (nodeIndex < layer.Count)
			{
				node = layer[nodeIndex];
				// Placeholders have no shape, so no coordinates are written for them.
				if (!node.IsPlaceholder())
				{
					// Top-to-bottom negates the offset into Y, and bottom-to-top keeps it
					// positive. The horizontal directions put the offset (negated for
					// right-to-left) into X and the negated position into Y.
					switch (GetDirection())
					{
					case LayoutDirection.BottomToTop:
						node.Shape.X = node.Position;
						node.Shape.Y = offset;
						break;
					case LayoutDirection.LeftToRight:
						node.Shape.X = offset;
						node.Shape.Y = -node.Position;
						break;
					case LayoutDirection.RightToLeft:
						node.Shape.X = -offset;
						node.Shape.Y = -node.Position;
						break;
					case LayoutDirection.TopToBottom:
					default:
						node.Shape.X = node.Position;
						node.Shape.Y = -offset;
						break;
					}
				}
				nodeIndex++;
			}
			index++;
		}
	}
}
