/// <summary>
/// Builds a tree of elements, each with a parent link, an optional name and a child collection, and
/// supports lookup, dotted path building and a small dotted query language. Name lookups read
/// GetName4, which returns the name field, while tag lookups read GetName. AppendPath walks upward
/// and prepends one segment per level, and GetPath caches its result until ClearCachedPath is
/// called, so a node that is renamed or moved keeps a stale path until the cache is cleared. Query
/// reads the query text once and calls SelectMatches at each dot and at the end.
/// </summary>
internal class TreeNode3 : NamedItem3
{
	private ElementBase8 parent;

	private string name;

	private ItemCollection24 children = new ItemCollection24();

	private string cachedPath = string.Empty;

	public TreeNode3()
	{
	}

	/// <summary>
	/// Returns the first child whose name equals childName exactly. Children with a null or empty
	/// name are skipped, and a null or empty childName finds nothing.
	/// </summary>
	internal ElementBase8 FindByName(string childName)
	{
		if (string.IsNullOrEmpty(childName))
		{
			return null;
		}
		foreach (ElementBase8 item in children.GetItems())
		{
			if (string.IsNullOrEmpty(item.GetName4()))
			{
				continue;
			}
			if (item.GetName4().Equals(childName))
			{
				return item;
			}
		}
		return null;
	}

	internal ElementBase8 FindByTag(string tag)
	{
		if (string.IsNullOrEmpty(tag))
		{
			return null;
		}
		foreach (ElementBase8 item in children.GetItems())
		{
			if (!item.GetName().Equals(tag))
			{
				continue;
			}
			return item;
		}
		return null;
	}

	/// <summary>
	/// Counts the siblings before this node that share its name, or its GetName value when it has
	/// no name, and stops at this node. The first such sibling therefore gives 0, and a node
	/// without a parent gives 0.
	/// </summary>
	internal int IndexAmongSiblings()
	{
		if (parent != null)
		{
			int num = 0;
			foreach (ElementBase8 sibling in parent.GetChildren().GetItems())
			{
				if ((string.IsNullOrEmpty(GetName4()) || !(sibling.GetName4() == GetName4())) && (!string.IsNullOrEmpty(GetName4()) || !(sibling.GetName() == GetName())))
				{
					continue;
				}
				if (sibling.Equals(this))
				{
					break;
				}
				num++;
			}
			return num;
		}
		return 0;
	}

	/// <summary>
	/// Climbs from the parent past ancestors whose name is null and stops at the first named one or
	/// at the root. Returns null only when node has no parent.
	/// </summary>
	private static ElementBase8 GetNamedAncestor(ElementBase8 node)
	{
		ElementBase8 ancestor = node.GetParent();
		if (ancestor != null)
		{
			while (ancestor.GetParent() != null && ancestor.GetName4() == null)
			{
				ancestor = ancestor.GetParent();
			}
		}
		return ancestor;
	}

	/// <summary>
	/// Counts the children that match node on both GetName and name until node itself is reached.
	/// It descends into unnamed children whose GetName equals one decoded string, counting their
	/// children as if they stood in place. found tells the caller whether node was reached, so the
	/// recursion can stop.
	/// </summary>
	private static int CountPrecedingMatches(ElementBase8 node, ElementBase8 container, out bool found)
	{
		int num = 0;
		found = false;
		for (int i = 0; i < container.GetChildren().GetCount(); i++)
		{
			ElementBase8 child = container.GetChildren().GetItems()[i];
			if (child.GetName() == node.GetName() && child.GetName4() == node.GetName4())
			{
				if (object.ReferenceEquals(child, node))
				{
					found = true;
					return num;
				}
				num++;
			}
			if (child.GetName() == StringDecoder2.GetString(1581164967) && child.GetName4() == null)
			{
				num += CountPrecedingMatches(node, child, out found);
				if (found)
				{
					return num;
				}
			}
		}
		return num;
	}

	private static int GetIndexInNamedAncestor(ElementBase8 node)
	{
		ElementBase8 container = GetNamedAncestor(node);
		bool found;
		return CountPrecedingMatches(node, container, out found);
	}

	internal static void AppendPath(ElementBase8 node, System.Text.StringBuilder path)
	{
		AppendPath(node, path, false);
	}

	/// <summary>
	/// Builds the segment for node from its name, or from its GetName prefixed with '#' unless it
	/// equals one of two decoded strings. It adds the bracketed position among matching siblings,
	/// prepends the segment to path and recurses to the parent. For example, under a root named R,
	/// the second B inside the first A gives R.A[0].B[1].
	/// </summary>
	internal static void AppendPath(ElementBase8 node, System.Text.StringBuilder path, bool flatten)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		if (!string.IsNullOrEmpty(node.GetName4()))
		{
			stringBuilder.Append(node.GetName4());
		}
		else
		{
			if (node.GetName() != StringDecoder2.GetString(1581113938) && node.GetName() != StringDecoder2.GetString(1580375793))
			{
				stringBuilder.Append('#');
			}
			stringBuilder.Append(node.GetName());
		}
		if (node.GetParent() != null)
		{
			// num starts at -1 and the match is counted before the equality test, so the first
			// match gets 0. With flatten, the count runs over every descendant of the nearest
			// named ancestor, so nodes inside unnamed wrappers share one numbering.
			int num = -1;
			System.Collections.Generic.List<ElementBase8> list = node.parent.GetChildren().GetItems();
			if (flatten)
			{
				list = Flatten(GetNamedAncestor(node));
			}
			foreach (ElementBase8 item in list)
			{
				if ((!string.IsNullOrEmpty(node.GetName4()) && item.GetName4() == node.GetName4()) || (string.IsNullOrEmpty(node.GetName4()) && item.GetName() == node.GetName()))
				{
					num++;
					if (item.Equals(node))
					{
						break;
					}
				}
			}
			GetIndexInNamedAncestor(node);
			stringBuilder.Append('[').Append(num).Append(']');
			if (path.Length != 0)
			{
				stringBuilder.Append('.');
			}
			path.Insert(0, stringBuilder.ToString());
			AppendPath(node.GetParent(), path, flatten);
		}
		else
		{
			// The root's segment has no index and ends with a dot, so every path produced here
			// begins with it.
			path.Insert(0, stringBuilder.Append('.').ToString());
		}
	}

	public void ClearCachedPath()
	{
		cachedPath = string.Empty;
	}

	public string GetPath()
	{
		if (cachedPath.Length == 0)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			AppendPath((ElementBase8)this, stringBuilder);
			cachedPath = stringBuilder.ToString();
		}
		return cachedPath;
	}

	/// <summary>
	/// Builds a flattened path, splits it on dots and drops each segment that starts with one of
	/// three decoded strings. The remaining segments are joined with another decoded separator, and
	/// the result is not cached.
	/// </summary>
	public string GetDisplayPath()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		AppendPath((ElementBase8)this, stringBuilder, true);
		string[] parts = stringBuilder.ToString().Split('.');
		string text = string.Empty;
		foreach (string part in parts)
		{
			if (!part.StartsWith(StringDecoder2.GetString(1581113938)) && !part.StartsWith(StringDecoder2.GetString(1580375793)) && !part.StartsWith(StringDecoder2.GetString(1580711850)))
			{
				if (text != string.Empty)
				{
					text += StringDecoder2.GetString(1580704052);
				}
				text += part;
			}
		}
		return text;
	}

	public string GetName4()
	{
		return name;
	}

	public void SetName2(string value)
	{
		name = value;
	}

	public ElementBase8 GetParent()
	{
		return parent;
	}

	public void SetParent(ElementBase8 value)
	{
		parent = value;
	}

	public ItemCollection24 GetChildren()
	{
		return children;
	}

	/// <summary>
	/// Adds each item in order but descends only into unnamed items, so named items appear in the
	/// list while their subtrees do not.
	/// </summary>
	private static void Flatten(System.Collections.Generic.List<ElementBase8> source, System.Collections.Generic.List<ElementBase8> target)
	{
		foreach (ElementBase8 item in source)
		{
			target.Add(item);
			if (item.GetName4() != null)
			{
				continue;
			}
			Flatten(item.GetChildren().GetItems(), target);
		}
	}

	private static System.Collections.Generic.List<ElementBase8> Flatten(System.Collections.Generic.List<ElementBase8> source)
	{
		System.Collections.Generic.List<ElementBase8> list = new System.Collections.Generic.List<ElementBase8>();
		Flatten(source, list);
		return list;
	}

	private static System.Collections.Generic.List<ElementBase8> Flatten(ElementBase8 node)
	{
		System.Collections.Generic.List<ElementBase8> list = new System.Collections.Generic.List<ElementBase8>();
		Flatten(node.GetChildren().GetItems(), list);
		return list;
	}

	/// <summary>
	/// For each root, scans the flattened descendants that pass the filter. A key equal to one
	/// decoded string takes all of them. Otherwise an item matches when its name equals key (unless
	/// byTagOnly is set) or its GetName equals key. With all set, every match is kept; otherwise
	/// only the match at position skip is kept, and the scan of that root then stops.
	/// </summary>
	internal static ItemCollection24 SelectMatches(ItemCollection24 roots, string key, bool byTagOnly, bool all, int skip, bool deep, INodeFilter filter)
	{
		ItemCollection24 result = new ItemCollection24();
		foreach (ElementBase8 root in roots.GetItems())
		{
			int remaining = skip;
			foreach (ElementBase8 item in Flatten(root))
			{
				if (filter == null || filter.__n31ebef65e58554bbd85b5633(item))
				{
					if (key == StringDecoder2.GetString(1580707054))
					{
						result.Add(item);
					}
					else if ((!byTagOnly && item.GetName4() == key) || item.GetName() == key)
					{
						if (all)
						{
							result.Add(item);
						}
						else
						{
							// remaining counts down from skip, so a skip of 2 keeps the third
							// match. A negative skip is stepped up toward zero, so -2 also keeps
							// the third match.
							if (remaining == 0)
							{
								result.Add(item);
								break;
							}
							if (remaining < 0)
							{
								remaining++;
							}
							if (remaining > 0)
							{
								remaining--;
							}
						}
					}
				}
			}
			// When deep is set and no root has produced a result so far, each filtered direct
			// child of this root is searched on its own with deep kept on, and its matches are
			// appended.
			if (deep && result.GetCount() == 0)
			{
				foreach (ElementBase8 child in root.GetChildren().GetItems())
				{
					if (filter == null || filter.__n31ebef65e58554bbd85b5633(child))
					{
						ItemCollection24 subset = new ItemCollection24();
						subset.Add(child);
						subset = SelectMatches(subset, key, byTagOnly, all, skip, true, filter);
						if (subset.GetCount() > 0)
						{
							result.GetItems().AddRange(subset.GetItems());
						}
					}
				}
			}
		}
		return result;
	}

	public ElementBase8 SelectFirst(string query)
	{
		return SelectFirst(query, null);
	}

	public ElementBase8 SelectFirst(string query, INodeFilter filter)
	{
		ItemCollection24 matches = Query(query, filter);
		if (matches.GetCount() != 0)
		{
			return matches.GetItems()[0];
		}
		return null;
	}

	internal Container2 GetEnclosingContainer()
	{
		for (ElementBase8 node = (ElementBase8)this; node != null; node = node.GetParent())
		{
			if (node.GetName() == StringDecoder2.GetString(1581113938))
			{
				return (Container2)node;
			}
		}
		return null;
	}

	public ItemCollection24 Query(string query)
	{
		return Query(query, null);
	}

	/// <summary>
	/// A query is a dot-separated list of keys. A key may start with '#' to match GetName only, and
	/// may carry a bracket holding an index, or holding anything non-numeric to mean all matches.
	/// '..' makes the following key deep, '*' characters are dropped, and keys are trimmed. A query
	/// that starts with one decoded prefix begins at the enclosing container instead of at this
	/// node.
	/// </summary>
	public ItemCollection24 Query(string query, INodeFilter filter)
	{
		bool byTagOnly = false;
		bool deep = false;
		bool all = false;
		int index = 0;
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		ItemCollection24 current = new ItemCollection24();
		query = query.Trim();
		if (query.StartsWith(StringDecoder2.GetString(1579562877)))
		{
			ElementBase8 container = GetEnclosingContainer();
			if (container == null || current.GetCount() > 0)
			{
				throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1579564241), query));
			}
			current.Add(container);
			// The prefix removed is eight characters when the text also starts with a second
			// decoded string, and three characters otherwise.
			query = ((!query.StartsWith(StringDecoder2.GetString(1579564172))) ? query.Substring(3) : query.Substring(8));
		}
		else
		{
			current.Add((ElementBase8)this);
		}
		for (int i = 0; i < query.Length; i++)
		{
			char c = query[i];
			switch (c)
			{
			case '[':
			{
				// A missing ']' raises ArgumentException. The bracket content sets index or all
				// for the key being collected, and i jumps to the ']' so the bracket's characters
				// never enter the key.
				int end = query.IndexOf(']', i + 1);
				if (end == -1)
				{
					throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1579564241), query));
				}
				string text = query.Substring(i + 1, end - i - 1).Trim();
				if (text == StringDecoder2.GetString(1580707054))
				{
					all = true;
				}
				else
				{
					int parsed = 0;
					if (int.TryParse(text, out parsed))
					{
						index = parsed;
					}
					else
					{
						all = true;
					}
				}
				i = end;
				continue;
			}
			case '.':
			{
				// deepStep keeps the flag from the previous '..' for the key just finished, while
				// deep is reset for the next key. An empty key, as with a leading dot, applies
				// nothing.
				bool deepStep = deep;
				if (i + 1 < query.Length && query[i + 1] == '.')
				{
					deep = true;
					i++;
				}
				else
				{
					deep = false;
				}
				if (stringBuilder.Length == 0)
				{
					continue;
				}
				// Each finished step replaces current with its matches and clears the per-step
				// flags, so the next key is searched only under those matches.
				current = SelectMatches(current, stringBuilder.ToString().Trim(), byTagOnly, all, index, deepStep, filter);
				byTagOnly = false;
				all = false;
				index = 0;
				stringBuilder.Length = 0;
				stringBuilder.Capacity = 0;
				continue;
			}
			case '#':
				if (stringBuilder.Length != 0)
				{
					throw new System.ArgumentException(string.Format(StringDecoder2.GetString(1579564241), query));
				}
				byTagOnly = true;
				continue;
			case '*':
				continue;
			}
			stringBuilder.Append(query[i]);
		}
		// The last key has no trailing dot, so it is applied here using the deep flag from the
		// '..' before it.
		if (stringBuilder.Length != 0)
		{
			current = SelectMatches(current, stringBuilder.ToString().Trim(), byTagOnly, all, index, deep, filter);
		}
		return current;
	}

	internal interface INodeFilter
	{
		bool __n31ebef65e58554bbd85b5633(ElementBase8 node);
	}
}
