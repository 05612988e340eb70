/*
 * Prepares smart-marker data for a WorkbookDesigner and provides the text helpers its markers
 * need. BuildResultTree calls ResolveMarkerFields, which hides tree nodes outside requested index
 * ranges (MarkBranchesForRemoval, IsPathInRange) and nodes failing filter formulas
 * (TryEvaluateMarkerPath, EvaluateFilter). It then regroups the tree by shared path prefixes
 * through BuildNestedGroups and reorders leaf collections with FilterCollectionItems. State is
 * shared through IsHidden flags on nodes and mutable CellEntry fields (Ranges, FilterField,
 * SortIndex), which are cleared after they take effect so a later pass does not reapply them.
 * CreateDataTable and WrapCollection wrap values as ICellsDataTable, and the remaining methods
 * split marker text and expand row, column and range tokens into cell references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using Aspose.Cells;

internal sealed class SmartMarkerProcessor
{
	/// <summary>
	/// Hides array items whose position falls outside the entries' ranges and reports whether a
	/// whole array ended up hidden. Array items are checked and recursed at the same level because
	/// they share one path segment. Objects move to level + 1 by following each entry's Path
	/// segment at the current level. An object whose followed child array is fully hidden is itself
	/// hidden, and the search of that object stops at the first such entry. Only an array can
	/// return true; objects and scalars return false.
	/// </summary>
	internal static bool MarkBranchesForRemoval(DataNode node, List<CellEntry> entries, int level)
	{
		ValueKind2 kind = node.GetKind();
		if (kind != ValueKind2.IsObject)
		{
			if (kind == ValueKind2.IsArray)
			{
				ArrayNode arrayNode = node as ArrayNode;
				int position = 0;
				int hiddenCount = 0;
				for (int i = 0; i < arrayNode.ItemCount(); i++)
				{
					DataNode item = arrayNode.Items[i];
					// Every entry's range for this level must admit the position; passing
					// ItemCount lets negative bounds count from the end.
					if (!IsPathInRange(entries, level, position, arrayNode.ItemCount()))
					{
						item.IsHidden = true;
						hiddenCount++;
					}
					MarkBranchesForRemoval(item, entries, level);
					position++;
				}
				// An empty array also meets this, since both counts are zero, so it reports as
				// fully hidden.
				if (hiddenCount == arrayNode.ItemCount())
				{
					return true;
				}
			}
		}
		else
		{
			NamedValueList objectNode = node as NamedValueList;
			for (int j = 0; j < entries.Count; j++)
			{
				CellEntry entry = entries[j];
				if (entry.Path != null)
				{
					// Entries whose Path has no segment at this level are skipped.
					string name = (entry.Path.Length <= level) ? null : entry.Path[level];
					if (name != null && MarkBranchesForRemoval(objectNode.FindEntry(name).Value, entries, level + 1))
					{
						objectNode.IsHidden = true;
						break;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false as soon as any entry's range at index level - 1 excludes the position, so
	/// level is 1-based and every entry must agree. A range with two equal bounds excludes
	/// everything unless that bound equals DefaultRange[0]. Otherwise range[0] is an inclusive
	/// start and range[1] an exclusive end, and a bound equal to DefaultRange[1] leaves that side
	/// open. Example with count 5 and range [1, -1], assuming neither bound equals DefaultRange[1]:
	/// start 1, end 5 - 1 = 4, so positions 1, 2 and 3 pass.
	/// </summary>
	internal static bool IsPathInRange(List<CellEntry> entries, int level, int position, int count)
	{
		for (int i = entries.Count - 1; i >= 0; i--)
		{
			CellEntry entry = entries[i];
			// Entries without ranges, or without a range at this level, fall back to DefaultRange.
			int[] range = (entry.Ranges == null || entry.Ranges[level - 1] == null) ? CellEntry.DefaultRange : entry.Ranges[level - 1];
			if (range[0] == range[1])
			{
				if (range[0] != CellEntry.DefaultRange[0])
				{
					return false;
				}
			}
			else
			{
				int bound = range[0];
				if (bound != CellEntry.DefaultRange[1])
				{
					// A negative start counts back from the end: with count 5, -2 becomes 3.
					if (bound < 0)
					{
						bound = count + bound;
					}
					if (position < bound)
					{
						return false;
					}
				}
				bound = range[1];
				if (bound != CellEntry.DefaultRange[1])
				{
					// An end of zero or less also counts from the end, so 0 means the full count.
					if (bound <= 0)
					{
						bound = count + bound;
					}
					if (position >= bound)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Applies ranges and filters, then, when any entry is grouped or sorted, rebuilds the data
	/// into nested groups keyed by path prefixes. Returns null when ResolveMarkerFields yields
	/// nothing, and the resolved tree unchanged when no level is grouped. rootName ends up as the
	/// first Path segment of the last entry that has a Path, and maxDepth as the longest Path plus
	/// SubPath, which sizes the per-level tables.
	/// </summary>
	internal static DataNode BuildResultTree(DataNode root, List<CellEntry> entries, WorkbookDesigner designer)
	{
		string rootName = null;
		int maxDepth = 0;
		foreach (CellEntry entry in entries)
		{
			if (entry.Path != null)
			{
				int depth = entry.Path.Length + ((entry.SubPath == null) ? 0 : entry.SubPath.Length);
				if (maxDepth < depth)
				{
					maxDepth = depth;
				}
				rootName = entry.Path[0];
			}
		}
		DataNode resolved = ResolveMarkerFields(rootName, root, entries, designer);
		if (resolved == null)
		{
			return null;
		}
		bool[] groupedLevels = new bool[maxDepth];
		Hashtable[] levelGroups = new Hashtable[maxDepth];
		Hashtable sortGroups = new Hashtable();
		foreach (CellEntry entry in entries)
		{
			if (entry.Path != null)
			{
				// Tables are indexed by full path length minus 2: Path [root, orders] with SubPath
				// [items, price] has length 4 and lands in index 2. Entries with a one-segment
				// path give -1 and take no part in grouping.
				int levelIndex = entry.Path.Length + ((entry.SubPath == null) ? 0 : entry.SubPath.Length) - 2;
				if (levelIndex >= 0)
				{
					if (levelGroups[levelIndex] == null)
					{
						levelGroups[levelIndex] = new Hashtable();
					}
					if (entry.IsGrouped || -1 != entry.SortIndex)
					{
						groupedLevels[levelIndex] = true;
					}
					Hashtable groups = levelGroups[levelIndex];
					string[] path = entry.Path;
					if (entry.SubPath != null)
					{
						string[] fullPath = new string[path.Length + entry.SubPath.Length];
						Array.Copy(path, fullPath, path.Length);
						Array.Copy(entry.SubPath, 0, fullPath, path.Length, entry.SubPath.Length);
						path = fullPath;
					}
					// The last segment is dropped so groups are keyed by the parent path; in the
					// example above the parent is [root, orders, items].
					string[] parentPath = new string[path.Length - 1];
					Array.Copy(path, parentPath, path.Length - 1);
					path = parentPath;
					string sortKey = null;
					// Sorted entries with a SubPath share one list per parent path, keyed by its
					// segments joined with "@", e.g. "root@orders@items".
					if (-1 != entry.SortIndex && entry.SubPath != null)
					{
						sortKey = path[0];
						for (int i = 1; i < path.Length; i++)
						{
							sortKey = sortKey + "@" + path[i];
						}
						List<CellEntry> sortEntries = sortGroups[sortKey] as List<CellEntry>;
						if (sortEntries == null)
						{
							sortEntries = new List<CellEntry>();
							sortGroups[sortKey] = sortEntries;
						}
						if (entry.SortIndex != -1)
						{
							// SortIndex is 1-based; an index beyond the current list appends,
							// otherwise the entry is inserted at that slot, pushing later entries
							// back.
							int index = entry.SortIndex - 1;
							if (index >= sortEntries.Count)
							{
								sortEntries.Add(entry);
							}
							else
							{
								sortEntries.Insert(index, entry);
							}
						}
					}
					// Each prefix of the parent path ("root", "root@orders", "root@orders@items")
					// gets a GroupEntry in this level's table that lists the distinct parent paths
					// sharing it.
					string groupKey = path[0];
					for (int j = 0; j < path.Length; j++)
					{
						if (0 < j)
						{
							groupKey = groupKey + "@" + path[j];
						}
						GroupEntry group = groups[groupKey] as GroupEntry;
						if (group == null)
						{
							group = new GroupEntry();
							groups[groupKey] = group;
						}
						// Each entry overwrites SortKey, so the last entry processed for a prefix
						// decides it, including null from unsorted entries.
						group.SortKey = sortKey;
						List<string[]> groupPaths = group.Paths;
						bool found = false;
						// Paths are compared segment by segment so the same parent path is
						// recorded only once per group.
						for (int k = 0; k < groupPaths.Count; k++)
						{
							string[] existing = groupPaths[k];
							if (existing.Length == path.Length)
							{
								bool same = true;
								for (int l = path.Length - 1; l >= 0; l--)
								{
									if (existing[l] != path[l])
									{
										same = false;
										break;
									}
								}
								if (same)
								{
									found = true;
									break;
								}
							}
						}
						if (!found)
						{
							groupPaths.Add(path);
						}
					}
				}
			}
		}
		bool anyGrouped = false;
		// Scanning from the deepest level down, once a grouped level is seen every shallower level
		// is marked too, so grouping at index 2 also marks 1 and 0.
		for (int m = groupedLevels.Length - 1; m >= 0; m--)
		{
			if (groupedLevels[m])
			{
				anyGrouped = true;
			}
			if (anyGrouped)
			{
				groupedLevels[m] = true;
			}
		}
		if (!anyGrouped)
		{
			return resolved;
		}
		DataNode result = BuildNestedGroups(resolved, 0, rootName, levelGroups, groupedLevels, designer, sortGroups);
		// Sort indexes are reset to -1 after use so the same entries are not sorted again on a
		// later call.
		foreach (List<CellEntry> sortEntries in sortGroups.Values)
		{
			foreach (CellEntry sortEntry in sortEntries)
			{
				sortEntry.SortIndex = -1;
			}
		}
		return result;
	}

	/// <summary>
	/// Builds one grouped object for node, starting at level with key as the joined path prefix. It
	/// takes the GroupEntry found for key in the first level table at or after level, and that
	/// table's index becomes depth. Returns null when no table holds key or no named child yields
	/// items, and returns node itself when depth is 0. Every parent path of the group contributes
	/// its last segment as a member name, whose found nodes become an array either directly or
	/// after grouping one level deeper.
	/// </summary>
	internal static DataNode BuildNestedGroups(DataNode node, int level, string key, Hashtable[] levelGroups, bool[] groupedLevels, WorkbookDesigner designer, Hashtable sortGroups)
	{
		int depth = level;
		GroupEntry group = null;
		List<string[]> groupPaths = null;
		while (depth < levelGroups.Length)
		{
			Hashtable groups = levelGroups[depth];
			if (groups != null)
			{
				group = (groups[key] as GroupEntry);
				if (group != null)
				{
					groupPaths = group.Paths;
					break;
				}
			}
			depth++;
		}
		if (groupPaths == null)
		{
			return null;
		}
		if (depth == 0)
		{
			return node;
		}
		string[] names = new string[groupPaths.Count];
		string[][] paths = new string[groupPaths.Count][];
		List<CellEntry> sortEntries = null;
		for (int i = 0; i < groupPaths.Count; i++)
		{
			paths[i] = groupPaths[i];
			names[i] = paths[i][paths[i].Length - 1];
			// A sort list applies only when some parent path ends exactly at depth and the group
			// carries a SortKey.
			if (paths[i].Length - 1 == depth && group.SortKey != null)
			{
				sortEntries = (sortGroups[group.SortKey] as List<CellEntry>);
			}
		}
		List<DataNode>[] found = new List<DataNode>[names.Length];
		// found is handed to Collect and read afterwards with found[k] taken as the nodes for
		// names[k]; only non-null, non-empty lists count.
		node.Collect(paths[0], level + 1, depth, names, found);
		bool anyFound = false;
		for (int j = 0; j < found.Length; j++)
		{
			if (found[j] != null && found[j].Count > 0)
			{
				anyFound = true;
				break;
			}
		}
		if (!anyFound)
		{
			return null;
		}
		NamedValueList result = new NamedValueList();
		for (int k = 0; k < names.Length; k++)
		{
			if (found[k] != null)
			{
				ArrayNode arrayNode = new ArrayNode();
				// Nodes are used as they are when this path ends at depth or the next level is not
				// grouped; otherwise each found node is grouped again one level deeper and nodes
				// that yield nothing are dropped.
				if (paths[k].Length - 1 == depth || (depth + 1 < groupedLevels.Length && !groupedLevels[depth + 1]))
				{
					arrayNode.Items = found[k];
				}
				else
				{
					string childKey = key;
					// The child key extends key with the segments of paths[k] from index level up
					// to depth, stopping before its last segment, each joined with "@".
					for (int l = level; l <= depth && l < paths[k].Length - 1; l++)
					{
						string prefix = childKey;
						childKey = prefix + "@" + paths[k][l];
					}
					for (int m = 0; m < found[k].Count; m++)
					{
						DataNode child = BuildNestedGroups(found[k][m], depth + 1, childKey, levelGroups, groupedLevels, designer, sortGroups);
						if (child != null)
						{
							arrayNode.AddItem(child);
						}
					}
				}
				if (arrayNode.ItemCount() > 0)
				{
					// Only leaf collections, whose path ends at depth, are reordered, and the sort
					// field is read at depth + 1.
					if (paths[k].Length - 1 == depth && sortEntries != null)
					{
						arrayNode = FilterCollectionItems(arrayNode, sortEntries, designer.Context, depth + 1);
					}
					result.SetValue(names[k], arrayNode);
				}
			}
		}
		if (result.Count() == 0)
		{
			return null;
		}
		// Segments between level and depth are restored as wrapper objects named from paths[0]:
		// with level 0 and depth 3 the result becomes {paths[0][1]: {paths[0][2]: result}}.
		for (int n = depth - 1; n > level; n--)
		{
			NamedValueList wrapper = new NamedValueList();
			wrapper.SetValue(paths[0][n], result);
			result = wrapper;
		}
		return result;
	}

	/// <summary>
	/// Reorders the collection by the sort entries. One column of formula values is built per entry
	/// with one cell per item, and each entry's IsDescending sets its direction. The index array
	/// from MergeRangeSegments is applied as the new item order; when that call returns null the
	/// original collection is returned unchanged.
	/// </summary>
	internal static ArrayNode FilterCollectionItems(ArrayNode collection, List<CellEntry> entries, EvalContext3 context, int level)
	{
		FormulaValue2[][] columns = new FormulaValue2[entries.Count][];
		for (int i = 0; i < columns.Length; i++)
		{
			columns[i] = new FormulaValue2[collection.ItemCount()];
		}
		FlagSet2 ascending = FlagSet2.Create(entries.Count);
		for (int j = 0; j < columns.Length; j++)
		{
			CellEntry entry = entries[j];
			ascending[j] = !entry.IsDescending;
		}
		int itemIndex = 0;
		for (itemIndex = 0; itemIndex < collection.ItemCount(); itemIndex++)
		{
			DataNode item = collection.Items[itemIndex];
			NamedValueList objectItem = item as NamedValueList;
			// A non-object item contributes one value, read under the name "id", to every column;
			// object items start from null and take each column's named field when it exists.
			object value = (objectItem == null) ? JsonDataTable.ResolveValue(item, "id", 0) : null;
			for (int k = 0; k < entries.Count; k++)
			{
				CellEntry entry = entries[k];
				// The field name at this level comes from Path, or from SubPath once level runs
				// past Path; e.g. Path length 2 with level 3 reads SubPath[1].
				string name = (level < entry.Path.Length) ? entry.Path[level] : entry.SubPath[level - entry.Path.Length];
				if (objectItem != null)
				{
					NamedNode field = objectItem.FindEntry(name);
					if (field != null)
					{
						value = JsonDataTable.ResolveValue(field.Value, name, 0);
					}
				}
				columns[k][itemIndex] = ValueConverter2.WrapArrayOrValue(value, context);
			}
		}
		Cursor2[] cursors = new Cursor2[columns.Length];
		for (int m = 0; m < cursors.Length; m++)
		{
			// After the loop itemIndex equals the item count, so each cursor spans all rows of its
			// column.
			cursors[m] = new MatchCursor(ValueKind6.Array, ValueKind4.Array, new TermList(columns[m]), true, 0, itemIndex, NullTypeMarker.NullRef, 0, false, false);
		}
		int[] order = ArrayFormulaFunctions.MergeRangeSegments(cursors, context, ascending, 0, null);
		if (order == null)
		{
			return collection;
		}
		ArrayNode sorted = new ArrayNode();
		for (int n = 0; n < order.Length; n++)
		{
			sorted.AddItem(collection.Items[order[n]]);
		}
		return sorted;
	}

	/// <summary>
	/// Applies index ranges and filter formulas to the tree and returns the root's child, or root
	/// itself when there was nothing to apply. Ranges are applied once through
	/// MarkBranchesForRemoval from level 1 and then cleared on every entry. Filters are
	/// deduplicated by FilterField.Id, evaluated along each entry's full path by
	/// TryEvaluateMarkerPath, and then cleared on every entry, so a second call with the same
	/// entries does no filtering.
	/// </summary>
	internal static DataNode ResolveMarkerFields(string rootName, DataNode root, List<CellEntry> entries, WorkbookDesigner designer)
	{
		bool hasRanges = false;
		foreach (CellEntry entry in entries)
		{
			if (entry.Ranges != null)
			{
				for (int i = 0; i < entry.Ranges.Length; i++)
				{
					// Only a range differing from DefaultRange counts; entries whose ranges are
					// all default leave the tree untouched.
					if (entry.Ranges[i] != null && (entry.Ranges[i][0] != CellEntry.DefaultRange[0] || entry.Ranges[i][1] != CellEntry.DefaultRange[1]))
					{
						hasRanges = true;
						break;
					}
				}
				if (hasRanges)
				{
					break;
				}
			}
		}
		if (hasRanges)
		{
			MarkBranchesForRemoval(root, entries, 1);
			foreach (CellEntry entry in entries)
			{
				entry.Ranges = null;
			}
		}
		List<CellEntry> filtered = new List<CellEntry>();
		foreach (CellEntry entry in entries)
		{
			FieldDescriptor filter = entry.FilterField;
			if (filter != null)
			{
				bool known = false;
				// Entries sharing a filter Id collapse to one, keeping the entry with the longest
				// Path.
				for (int j = 0; j < filtered.Count; j++)
				{
					if (filter.Id == filtered[j].FilterField.Id)
					{
						CellEntry existing = filtered[j];
						if (existing.Path.Length < entry.Path.Length)
						{
							filtered[j] = entry;
						}
						known = true;
					}
				}
				if (!known)
				{
					filtered.Add(entry);
				}
			}
		}
		if (filtered.Count == 0)
		{
			if (hasRanges)
			{
				DataNode child = root.GetChild();
				// The range pass may have hidden root, so it is unhidden before its child is
				// returned.
				root.SetHidden(false);
				return child;
			}
			return root;
		}
		foreach (CellEntry entry in filtered)
		{
			FieldDescriptor filter = entry.FilterField;
			entry.FilterField = null;
			if (filter != null)
			{
				int[] matches = null;
				// Evaluation depth starts one past the filter's own depth and is raised to one
				// past the deepest referenced field.
				int depth = filter.Depth + 1;
				if (filter.ReferencePaths != null)
				{
					matches = new int[filter.ReferencePaths.Length];
					// Referenced fields are looked up only on a filter's first use and cached in
					// ReferencedFields; only one-segment reference paths are looked up, by
					// sheet-qualified name.
					bool createReferences = filter.ReferencedFields == null;
					if (createReferences)
					{
						filter.ReferencedFields = new FieldDescriptor[filter.ReferencePaths.Length];
					}
					for (int k = 0; k < filter.ReferencePaths.Length; k++)
					{
						string[] referencePath = filter.ReferencePaths[k];
						if (createReferences && referencePath.Length == 1)
						{
							FieldDescriptor referenced = FindFieldDescriptor(designer.CurrentCells.Worksheet.Name, referencePath[0].ToLower(), designer.FieldDescriptors);
							filter.ReferencedFields[k] = referenced;
						}
						if (filter.ReferencedFields[k] != null && filter.ReferencedFields[k].Depth + 1 > depth)
						{
							depth = filter.ReferencedFields[k].Depth + 1;
						}
						// matches[k] ends as the index of the last leading segment the reference
						// path shares with the entry's Path: [root, orders, qty] against [root,
						// orders] gives 1. It stays 0 when even the first segment differs.
						for (int l = 0; l < referencePath.Length && l < entry.Path.Length; l++)
						{
							if (!StringHelper.NameEquals(referencePath[l], entry.Path[l]))
							{
								break;
							}
							matches[k] = l;
						}
					}
				}
				string[] path = entry.Path;
				if (entry.SubPath != null)
				{
					string[] fullPath = new string[path.Length + entry.SubPath.Length];
					Array.Copy(path, fullPath, path.Length);
					Array.Copy(entry.SubPath, 0, fullPath, path.Length, entry.SubPath.Length);
					path = fullPath;
				}
				// The chain array holds the node at each level of the walk, starting from root at
				// level 1.
				TryEvaluateMarkerPath(new DataNode[path.Length], root, 1, depth, path, matches, filter, designer);
			}
		}
		foreach (CellEntry entry in entries)
		{
			entry.FilterField = null;
		}
		// The walk may also have hidden root, so it is unhidden before its child is returned.
		DataNode result = root.GetChild();
		root.SetHidden(false);
		return result;
	}

	/// <summary>
	/// Walks node along path and returns true when node is, or becomes, hidden. chain[level - 1]
	/// records the node so EvaluateFilter can read ancestors. Once level reaches depth the filter
	/// decides, and a failing filter returns true so the caller hides its object. Objects follow
	/// path[level]; arrays test every item at the same level and hide themselves only when all
	/// items are hidden. A false result clears this level's chain slot.
	/// </summary>
	internal static bool TryEvaluateMarkerPath(DataNode[] chain, DataNode node, int level, int depth, string[] path, int[] matches, FieldDescriptor filter, WorkbookDesigner designer)
	{
		chain[level - 1] = node;
		if (node.IsHidden)
		{
			return true;
		}
		if (level >= depth)
		{
			return !(bool)EvaluateFilter(filter, chain, matches, designer, 0);
		}
		switch (node.GetKind())
		{
		case ValueKind2.IsObject:
		{
			// A missing field is judged by the filter with the ancestors gathered so far.
			NamedNode field = (node as NamedValueList).FindEntry(path[level]);
			if (field == null)
			{
				return !(bool)EvaluateFilter(filter, chain, matches, designer, 0);
			}
			if (field.IsHidden)
			{
				return true;
			}
			// At the last path segment the field value is put in the chain just for the
			// evaluation, and the object itself is hidden when the filter fails.
			if (level == path.Length - 1)
			{
				chain[level] = field.Value;
				bool passed = (bool)EvaluateFilter(filter, chain, matches, designer, 0);
				chain[level] = null;
				node.IsHidden = !passed;
				return node.IsHidden;
			}
			if (TryEvaluateMarkerPath(chain, field.Value, level + 1, depth, path, matches, filter, designer))
			{
				node.IsHidden = true;
				return true;
			}
			break;
		}
		case ValueKind2.IsArray:
		{
			ArrayNode arrayNode = node as ArrayNode;
			int hiddenCount = 0;
			for (int i = 0; i < arrayNode.ItemCount(); i++)
			{
				if (TryEvaluateMarkerPath(chain, arrayNode.Items[i], level, depth, path, matches, filter, designer))
				{
					hiddenCount++;
				}
			}
			// An empty array also counts as fully hidden, since both counts are zero.
			if (hiddenCount == arrayNode.ItemCount())
			{
				node.IsHidden = true;
				return true;
			}
			break;
		}
		default:
			if (level >= depth)
			{
				return !(bool)EvaluateFilter(filter, chain, matches, designer, 0);
			}
			break;
		}
		chain[level - 1] = null;
		return false;
	}

	/// <summary>
	/// Binds each referenced value to the filter's parameters, then parses and evaluates its
	/// formula on the current worksheet. At nesting 0 the result is a bool, with any formula error
	/// read as false; nested calls return the raw value or error value so it can feed an outer
	/// filter. Values missing from the data are computed recursively from another field descriptor
	/// named by the reference's last segment.
	/// </summary>
	private static object EvaluateFilter(FieldDescriptor filter, DataNode[] chain, int[] matches, WorkbookDesigner designer, int nesting)
	{
		Cells cells = designer.CurrentCells;
		Hashtable descriptors = designer.FieldDescriptors;
		EvalContext3 context = designer.Context;
		for (int i = 0; i < filter.ReferencePaths.Length; i++)
		{
			string[] referencePath = filter.ReferencePaths[i];
			// The owner is the chain node one above the referenced field: [root, orders, qty]
			// reads qty from chain[1]; one-segment paths, or paths deeper than the chain, read
			// from chain[0].
			DataNode owner = (referencePath.Length < 2 || referencePath.Length - 2 >= chain.Length) ? chain[0] : chain[referencePath.Length - 2];
			object value = null;
			if (matches != null)
			{
				int matched = matches[i];
				// When the shared prefix reaches the owner the last segment is read directly;
				// otherwise the remaining segments are resolved from chain[matched], starting at
				// segment matched + 1.
				value = ((matched == referencePath.Length - 1) ? JsonDataTable.ResolveValue(owner, referencePath[referencePath.Length - 1], 0) : JsonDataTable.ResolveNestedValue(chain[matched], referencePath, matched + 1));
			}
			else
			{
				value = JsonDataTable.ResolveValue(owner, referencePath[referencePath.Length - 1], 0);
			}
			if (value == null)
			{
				FieldDescriptor referenced = FindFieldDescriptor(cells.Worksheet.Name, referencePath[referencePath.Length - 1].ToLower(), descriptors);
				if (referenced != null)
				{
					value = EvaluateFilter(referenced, chain, null, designer, nesting + 1);
				}
			}
			// Arrays are flattened to their values before being wrapped as a formula value.
			if (value != null && value is ArrayNode)
			{
				value = ((ArrayNode)value).GetValues();
			}
			if (filter.Parameters[i] != null)
			{
				filter.Parameters[i].Token.Value = ValueConverter2.WrapArrayOrValue(value, context);
			}
		}
		context.ActiveSheet = cells.Worksheet;
		// The formula is parsed again on every evaluation.
		FormulaValue2 result = context.Parse(filter.Formula, 0, -1).Evaluate(context);
		if (result.IsError())
		{
			if (nesting == 0)
			{
				return false;
			}
			return ((ErrorValue)result).GetErrorValue();
		}
		else
		{
			if (nesting == 0)
			{
				return result.GetStatus(context).ToBoolean();
			}
			return result.GetValue();
		}
	}

	/// <summary>
	/// Prefers the sheet-scoped key, e.g. sheet "Sheet1" with name "total" gives "sheet1.r.total",
	/// and falls back to the bare name. Callers pass the name already lowercased.
	/// </summary>
	private static FieldDescriptor FindFieldDescriptor(string sheetName, string name, Hashtable descriptors)
	{
		string key = sheetName.ToLower() + ".r." + name;
		FieldDescriptor descriptor = descriptors[key] as FieldDescriptor;
		if (descriptor == null)
		{
			descriptor = (descriptors[name] as FieldDescriptor);
		}
		return descriptor;
	}

	/// <summary>
	/// Wraps a value as a data table by its runtime type. JSON nodes get JsonDataTable; int, double
	/// and string arrays become one-column tables named name; a byte array is kept as one item, so
	/// it becomes one row rather than one row per byte. Other collections go through
	/// WrapCollection, with object arrays falling back to the factory when that yields null. Any
	/// other value, null included, is wrapped in a one-item ArrayList and retried; for null that
	/// ends in WrapCollection returning null.
	/// </summary>
	[UsageTag]
	public static ICellsDataTable CreateDataTable(Workbook workbook, string name, object value)
	{
		if (value is DataNode)
		{
			return new JsonDataTable((DataNode)value, name);
		}
		if (value is int[])
		{
			int[] intValues = (int[])value;
			string[] fieldNames = new string[]
			{
				name
			};
			return workbook.CellsDataTableFactory.GetInstance(intValues, fieldNames);
		}
		if (value is double[])
		{
			double[] doubleValues = (double[])value;
			string[] fieldNames2 = new string[]
			{
				name
			};
			return workbook.CellsDataTableFactory.GetInstance(doubleValues, fieldNames2);
		}
		if (value is string[])
		{
			object[] stringValues = (string[])value;
			string[] fieldNames3 = new string[]
			{
				name
			};
			return workbook.CellsDataTableFactory.GetInstance(stringValues, fieldNames3);
		}
		if (value is byte[])
		{
			object[] items = new object[]
			{
				value
			};
			string[] fieldNames4 = new string[]
			{
				name
			};
			return workbook.CellsDataTableFactory.GetInstance(items, fieldNames4);
		}
		if (value is ICollection)
		{
			ICollection collection = (ICollection)value;
			List<string> propertyNames = new List<string>();
			ICellsDataTable cellsDataTable = WrapCollection(collection, propertyNames, true, new string[]
			{
				name
			}, false);
			if (cellsDataTable == null && value is object[])
			{
				object[] objectValues = (object[])value;
				string[] fieldNames5 = new string[]
				{
					name
				};
				return workbook.CellsDataTableFactory.GetInstance(objectValues, fieldNames5);
			}
			return cellsDataTable;
		}
		ArrayList single = new ArrayList();
		single.Add(value);
		return CreateDataTable(workbook, name, single);
	}

	internal static bool IsNullOrEmptyValue(object value)
	{
		// Whitespace-only strings are not treated as empty.
		return value == null || value is DBNull || (value is string && (string)value == string.Empty);
	}

	/// <summary>
	/// Splits marker text such as f(a,[x,y],g(1,2)) into f, a, [x,y] and g(1,2). Only the first '('
	/// in the whole text ends the name; every later '(' is copied through to its matching ')' so
	/// nested calls stay whole. ')' and ',' close the current part, bracketed text and quoted
	/// strings are copied whole with doubled quotes kept, and an empty final part is dropped.
	/// </summary>
	[UsageTag]
	internal static string[] SplitTopLevelArguments(string text)
	{
		char[] chars = text.ToCharArray();
		StringBuilder current = new StringBuilder(chars.Length);
		int depth = 0;
		List<string> parts = new List<string>();
		int parenCount = 0;
		for (int i = 0; i < chars.Length; i++)
		{
			switch (chars[i])
			{
			case '(':
				parenCount++;
				if (1 != parenCount)
				{
					current.Append(chars[i]);
					depth = 1;
					i++;
					while (i < chars.Length)
					{
						current.Append(chars[i]);
						if (chars[i] == ')')
						{
							depth--;
							if (depth == 0)
							{
								break;
							}
						}
						else if (chars[i] == '(')
						{
							depth++;
						}
						i++;
					}
				}
				else
				{
					parts.Add(current.ToString());
					current = new StringBuilder(chars.Length);
				}
				break;
			case ')':
				parts.Add(current.ToString());
				current = new StringBuilder(chars.Length);
				break;
			case ',':
				parts.Add(current.ToString());
				current = new StringBuilder(chars.Length);
				break;
			case '[':
				current.Append(chars[i]);
				depth = 1;
				i++;
				while (i < chars.Length)
				{
					current.Append(chars[i]);
					if (chars[i] == ']')
					{
						depth--;
						if (depth == 0)
						{
							break;
						}
					}
					else if (chars[i] == '[')
					{
						depth++;
					}
					i++;
				}
				break;
			case '"':
				current.Append(chars[i]);
				i++;
				while (i < chars.Length)
				{
					if (chars[i] != '"')
					{
						current.Append(chars[i]);
					}
					else
					{
						current.Append(chars[i]);
						if (i + 1 >= chars.Length || chars[i + 1] != '"')
						{
							break;
						}
						// A doubled quote is an escaped quote: both characters are kept and
						// scanning continues inside the string.
						current.Append(chars[i++]);
					}
					i++;
				}
				break;
			default:
				current.Append(chars[i]);
				break;
			}
		}
		if (current.Length > 0)
		{
			parts.Add(current.ToString());
		}
		string[] result = new string[parts.Count];
		for (int j = 0; j < result.Length; j++)
		{
			result[j] = parts[j];
		}
		return result;
	}

	/// <summary>
	/// Splits name(args) into the name and the text between the outer parentheses, or returns the
	/// text with null when it does not end in ')' or has no usable '('. Requires non-empty text. A
	/// '(' inside a leading bracketed name is skipped: [a.b].f(x) gives [a.b].f and x, while f(x)
	/// gives f and x.
	/// </summary>
	internal static string[] SplitMethodCall(string text)
	{
		if (text[text.Length - 1] != ')')
		{
			return new string[]
			{
				text,
				null
			};
		}
		bool inBrackets = false;
		for (int i = 0; i < text.Length; i++)
		{
			switch (text[i])
			{
			case '(':
				if (!inBrackets)
				{
					string name = text.Substring(0, i);
					string arguments = text.Substring(i + 1, text.Length - 1 - (i + 1));
					return new string[]
					{
						name,
						arguments
					};
				}
				break;
			case '[':
				if (i == 0)
				{
					inBrackets = true;
				}
				break;
			case ']':
				// After ']', ".[" opens another bracketed segment, "." followed by anything else
				// leaves brackets, and "(" ends them; a ']' within the last two characters changes
				// nothing.
				if (inBrackets && i + 2 < text.Length)
				{
					if (text[i + 1] == '.')
					{
						if (text[i + 2] == '[')
						{
							inBrackets = true;
							i += 2;
						}
						else
						{
							inBrackets = false;
							i++;
						}
					}
					else if (text[i + 1] == '(')
					{
						inBrackets = false;
					}
				}
				break;
			}
		}
		return new string[]
		{
			text,
			null
		};
	}

	/// <summary>
	/// Splits on delimiter outside (), [] and {}; the bracket characters themselves are dropped and
	/// quotes are unwrapped. Example with ',': a,(b,c),"x,y" gives a, b,c and x,y. A "//" ends the
	/// scan with its first slash kept, and the result always has at least one part, a single empty
	/// string for empty text.
	/// </summary>
	internal static string[] SplitOnDelimiter(string text, char delimiter)
	{
		StringBuilder current = new StringBuilder();
		char[] chars = text.ToCharArray();
		int depth = 0;
		List<string> parts = new List<string>();
		for (int i = 0; i < chars.Length; i++)
		{
			if (delimiter == chars[i] && depth == 0)
			{
				parts.Add(current.ToString());
				current = new StringBuilder();
			}
			else
			{
				switch (chars[i])
				{
				case '(':
				case '[':
				case '{':
					depth++;
					break;
				case ')':
				case ']':
				case '}':
					depth--;
					break;
				case '"':
					i = ReadQuotedText(current, chars, i);
					break;
				case '/':
					current.Append(chars[i]);
					if (i + 1 < chars.Length && chars[i + 1] == '/')
					{
						i = chars.Length;
					}
					break;
				default:
					current.Append(chars[i]);
					break;
				}
			}
		}
		parts.Add(current.ToString());
		string[] result = new string[parts.Count];
		for (int j = 0; j < result.Length; j++)
		{
			result[j] = parts[j];
		}
		return result;
	}

	/// <summary>
	/// Appends the quoted text after start without its quotes, turning a doubled quote into one,
	/// and returns the index of the closing quote, or the text length when unclosed; the caller's
	/// loop then steps past it.
	/// </summary>
	private static int ReadQuotedText(StringBuilder builder, char[] chars, int start)
	{
		int i = 0;
		i = start + 1;
		while (i < chars.Length)
		{
			if (chars[i] != '"')
			{
				builder.Append(chars[i]);
			}
			else
			{
				if (i + 1 >= chars.Length || chars[i + 1] != '"')
				{
					break;
				}
				builder.Append('"');
				i++;
			}
			i++;
		}
		return i;
	}

	/// <summary>
	/// Splits formula arguments on top-level commas while keeping every other character, brackets
	/// and quotes included: SUM(a,b),"x,y",c gives SUM(a,b), "x,y" and c. A comma right after ':'
	/// never splits and is kept. A "//" stops the scan with its first slash kept.
	/// </summary>
	internal static string[] SplitFormulaArguments(string text)
	{
		StringBuilder current = new StringBuilder();
		char[] chars = text.ToCharArray();
		int depth = 0;
		List<string> parts = new List<string>();
		for (int i = 0; i < chars.Length; i++)
		{
			current.Append(chars[i]);
			char c = chars[i];
			switch (c)
			{
			case ',':
				if (depth == 0 && (i == 0 || chars[i - 1] != ':'))
				{
					parts.Add(current.ToString(0, current.Length - 1));
					current = new StringBuilder();
				}
				break;
			case '.':
				continue;
			case '/':
				if (i + 1 < chars.Length && chars[i + 1] == '/')
				{
					i = chars.Length;
				}
				break;
			default:
				switch (c)
				{
				case '(':
				case '[':
				case '{':
					depth++;
					break;
				case ')':
				case ']':
				case '}':
					depth--;
					break;
				case '"':
					i = ReadQuotedArgument(current, chars, i, false);
					break;
				}
				break;
			}
		}
		parts.Add(current.ToString());
		string[] result = new string[parts.Count];
		for (int j = 0; j < result.Length; j++)
		{
			result[j] = parts[j];
		}
		return result;
	}

	/// <summary>
	/// Appends the quoted text after start including its closing quote, keeping doubled quotes
	/// doubled unless collapseQuotes is set, and returns the index of the closing quote or the text
	/// length when unclosed.
	/// </summary>
	private static int ReadQuotedArgument(StringBuilder builder, char[] chars, int start, bool collapseQuotes)
	{
		int i = 0;
		i = start + 1;
		while (i < chars.Length)
		{
			builder.Append(chars[i]);
			if (chars[i] != '"')
			{
				i++;
				continue;
			}
			if (i + 1 >= chars.Length || chars[i + 1] != '"')
			{
				break;
			}
			if (!collapseQuotes)
			{
				builder.Append('"');
			}
			i += 2;
		}
		return i;
	}

	[UsageTag]
	internal static int IndexOfIgnoreCase(string[] values, string value)
	{
		// The comparison ignores case; -1 means no match.
		for (int i = 0; i < values.Length; i++)
		{
			if (string.Compare(values[i], value, true) == 0)
			{
				return i;
			}
		}
		return -1;
	}

	[UsageTag]
	internal static string StripBrackets(string text)
	{
		// Only text longer than two characters is unwrapped, so [x] gives x while [] comes back
		// unchanged.
		if (text != null && text.Length > 2 && text[0] == '[' && text[text.Length - 1] == ']')
		{
			text = text.Substring(1, text.Length - 2);
			if (text == null || text == string.Empty)
			{
				return null;
			}
		}
		return text;
	}

	/// <summary>
	/// Converts a length with an optional unit suffix into units, given unitsPerInch. The suffix is
	/// the run of trailing letters; with none the unit is points. "in" multiplies by unitsPerInch,
	/// "cm" also divides by 2.54, a suffix matching the string-table entry returns the amount
	/// truncated, and any other suffix is treated as points, divided by 72. Results round half up:
	/// "2cm" at 1440 gives 2880 / 2.54 + 0.5 ≈ 1134.36, so 1134; "12pt" or "12" gives 240.
	/// </summary>
	[UsageTag]
	internal static int ParseLengthToUnits(string text, int unitsPerInch)
	{
		int unitStart = -1;
		for (int i = text.Length - 1; i >= 0; i--)
		{
			if (!char.IsLetter(text[i]))
			{
				unitStart = i + 1;
				break;
			}
		}
		// Text made only of letters, or empty text, yields 0.
		if (unitStart == -1)
		{
			return 0;
		}
		double amount = 0.0;
		string unit = "pt";
		if (unitStart == text.Length)
		{
			// double.Parse uses the current culture and throws on text that is not a number.
			amount = double.Parse(text);
		}
		else
		{
			amount = double.Parse(text.Substring(0, unitStart));
			unit = text.Substring(unitStart);
		}
		string a = unit.Trim().ToLower();
		if (a == StringTable.GetString(-301252980))
		{
			return (int)amount;
		}
		if (a == "in")
		{
			return (int)(amount * (double)unitsPerInch + 0.5);
		}
		if (a == "cm")
		{
			return (int)(amount * (double)unitsPerInch / 2.54 + 0.5);
		}
		return (int)(amount * (double)unitsPerInch / 72.0 + 0.5);
	}

	/// <summary>
	/// Collects the leaf values reached by following path from index level through every row of a
	/// JsonDataTable, turning each intermediate value into a table with CreateDataTable and
	/// recursing. Other table types add nothing.
	/// </summary>
	internal static void CollectRowValues(ICellsDataTable table, string[] path, int level, ArrayList values, Workbook workbook)
	{
		JsonDataTable jsonTable = table as JsonDataTable;
		if (jsonTable == null)
		{
			return;
		}
		int index = level;
		jsonTable.BeforeFirst();
		while (jsonTable.Next())
		{
			string fieldName = path[index];
			object value = jsonTable[fieldName];
			if (index + 1 < path.Length)
			{
				CollectRowValues(CreateDataTable(workbook, fieldName, value), path, index + 1, values, workbook);
			}
			else
			{
				values.Add(value);
			}
		}
	}

	/// <summary>
	/// Counts the records an entry will produce. For JSON data a direct entry uses the table's row
	/// count, otherwise the number of leaf values along entry.Path from its second segment, which
	/// may be 0. For other tables it sums, over all rows, the size of the field's collection or of
	/// the items collected along path, and returns at least 1.
	/// </summary>
	[UsageTag]
	internal static int CountRecords(ICellsDataTable table, CellEntry entry, string[] path, Workbook workbook)
	{
		if (table is JsonDataTable)
		{
			if (entry.IsDirect)
			{
				return table.Count;
			}
			ArrayList values = new ArrayList();
			CollectRowValues(table, entry.Path, 1, values, workbook);
			return values.Count;
		}
		else
		{
			int count = 0;
			if (path.Length == 1)
			{
				table.BeforeFirst();
				while (table.Next())
				{
					object value = table[entry.FieldName];
					if (value is ICollection)
					{
						count += ((ICollection)value).Count;
					}
				}
			}
			else
			{
				table.BeforeFirst();
				while (table.Next())
				{
					object items = table[entry.FieldName];
					ArrayList collected = ArrayAccessor.CollectItems(path, 0, items);
					count += collected.Count;
				}
			}
			if (count == 0)
			{
				return 1;
			}
			return count;
		}
	}

	/// <summary>
	/// Chooses a table type from the collection's first element, and returns null when that element
	/// is null. An empty collection uses the properties of its first generic argument, e.g.
	/// List&lt;T&gt; uses T's, and returns null when it has none. A single descriptor-backed item
	/// whose only property holds a collection is unwrapped, recording that property name.
	/// Dictionaries, nested collections and types with public properties get dedicated tables;
	/// strings, DateTimes and other values end in DataTableWrapper holding the items.
	/// </summary>
	[UsageTag]
	internal static ICellsDataTable WrapCollection(ICollection collection, List<string> propertyNames, bool singleColumn, string[] fieldNames, bool flattenItems)
	{
		IEnumerator enumerator = collection.GetEnumerator();
		if (enumerator.MoveNext())
		{
			object first = enumerator.Current;
			if (first == null)
			{
				return null;
			}
			if (first is ICustomTypeDescriptor)
			{
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(first);
				if (propertyNames != null && collection.Count == 1 && properties.Count == 1)
				{
					object value = properties[0].GetValue(first);
					if (value is ICollection)
					{
						propertyNames.Add(properties[0].Name);
						return WrapCollection((ICollection)value, propertyNames, singleColumn, null, flattenItems);
					}
				}
				return new CollectionDataTable(collection, properties, first);
			}
			if (first is IDictionary<string, object>)
			{
				return new DictionaryDataTable(collection, first);
			}
			if (first is Hashtable)
			{
				return new DictionaryDataTable(collection, first);
			}
			if (first is ICollection)
			{
				return new EnumerableDataTable(collection, (ICollection)first, flattenItems);
			}
			if (first is object[])
			{
				return new EnumerableDataTable(collection, (object[])first, flattenItems);
			}
			Type type = first.GetType();
			PropertyInfo[] typeProperties = null;
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.DateTime:
				break;
			case TypeCode.String:
				break;
			default:
				typeProperties = type.GetProperties();
				break;
			}
			// Strings and DateTimes skip the property lookup so they are stored as plain values.
			if (typeProperties != null && typeProperties.Length != 0)
			{
				return new PropertyDataTable(collection, type.GetProperties());
			}
			object[] items = null;
			if (collection is object[])
			{
				items = (object[])collection;
			}
			else
			{
				// The enumerator already stands on the first item, so copying resumes from the
				// second.
				items = new object[collection.Count];
				items[0] = first;
				int index = 1;
				while (enumerator.MoveNext())
				{
					items[index++] = enumerator.Current;
				}
			}
			// Without given names, single-column mode names the one field "Range"; otherwise there
			// is one field per item, so three items give Field1, Field2 and Field3.
			if (fieldNames == null)
			{
				if (singleColumn)
				{
					fieldNames = new string[]
					{
						"Range"
					};
				}
				else
				{
					fieldNames = new string[items.Length];
					for (int i = 1; i <= fieldNames.Length; i++)
					{
						fieldNames[i - 1] = "Field" + NumberFormatter.FormatInt(i);
					}
				}
			}
			return new DataTableWrapper(items, fieldNames);
		}
		Type[] genericArguments = collection.GetType().GetGenericArguments();
		if (genericArguments != null && genericArguments.Length > 0)
		{
			return new PropertyDataTable(collection, genericArguments[0].GetProperties());
		}
		return null;
	}

	/// <summary>
	/// Replaces tokens in place: {r} with the 1-based row, {c} with the column name, and a signed
	/// number {n} with an offset cell part. The offset token becomes a column name (column + n)
	/// when followed by '$', '{' or a digit, otherwise a row number (row + 1 + n). With row 4,
	/// "{-1}" at the end gives 4; "{1}{r}" gives the name of column + 1 followed by 5.
	/// </summary>
	[UsageTag]
	internal static string ExpandRowColumnTokens(string text, int row, int column)
	{
		StringBuilder stringBuilder = new StringBuilder(text);
		for (int i = 0; i < stringBuilder.Length; i++)
		{
			if (stringBuilder[i] == '{')
			{
				if (stringBuilder[i + 1] == 'R' || stringBuilder[i + 1] == 'r')
				{
					if (stringBuilder[i + 2] == '}')
					{
						stringBuilder.Remove(i, 3);
						string rowText = NumberFormatter.FormatInt(row + 1);
						stringBuilder.Insert(i, rowText);
						continue;
					}
				}
				if (stringBuilder[i + 1] == 'C' || stringBuilder[i + 1] == 'c')
				{
					if (stringBuilder[i + 2] == '}')
					{
						stringBuilder.Remove(i, 3);
						stringBuilder.Insert(i, CellsHelper.ColumnIndexToName(column));
						continue;
					}
				}
				int end;
				for (end = i + 1; end < stringBuilder.Length; end++)
				{
					if (stringBuilder[end] < '0' || stringBuilder[end] > '9')
					{
						if (stringBuilder[end] != '+' && stringBuilder[end] != '-')
						{
							if (stringBuilder[end] == '}')
							{
								int offset;
								// If parsing throws, the token is left as written.
								try
								{
									offset = NumberFormatter.ParseInt(stringBuilder.ToString(i + 1, end - i - 1));
								}
								catch
								{
									break;
								}
								bool isColumn = false;
								if (end + 1 < stringBuilder.Length)
								{
									char next = stringBuilder[end + 1];
									isColumn = next == '$' || next == '{' || (next >= '0' && next <= '9');
								}
								if (isColumn)
								{
									string columnName = CellsHelper.ColumnIndexToName(column + offset);
									stringBuilder.Remove(i, end - i + 1);
									stringBuilder.Insert(i, columnName);
								}
								else
								{
									string rowName = NumberFormatter.FormatInt(row + 1 + offset);
									stringBuilder.Remove(i, end - i + 1);
									stringBuilder.Insert(i, rowName);
								}
								break;
							}
							else
							{
								break;
							}
						}
					}
				}
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Turns each {…} token into a range from startRow to endRow; when expand is false every token
	/// is dropped and only the surrounding text is kept. Returns null for an unclosed '{'. Tokens
	/// with digits hold column offsets from startColumn, as {n} or {n:m}; tokens without digits
	/// hold literal column letters, as {B} or {B:D}. With expand, startRow 0 and endRow 9, {B:D}
	/// becomes B1:D10 and {B} becomes B1:B10.
	/// </summary>
	[UsageTag]
	internal static string ExpandRangeTokens(string text, bool expand, int startRow, int startColumn, int endRow, int endColumn)
	{
		char[] chars = text.ToCharArray();
		if (expand)
		{
			// Rows are shifted to 1-based numbers only when expanding.
			startRow++;
			endRow++;
		}
		StringBuilder stringBuilder = new StringBuilder(chars.Length);
		for (int i = 0; i < chars.Length; i++)
		{
			char c = chars[i];
			if (c == '{')
			{
				int open = i;
				int colon = -1;
				bool hasDigits = false;
				i++;
				while (i < chars.Length)
				{
					c = chars[i];
					if (c == '}')
					{
						break;
					}
					if (c == ':')
					{
						colon = i;
					}
					else if (char.IsDigit(c))
					{
						hasDigits = true;
					}
					i++;
				}
				if (i == chars.Length)
				{
					return null;
				}
				if (expand)
				{
					if (hasDigits)
					{
						if (colon != -1)
						{
							// Example: startColumn 2 with {1:3} joins the names of column indexes
							// 3 and 5 to the start and end rows.
							int offset = NumberFormatter.ParseInt(text.Substring(open + 1, colon - open - 1));
							int columnIndex = startColumn + offset;
							CellsHelper.AppendColumnName(stringBuilder, columnIndex);
							stringBuilder.Append(NumberFormatter.FormatInt(startRow));
							stringBuilder.Append(':');
							offset = NumberFormatter.ParseInt(text.Substring(colon + 1, i - colon - 1));
							columnIndex = startColumn + offset;
							CellsHelper.AppendColumnName(stringBuilder, columnIndex);
							stringBuilder.Append(NumberFormatter.FormatInt(endRow));
						}
						else
						{
							int offset = NumberFormatter.ParseInt(text.Substring(open + 1, i - open - 1));
							int columnIndex = startColumn + offset;
							CellsHelper.AppendColumnName(stringBuilder, columnIndex);
							stringBuilder.Append(NumberFormatter.FormatInt(startRow));
							stringBuilder.Append(':');
							CellsHelper.AppendColumnName(stringBuilder, columnIndex);
							stringBuilder.Append(NumberFormatter.FormatInt(endRow));
						}
					}
					else if (colon != -1)
					{
						stringBuilder.Append(chars, open + 1, colon - open - 1);
						stringBuilder.Append(NumberFormatter.FormatInt(startRow));
						stringBuilder.Append(':');
						stringBuilder.Append(chars, colon + 1, i - colon - 1);
						stringBuilder.Append(NumberFormatter.FormatInt(endRow));
					}
					else
					{
						stringBuilder.Append(chars, open + 1, i - open - 1);
						stringBuilder.Append(NumberFormatter.FormatInt(startRow));
						stringBuilder.Append(':');
						stringBuilder.Append(chars, open + 1, i - open - 1);
						stringBuilder.Append(NumberFormatter.FormatInt(endRow));
					}
				}
			}
			else
			{
				stringBuilder.Append(c);
			}
		}
		return stringBuilder.ToString();
	}
}
