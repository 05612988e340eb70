/// <summary>
/// Keeps Levels, a list of node lists in which a ScaleNode sits at the slot given by its Id, and
/// assigns nodes to them. InitializeDefaults seeds two nine-slot template lists, one of azhq nodes
/// and one of Head, Tail and azht nodes. Place sends a child node to the level of its root, reuses
/// the first existing level that holds a matching node, or else appends a copy of a template with
/// the node written into it. AppendLevel reads a template by index, so InitializeDefaults (or a
/// write of Levels through the id-based setter) must come before any append. The numeric-id
/// overrides expose Levels and each public method to callers that work by id.
/// </summary>
internal sealed class TaggedNodeTable : MemberAccessor
{
	/// <summary>
	/// Each entry is read back through ElementList3&lt;object&gt;.Unwrap before use, and after
	/// InitializeDefaults entries 0 and 1 are the templates.
	/// </summary>
	public ElementList3<object> Levels;

	/// <summary>
	/// Template index AppendLevel copies for azhq nodes; every other node type uses
	/// SecondaryListIndex.
	/// </summary>
	public static int PrimaryListIndex;

	public static int SecondaryListIndex;

	static TaggedNodeTable()
	{
		PrimaryListIndex = 0;
		SecondaryListIndex = 1;
	}

	public TaggedNodeTable()
	{
		InitializeLevels(this);
	}

	protected static void InitializeLevels(TaggedNodeTable table)
	{
		table.Levels = new ElementList3<object>();
	}

	/// <summary>
	/// Copies node.fesw[i] into the fesy of nodes[i] for each i, so nodes needs at least fesw.eviz
	/// entries; for example fesw [2, 3] sets nodes[0].fesy to 2 and nodes[1].fesy to 3.
	/// </summary>
	public void SetPositions(ElementList3<object> nodes, ScaleNode node)
	{
		int num = 0;
		ElementList3<int> fesw = node.fesw;
		while (num < fesw.eviz)
		{
			int num2 = fesw[num];
			// The post-increment makes num3 the current slot while num moves on to the next.
			int num3 = num++;
			ScaleNode target = (ScaleNode)nodes[num3];
			target.fesy = num2;
		}
	}

	/// <summary>
	/// Climbs the Parent chain and returns fesp of the topmost node, which Place uses as a level
	/// index.
	/// </summary>
	public int GetRootOrder(ScaleNode node, ScaleNode origin)
	{
		if (node.Parent != null)
		{
			return GetRootOrder(node.Parent, origin);
		}
		return node.fesp;
	}

	/// <summary>
	/// Returns the index of the first level, in list order, holding a candidate that is equivalent
	/// to node and either has fesn false or passes IsSlotCompatible against that level; returns -1
	/// when none does, including when Levels is empty. The template levels are scanned too, so 0 or
	/// 1 can come back.
	/// </summary>
	public int FindCompatibleLevel(ScaleNode node, int level)
	{
		int num = 0;
		while (num < Levels.eviz)
		{
			object entry = Levels[num];
			int num2 = num++;
			ElementList3<object> candidates = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)entry);
			int index = 0;
			while (index < candidates.eviz)
			{
				ScaleNode candidate = (ScaleNode)candidates[index];
				index++;
				// azhq candidates are checked at any level; other candidates only when their fess
				// equals the requested level.
				if (!(candidate.fest == DescriptionBase.azhq) && candidate.fess != level)
				{
					continue;
				}
				if (candidate.IsEquivalentTo(node) && (!candidate.fesn || IsSlotCompatible(candidates, candidate)))
				{
					return num2;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Passes only if, for each i in node.fesw, nodes[i] is a Head node whose fesy is either 1 or
	/// fesw[i]; an empty fesw passes. For example fesw [2] passes when nodes[0].fesy is 1 or 2 and
	/// fails when it is 3.
	/// </summary>
	public bool IsSlotCompatible(ElementList3<object> nodes, ScaleNode node)
	{
		int num = 0;
		ElementList3<int> fesw = node.fesw;
		while (num < fesw.eviz)
		{
			int num2 = fesw[num];
			int num3 = num++;
			ScaleNode target = (ScaleNode)nodes[num3];
			if (target.fest != DescriptionBase.Head)
			{
				return false;
			}
			if (target.fesy != 1 && target.fesy != num2)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The new level is a clone of template 0 for azhq nodes and of template 1 otherwise, with node
	/// written at its Id slot and its fesw positions applied; the returned index is the new last
	/// entry, so the first append after the two templates returns 2.
	/// </summary>
	public int AppendLevel(ScaleNode node)
	{
		ElementList3<object> level = null;
		int num = ((node.fest == DescriptionBase.azhq) ? PrimaryListIndex : SecondaryListIndex);
		// Working on the Clone leaves the template list itself with its original slots for later
		// appends.
		level = ((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)Levels[num])).Clone();
		level[node.Id] = node;
		SetPositions(level, node);
		Levels.Add(level);
		return Levels.eviz - 1;
	}

	/// <summary>
	/// Reads only from level 0, the azhq template once InitializeDefaults has run.
	/// </summary>
	public ScaleNode GetFirstLevelItem(int index)
	{
		return (ScaleNode)((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)Levels[0]))[index];
	}

	/// <summary>
	/// Both templates create each node with an Id equal to its slot, 0 through 8, which the writes
	/// at level[node.Id] in AppendLevel and Place rely on.
	/// </summary>
	public void InitializeDefaults()
	{
		Levels.Add(new ElementList3<object>(new object[9]
		{
			ScaleNode.Create(0, 1, DescriptionBase.azhq, StringTable5.Lookup(-844727656), 360.0, 720.0, StringTable5.Lookup(-843728641)),
			ScaleNode.Create(1, 1, DescriptionBase.azhq, StringTable5.Lookup(-844734803), 360.0, 1440.0, StringTable5.Lookup(-844728643)),
			ScaleNode.Create(2, 1, DescriptionBase.azhq, StringTable5.Lookup(-844769608), 180.0, 2160.0, StringTable5.Lookup(-843728762)),
			ScaleNode.Create(3, 1, DescriptionBase.azhq, StringTable5.Lookup(-844727656), 360.0, 2880.0, StringTable5.Lookup(-843728641)),
			ScaleNode.Create(4, 1, DescriptionBase.azhq, StringTable5.Lookup(-844734803), 360.0, 3600.0, StringTable5.Lookup(-844728643)),
			ScaleNode.Create(5, 1, DescriptionBase.azhq, StringTable5.Lookup(-844769608), 180.0, 4320.0, StringTable5.Lookup(-843728762)),
			ScaleNode.Create(6, 1, DescriptionBase.azhq, StringTable5.Lookup(-844727656), 360.0, 5040.0, StringTable5.Lookup(-843728641)),
			ScaleNode.Create(7, 1, DescriptionBase.azhq, StringTable5.Lookup(-844734803), 360.0, 5760.0, StringTable5.Lookup(-843728641)),
			ScaleNode.Create(8, 1, DescriptionBase.azhq, StringTable5.Lookup(-844769608), 180.0, 6480.0, StringTable5.Lookup(-843728762))
		}));
		Levels.Add(new ElementList3<object>(new object[9]
		{
			ScaleNode.Create(0, 1, DescriptionBase.Head, null, 360.0, 720.0, null),
			ScaleNode.Create(1, 1, DescriptionBase.Tail, null, 360.0, 1440.0, null),
			ScaleNode.Create(2, 1, DescriptionBase.azht, null, 180.0, 2160.0, null),
			ScaleNode.Create(3, 1, DescriptionBase.Head, null, 360.0, 2880.0, null),
			ScaleNode.Create(4, 1, DescriptionBase.Tail, null, 360.0, 3600.0, null),
			ScaleNode.Create(5, 1, DescriptionBase.azht, null, 180.0, 4320.0, null),
			ScaleNode.Create(6, 1, DescriptionBase.Head, null, 360.0, 5040.0, null),
			ScaleNode.Create(7, 1, DescriptionBase.Tail, null, 360.0, 5760.0, null),
			ScaleNode.Create(8, 1, DescriptionBase.azht, null, 180.0, 6480.0, null)
		}));
	}

	/// <summary>
	/// A node with a parent always returns its root's level; it replaces the slot at node.Id there
	/// only when the node already in that slot has feso set, then clears feso on the node just
	/// stored. A root node gets the first compatible level or a new one.
	/// </summary>
	public int Place(ScaleNode node, int level)
	{
		if (node.Parent != null)
		{
			int num = GetRootOrder(node.Parent, node);
			// fesp of the root must be a valid index into Levels, or the lookup fails.
			if (((ScaleNode)((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)Levels[num]))[node.Id]).feso)
			{
				((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)Levels[num]))[node.Id] = node;
				((ScaleNode)((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)Levels[num]))[node.Id]).feso = false;
			}
			return num;
		}
		int num2 = FindCompatibleLevel(node, level);
		if (num2 != -1)
		{
			return num2;
		}
		return AppendLevel(node);
	}

	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
	{
		// This id replaces Levels with the unwrapped value and hands the same value back; any
		// other id goes to the base.
		if (id == 1248287298)
		{
			Levels = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
			return value;
		}
		return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
	}

	/// <summary>
	/// The ids that build a PropertyAccessor are the same ids InvokeMethod dispatches to methods,
	/// while the Levels id returns the list itself.
	/// </summary>
	public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
		case 259692258:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728731), 259692258);
		case 103628314:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728608), 103628314);
		case 877874975:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728625), 877874975);
		case 1248287298:
			return Levels;
		case 1376331093:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728755), 1376331093);
		case 1250057926:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728706), 1250057926);
		case 1267872315:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728546), 1267872315);
		case 1304970538:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728525), 1304970538);
		case 1424608114:
			return new PropertyAccessor(this, StringTable5.Lookup(-843728579), 1424608114);
		default:
			return base.GetField(name, id, flag1, flag2, flag3);
		}
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		// Integer arguments go through ValueConverter2.cpzl; the two void methods break out and
		// return null.
		switch (id)
		{
		case 1250057926:
			return GetFirstLevelItem(ValueConverter2.cpzl(args[0]));
		case 103628314:
			return GetRootOrder((ScaleNode)args[0], (ScaleNode)args[1]);
		case 1424608114:
			SetPositions((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)args[0]), (ScaleNode)args[1]);
			break;
		case 1376331093:
			return Place((ScaleNode)args[0], ValueConverter2.cpzl(args[1]));
		case 877874975:
			return FindCompatibleLevel((ScaleNode)args[0], ValueConverter2.cpzl(args[1]));
		case 1267872315:
			return AppendLevel((ScaleNode)args[0]);
		case 1304970538:
			return IsSlotCompatible((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)args[0]), (ScaleNode)args[1]);
		case 259692258:
			InitializeDefaults();
			break;
		default:
			return base.InvokeMethod(name, id, args);
		}
		return null;
	}

	/// <summary>
	/// Adds this class's single name before the base class adds its own.
	/// </summary>
	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-843728439));
		base.ListProperties(names);
	}
}
