/// <summary>
/// Scans every line group of a section and either moves qualifying lines into a pending list,
/// shifts their metrics against a matching peer, or marks single-character lines as solo,
/// collecting the first item of each affected gjdr in one of two lists. Those lists are then given
/// stack levels or sequential links, spacing from page.aqmq, and the page info's fhjg flag is set.
/// TryResolveCluster with MoveToPending, ApplyNeighborShift with FindMatchingPeer, and TryMarkSolo
/// are the three routes ArrangeLines takes for each line. IsSingleSymbol, IsNarrowGap and
/// HasLetterCase decide which text qualifies. The public static MinWidth, MaxWidth and
/// SpacingMultiplier are shared tuning values read by those tests.
/// </summary>
internal sealed class LabelLayout : LayoutBase
{
	/// <summary>
	/// TryResolveCluster accepts a line only when the distance from gjdr is below gjdr's
	/// __n568309f6e7364793f037ffa1() times this; with 5 and a value of 3 the threshold is 15.
	/// </summary>
	public static int SpacingMultiplier = 5;

	/// <summary>
	/// Open bounds used with MaxWidth: in IsNarrowGap and IsNarrowSpan both dimensions must lie
	/// strictly between 2 and 4, so a value of exactly 2 or 4 fails.
	/// </summary>
	public static double MinWidth = 2d;

	public static double MaxWidth = 4d;

	public LabelLayout()
	{
		Initialize(this);
	}

	protected static void Initialize(LabelLayout layout)
	{
	}

	/// <summary>
	/// Returns true only when a line was moved or shifted; lines marked by TryMarkSolo add to
	/// pending but do not set changed.
	/// </summary>
	public static bool ArrangeLines(Section section, bool skipNeighbors)
	{
		bool changed = false;
		// pending gathers items from moved and solo lines, shifted gathers items from neighbour
		// shifts; each list gets its own finishing steps below.
		ObjectList<object> pending = new ObjectList<object>();
		ObjectList<object> shifted = new ObjectList<object>();
		PageInfo pageInfo = section.gsgl.__n4911dc3f44414c2611a0a4fa();
		ObjectList<object> groups = section.gsgk;
		for (int groupIndex = 0; groupIndex < groups.dwmw; groupIndex++)
		{
			LineGroup group = (LineGroup)groups[groupIndex];
			ObjectList<object> lines = group.__n99d22120438ef001f8f609b8();
			for (int lineIndex = 0; lineIndex < lines.dwmw; lineIndex++)
			{
				TextLine line = (TextLine)lines[lineIndex];
				// Only lines with a gjdr and a false __n7c578413040f98deb58a1ed8() go through the
				// cluster and neighbour routes.
				if (!line.__n7c578413040f98deb58a1ed8() && line.gjdr != null)
				{
					if (TryResolveCluster(line))
					{
						MoveToPending(section.gsgl, group, line, pending);
						// MoveToPending removes the line from its group's line list, so stepping
						// the index back keeps the following line from being skipped when that
						// list is the one being iterated.
						lineIndex--;
						changed = true;
						continue;
					}
					if (!skipNeighbors)
					{
						LineMetrics metrics = MetricsProvider.busu(line);
						if (metrics != null)
						{
							ApplyNeighborShift(metrics, line, shifted, section);
							changed = true;
							// A shifted line skips the solo test below.
							continue;
						}
					}
				}
				// TryMarkSolo sets gjeg to ggom, so this guard stops a line from being marked
				// twice across repeated passes.
				if (line.gjeg != LayoutMode2.ggom && line.__nf27ba67ddfbfd8af23174db6().Length == 1 && TryMarkSolo(line))
				{
					pending.dwnh((TextItem)line.dvoq[0]);
					line.gjeh = ProviderBase.areh;
				}
			}
		}
		PageModel page = pageInfo.fhix;
		if (pending.dwmw > 0)
		{
			// AssignStackLevels first appends the shared SharedMarker to pending, so AssignSpacing
			// also sets atba on that marker.
			AssignStackLevels(pending, pageInfo, page);
			AssignSpacing(pending, page, pageInfo.__ne4516958dde7de6044867572());
			section.gsgl.__n4911dc3f44414c2611a0a4fa().fhjg = true;
		}
		if (shifted.dwmw > 0)
		{
			// Shifted items take their levels from LinkSequentialItems instead of
			// AssignStackLevels.
			LinkSequentialItems(shifted);
			AssignSpacing(shifted, page, pageInfo.__ne4516958dde7de6044867572());
			section.gsgl.__n4911dc3f44414c2611a0a4fa().fhjg = true;
		}
		return changed;
	}

	public static void ApplyNeighborShift(LineMetrics metrics, TextLine line, ObjectList<object> shifted, Section section)
	{
		// The peer search runs only for the first line shifted in a pass, while shifted is still
		// empty.
		if (shifted.dwmw == 0)
		{
			TextLine peer = FindMatchingPeer(metrics, line);
			if (peer != null)
			{
				TextLine peerParent = peer.gjdr;
				LineMetrics peerMetrics = MetricsProvider.butb(peerParent);
				if (peerMetrics != null)
				{
					// Offset of the peer from its gjdr, e.g. peer.dspy 120 and peerParent.dspx 100
					// give atat 20.
					peerMetrics.atat = peer.dspy - peerParent.dspx;
					peerMetrics.ataw = true;
					peerMetrics.atbd = section.gsgl.__n4911dc3f44414c2611a0a4fa().__ne4516958dde7de6044867572();
					MetricsProvider.busy(section.gsgl, peer.__n5654260ea5eebb6a4d410cc6(), peer, peerMetrics);
					shifted.dwnh((TextItem)peerParent.dvoq[0]);
				}
			}
		}
		// The line's own metrics get the current level and are registered through busy, and its
		// gjdr's first item joins shifted.
		TextLine parent = line.gjdr;
		metrics.atbd = section.gsgl.__n4911dc3f44414c2611a0a4fa().__ne4516958dde7de6044867572();
		MetricsProvider.busy(section.gsgl, line.__n5654260ea5eebb6a4d410cc6(), line, metrics);
		shifted.dwnh((TextItem)parent.dvoq[0]);
	}

	/// <summary>
	/// Order matters: gjdr is given the line through __na2f775733b65a79388948096, marked areh and
	/// queued, then the line leaves its group's list and LayoutHelper.aylr runs on gjdr with the
	/// context.
	/// </summary>
	public static void MoveToPending(LayoutContext context, LineGroup group, TextLine line, ObjectList<object> pending)
	{
		TextLine parent = line.gjdr;
		parent.__na2f775733b65a79388948096(line);
		parent.gjeh = ProviderBase.areh;
		pending.dwnh((TextItem)parent.dvoq[0]);
		line.__n5654260ea5eebb6a4d410cc6().__n99d22120438ef001f8f609b8().dwnp(line);
		LayoutHelper.aylr(parent, context);
	}

	/// <summary>
	/// Walks the section's groups from the start and stops at the first whose dspz is not above the
	/// gjdr group's dspz. A group matches when its first line's text equals the metrics key, it has
	/// more than one line, and cyhh with 10 holds; the result is that line's gjds, which can be
	/// null.
	/// </summary>
	public static TextLine FindMatchingPeer(LineMetrics metrics, TextLine line)
	{
		TextLine parent = line.gjdr;
		LineGroup parentGroup = parent.__n5654260ea5eebb6a4d410cc6();
		Section section = parentGroup.bqks;
		string key = metrics.__n02c788e260152d1a637fa427();
		ObjectList<object> groups = section.gsgk;
		for (int index = 0; index < groups.dwmw; index++)
		{
			LineGroup group = (LineGroup)groups[index];
			if (group.dspz <= parentGroup.dspz)
			{
				break;
			}
			TextLine first = (TextLine)group.__n99d22120438ef001f8f609b8()[0];
			if (first.__nf27ba67ddfbfd8af23174db6() == key && group.__n99d22120438ef001f8f609b8().dwmw > 1 && MathUtil.cyhh(parent.__n79ea9b60577ab910758f83dc(), first.__n79ea9b60577ab910758f83dc(), 10d))
			{
				return first.gjds;
			}
		}
		return null;
	}

	/// <summary>
	/// Both tests run for each pair: the first chains atbi to the previous metrics and sets atas
	/// one higher (2 becomes 3); if the second also holds, atas is reset to equal the previous one.
	/// </summary>
	public static void LinkSequentialItems(ObjectList<object> items)
	{
		TextItem previous = null;
		for (int index = 0; index < items.dwmw; index++)
		{
			TextItem current = (TextItem)items[index];
			if (previous != null)
			{
				if (previous.dzvt.__n8421a0cb34402f4ac7da565d(current.dzvt))
				{
					current.dzvt.atbi = previous.dzvt;
					current.dzvt.atas = previous.dzvt.atas + 1;
				}
				if (previous.dzvt.__na39ca2008d109078c3e1b9bb(current.dzvt))
				{
					current.dzvt.atas = previous.dzvt.atas;
				}
			}
			previous = current;
		}
	}

	public static void AssignSpacing(ObjectList<object> items, PageModel page, int level)
	{
		for (int index = 0; index < items.dwmw; index++)
		{
			TextItem item = (TextItem)items[index];
			item.dzvt.atba = page.aqmq.__n8faa54f312ffb3a9be091853(item.dzvt, level);
		}
	}

	/// <summary>
	/// The first item only seeds lastTop and level 0 and keeps its own atas. Each later item is
	/// compared with lastTop by cygz using a tolerance of half its __n568309f6e7364793f037ffa1();
	/// when that fails, level resets to 0 if a nonzero line value puts dspy beyond lastTop by more
	/// than that value, otherwise it rises by one, and lastTop moves to the item.
	/// </summary>
	public static void AssignStackLevels(ObjectList<object> items, PageInfo pageInfo, PageModel page)
	{
		double lastTop = 0d;
		AddDefaultMarker(items);
		int level = -1;
		for (int index = 0; index < items.dwmw; index++)
		{
			TextItem item = (TextItem)items[index];
			if (level == -1)
			{
				lastTop = item.dspy;
				level = 0;
			}
			else
			{
				if (!MathUtil.cygz(lastTop, item.dspy, new Tolerance<double>(item.__n568309f6e7364793f037ffa1() / 2d, true)))
				{
					TextLine line = item.dklf;
					if (line.__nfca7b9f8dd256d968ff33e23() != 0d && item.dspy - line.__nfca7b9f8dd256d968ff33e23() > lastTop
						|| line.__nd1b43b8f6425e0c21d118625() != 0d && item.dspy - line.__nd1b43b8f6425e0c21d118625() > lastTop)
					{
						level = 0;
					}
					else
					{
						level++;
					}
					lastTop = item.dspy;
				}
				item.dzvt.atas = level;
			}
			item.dzvt.ataz = Formatter.dwgy(item.__n01f5d5fdd70800d765d7239d(), StringDecoder.cnxq(-1297744838), 1280549057, true);
			// atbb and atbc are copied from the aqmq entry for the computed level, level 0 for the
			// first item.
			item.dzvt.atbb = page.aqmq.__na61ffb179b8c3f7a20ac7d7c(level).atbb;
			item.dzvt.atbc = page.aqmq.__na61ffb179b8c3f7a20ac7d7c(level).atbc;
		}
	}

	/// <summary>
	/// Creates one SharedMarker lazily in the static btdn and hands that same instance to dwnk on
	/// every call.
	/// </summary>
	public static void AddDefaultMarker(ObjectList<object> items)
	{
		if (SharedMarker.btdn == null)
		{
			SharedMarker.btdn = new SharedMarker();
		}
		items.dwnk(SharedMarker.btdn);
	}

	/// <summary>
	/// Returns the text shared by every cluster in gjdx, or null when gjdx is null or empty, a
	/// cluster holds other than one item, texts differ, or a text is neither a single symbol nor
	/// backed by a narrow-gap item.
	/// </summary>
	public static string GetCommonKey(TextLine line)
	{
		if (line.gjdx == null)
		{
			return null;
		}
		string key = null;
		ObjectList<object> clusters = line.gjdx;
		for (int index = 0; index < clusters.dwmw; index++)
		{
			Cluster cluster = (Cluster)clusters[index];
			if (cluster.dvoq.dwmw != 1)
			{
				return null;
			}
			string text = ((TextItem)cluster.dvoq[0]).__n878fa8535ab101765747d4fd();
			if (key != null && key != text)
			{
				return null;
			}
			if (!IsSingleSymbol(text) && !IsNarrowGap(line.__n95dc3c547e82ee48f47e24cb()))
			{
				return null;
			}
			key = text;
		}
		return key;
	}

	/// <summary>
	/// Needs a common key on gjdr and a distance under the SpacingMultiplier threshold. The first
	/// candidate whose text equals the key or whose first item passes __n0e4d667cbfea895db3bb8b40()
	/// triggers the cluster pairing, which does not depend on the candidate; each matching gjdr
	/// cluster's first item gets new metrics with atat equal to line.dspy minus gjdr.dspx.
	/// </summary>
	public static bool TryResolveCluster(TextLine line)
	{
		if (line.__n40160cd092f187843f4501fd())
		{
			return false;
		}
		string key = GetCommonKey(line.gjdr);
		if (key != null)
		{
			if (line.gjdr.__n023d59dcc28ef59245681191(line) < line.gjdr.__n568309f6e7364793f037ffa1() * SpacingMultiplier)
			{
				ObjectList<object> candidates = line.gjdr.__n054acedbe3dd047bdae1b0ba();
				for (int index = 0; index < candidates.dwmw; index++)
				{
					TextLine candidate = (TextLine)candidates[index];
					bool found = false;
					if (candidate.__nf27ba67ddfbfd8af23174db6() == key || ((TextItem)candidate.__n39cf21198e88cb44331eb252().dvoq[0]).__n0e4d667cbfea895db3bb8b40())
					{
						ObjectList<object> parentClusters = line.gjdr.gjdx;
						for (int parentIndex = 0; parentIndex < parentClusters.dwmw; parentIndex++)
						{
							Cluster parentCluster = (Cluster)parentClusters[parentIndex];
							ObjectList<object> ownClusters = line.gjdx;
							for (int ownIndex = 0; ownIndex < ownClusters.dwmw; ownIndex++)
							{
								Cluster ownCluster = (Cluster)ownClusters[ownIndex];
								if (ownCluster.__n8fbf97e80277739dc8267ba7(parentCluster))
								{
									((TextItem)parentCluster.dvoq[0]).dzvt = new LineMetrics();
									((TextItem)parentCluster.dvoq[0]).dzvt.atat = line.dspy - line.gjdr.dspx;
									found = true;
								}
							}
						}
						if (found)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The text must be a single symbol or a narrow gap, gjds must be null or more than ten times
	/// __n568309f6e7364793f037ffa1() away, and a candidate with equal text must exist. Marking sets
	/// gjeg to ggom and gives the first item new metrics whose atat is gjds.dspy minus line.dspy,
	/// e.g. 50 minus 40 gives 10, or 0 without gjds.
	/// </summary>
	public static bool TryMarkSolo(TextLine line)
	{
		string text = line.__nf27ba67ddfbfd8af23174db6();
		if (!IsSingleSymbol(text) && !IsNarrowGap(line.__n95dc3c547e82ee48f47e24cb()))
		{
			return false;
		}
		if (line.gjds == null || line.gjds.__n023d59dcc28ef59245681191(line) > line.__n568309f6e7364793f037ffa1() * 10d)
		{
			if (!SymbolTable2.cpcw(text))
			{
				if (!HasLetterCase(text) || text == StringDecoder.cnxq(-1297744325))
				{
					ObjectList<object> candidates = line.__n054acedbe3dd047bdae1b0ba();
					for (int index = 0; index < candidates.dwmw; index++)
					{
						TextLine candidate = (TextLine)candidates[index];
						if (!line.__n40160cd092f187843f4501fd() && candidate.__nf27ba67ddfbfd8af23174db6() == text && ((TextItem)candidate.__n39cf21198e88cb44331eb252().dvoq[0]).__n0e4d667cbfea895db3bb8b40())
						{
							line.gjeg = LayoutMode2.ggom;
							double offset = 0d;
							if (line.gjds != null)
							{
								offset = line.gjds.dspy - line.dspy;
							}
							((TextItem)line.dvoq[0]).dzvt = new LineMetrics();
							((TextItem)line.dvoq[0]).dzvt.atat = offset;
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	public static bool HasSymbolName(TextLine line)
	{
		return IsSingleSymbol(line.__n95dc3c547e82ee48f47e24cb().__n878fa8535ab101765747d4fd());
	}

	/// <summary>
	/// Accepts one character that is not in SymbolTable2.cpcw, has no letter case unless it equals
	/// the one excepted string, and is not found by TextSearch.fbbn in a fixed list.
	/// </summary>
	public static bool IsSingleSymbol(string text)
	{
		if (text.Length != 1)
		{
			return false;
		}
		if (SymbolTable2.cpcw(text))
		{
			return false;
		}
		if (HasLetterCase(text) && text != StringDecoder.cnxq(-1297744325))
		{
			return false;
		}
		if (TextSearch.fbbn(StringDecoder.cnxq(-1296969411), text, default(Tolerance<int>)) > -1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// dzvn must be true and both dzvq dimensions strictly between MinWidth and MaxWidth with cyhh
	/// holding at 5; 3 and 3.5 pass the bounds.
	/// </summary>
	public static bool IsNarrowGap(TextItem item)
	{
		return item.dzvn
			&& item.dzvq.__n7f4c79f7c0ef08accb5509b3() > MinWidth
			&& item.dzvq.__n7f4c79f7c0ef08accb5509b3() < MaxWidth
			&& item.dzvq.__n568309f6e7364793f037ffa1() > MinWidth
			&& item.dzvq.__n568309f6e7364793f037ffa1() < MaxWidth
			&& MathUtil.cyhh(item.dzvq.__n568309f6e7364793f037ffa1(), item.dzvq.__n7f4c79f7c0ef08accb5509b3(), 5d);
	}

	/// <summary>
	/// Same bounds as IsNarrowGap, but an element whose dvpe is set and whose dvpf.bdyn check is
	/// true is rejected.
	/// </summary>
	public static bool IsNarrowSpan(Element2 element)
	{
		if (element.__n7f4c79f7c0ef08accb5509b3() > MinWidth
			&& element.__n7f4c79f7c0ef08accb5509b3() < MaxWidth
			&& element.__n568309f6e7364793f037ffa1() > MinWidth
			&& element.__n568309f6e7364793f037ffa1() < MaxWidth
			&& MathUtil.cyhh(element.__n568309f6e7364793f037ffa1(), element.__n7f4c79f7c0ef08accb5509b3(), 5d))
		{
			if (element.dvpe && element.dvpf.bdyn.__n4d9c5f755966b50ac3cf596b())
			{
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Compares invariant upper and lower case, so "a" gives true and "7" gives false.
	/// </summary>
	public static bool HasLetterCase(string text)
	{
		return text.ToUpperInvariant() != text.ToLowerInvariant();
	}
}
