/// <summary>
/// Merges adjacent duplicate words inside label groups across all routes of a command. It also
/// resets per-column node weights to 1 when every route agrees on a column weight other than 1.
/// MergeDuplicates walks routes and stops once, counting stops by column position. It merges
/// neighbouring WordBoxes that AreDuplicates accepts, then calls ApplyFlags for a second pass if
/// AnyTrue finds a column still flagged. Columns are matched by stop position alone, so stops at
/// the same index in different routes are treated as one column.
/// </summary>
internal sealed class DuplicateRemover : DynamicMemberBase
{
	public DuplicateRemover()
	{
		Register(this);
	}

	protected static void Register(DuplicateRemover remover)
	{
	}

	public static bool AreDuplicates(WordBox first, WordBox second)
	{
		// Height and vertical centre must each be within 10 percent, as judged by
		// PixelMath.IsWithinPercent. Otherwise the pair is rejected before the costlier payload
		// lookups.
		if (!PixelMath.IsWithinPercent(first.Height(), second.Height(), 10.0))
		{
			return false;
		}
		if (!PixelMath.IsWithinPercent(first.CenterY(), second.CenterY(), 10.0))
		{
			return false;
		}
		// The kind, a named option, a named number and Alternate must all match. Neither word may
		// be locked, and only the second is checked for a style.
		if (first.Kind == second.Kind && ((ColorMatchOption)StringOps.GetNamedValue(first.BuildPayload(), StringDecoder2.GetString(1580696711), 1247572323, true)).GetName() == ((ColorMatchOption)StringOps.GetNamedValue(second.BuildPayload(), StringDecoder2.GetString(1580696711), 1247572323, true)).GetName() && (int)StringOps.GetNamedNumber(first.BuildPayload(), StringDecoder2.GetString(1580698838), 69051697, true) == (int)StringOps.GetNamedNumber(second.BuildPayload(), StringDecoder2.GetString(1580698838), 69051697, true) && !first.IsLocked && !second.IsLocked && !second.HasStyle())
		{
			return first.Alternate == second.Alternate;
		}
		return false;
	}

	public static void MergeDuplicates(Command command)
	{
		Profiler2.StartProfile(StringDecoder2.GetString(1579382249));
		DynamicArray<bool> flags = new DynamicArray<bool>();
		DynamicArray<int> weights = new DynamicArray<int>();
		DynamicArray<object> routes = command.Routes;
		int routeIndex = 0;
		while (routeIndex < routes.Count)
		{
			RouteGroup route = (RouteGroup)routes[routeIndex];
			routeIndex++;
			int column = 0;
			DynamicArray<object> stops = route.GetStops();
			for (int i = 0; i < stops.Count; i++)
			{
				ChartNode node = (ChartNode)stops[i];
				// The first stop seen at a new column records its weight. The column is flagged
				// only if that weight is not 1.
				if (column == weights.Count)
				{
					weights.Add(node.GetWeight());
					if (node.GetWeight() != 1)
					{
						flags.Add(true);
					}
					else
					{
						flags.Add(false);
					}
				}
				else if (!node.IsGroupHead && !node.HasSingleOpenNode() && flags[column] && node.GetWeight() != weights[column])
				{
					flags[column] = false;
				}
				// Words are merged only in nodes that are not group heads and have no open node of
				// either kind.
				if (!node.IsGroupHead && !node.HasOpenNode() && !node.HasSingleOpenNode())
				{
					DynamicArray<object> clusters = node.Entries;
					for (int j = 0; j < clusters.Count; j++)
					{
						Cluster cluster = (Cluster)clusters[j];
						_ = cluster.HasLabelledItem;
						DynamicArray<object> groups = cluster.LabelGroups;
						for (int k = 0; k < groups.Count; k++)
						{
							LabelGroup group = (LabelGroup)groups[k];
							WordBox previous = null;
							int l = 0;
							while (l < group.Words.Count)
							{
								WordBox word = (WordBox)group.Words[l];
								// A duplicate is merged into the last kept word and removed. l is
								// not advanced, because removal shifts the next word into slot l,
								// and that word is compared with the same survivor. A run of three
								// duplicates collapses to one.
								if (previous != null && AreDuplicates(word, previous))
								{
									word.MergeInto(previous);
									group.Words.Remove(word);
								}
								else
								{
									previous = word;
									l++;
								}
							}
						}
					}
				}
				column++;
			}
		}
		// The second pass runs only if at least one column kept its flag.
		if (AnyTrue(flags))
		{
			ApplyFlags(command, flags);
		}
		Profiler2.StopProfile();
	}

	public static void ApplyFlags(Command command, DynamicArray<bool> flags)
	{
		DynamicArray<object> routes = command.Routes;
		int routeIndex = 0;
		while (routeIndex < routes.Count)
		{
			RouteGroup route = (RouteGroup)routes[routeIndex];
			routeIndex++;
			int column = 0;
			DynamicArray<object> stops = route.GetStops();
			for (int i = 0; i < stops.Count; i++)
			{
				ChartNode node = (ChartNode)stops[i];
				// Uses the same node exclusions as the clearing test. flags has an entry for every
				// column, because MergeDuplicates added one per new column index.
				if (!node.IsGroupHead && !node.HasSingleOpenNode() && flags[column])
				{
					node.SetWeight(1);
				}
				column++;
			}
		}
	}

	public static bool AnyTrue(DynamicArray<bool> flags)
	{
		for (int i = 0; i < flags.Count; i++)
		{
			if (flags[i])
			{
				return true;
			}
		}
		return false;
	}
}
