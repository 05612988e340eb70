/// <summary>
/// Keeps a list of rows in Rows, each converted by bqir to a TypedList of TreeNode slots, and
/// decides which row a node is placed in. PopulateDefaultRows must run first: it appends two
/// nine-slot template rows, and AddRow builds every new row from one of them through bqjl.
/// PlaceNode is the entry point. A node with ehto goes to the row given by its topmost ehto
/// ancestor, and any other node goes to the first row FindSlotRow accepts, or else to a row that
/// AddRow appends. The four overrides expose these members to RuntimeBase by numeric id.
/// </summary>
internal sealed class NodeRowStore : RuntimeBase
{
	/// <summary>
	/// Positions in Rows of the two template rows, matching the order in which PopulateDefaultRows
	/// appends them; AddRow reads from these positions.
	/// </summary>
	public static int RootRowIndex;
	public static int ChildRowIndex;

	public TypedList<object> Rows;

	static NodeRowStore()
	{
		RootRowIndex = 0;
		ChildRowIndex = 1;
	}

	public NodeRowStore()
	{
		// Rows must exist before PopulateDefaultRows or AddRow append to it.
		InitializeRows(this);
	}

	protected static void InitializeRows(NodeRowStore store)
	{
		store.Rows = new TypedList<object>();
	}

	/// <summary>
	/// For each position i below indices.bqio, writes ehtn[i] into ehtp of the TreeNode in slot i
	/// of row; for example, ehtn {2, 5} sets row[0].ehtp to 2 and row[1].ehtp to 5. The row needs
	/// at least that many slots, and each must hold a TreeNode.
	/// </summary>
	public void AssignIndices(TypedList<object> row, TreeNode node)
	{
		int position = 0;
		TypedList<int> indices = node.ehtn;
		while (position < indices.bqio)
		{
			int value = indices[position];
			int slot = position++;
			TreeNode target = (TreeNode)row[slot];
			target.ehtp = value;
		}
	}

	/// <summary>
	/// Follows ehto links up until it reaches a node whose ehto is null, then returns that node's
	/// ehtg as the row index.
	/// </summary>
	public int FindAncestorRow(TreeNode node, TreeNode origin)
	{
		if (node.ehto == null)
		{
			return node.ehtg;
		}

		return FindAncestorRow(node.ehto, origin);
	}

	/// <summary>
	/// Scans rows in order and, within each row, slots in order, then returns the first row holding
	/// a matching candidate. Returns -1 when no row matches, including when Rows is empty.
	/// </summary>
	public int FindSlotRow(TreeNode node, int level)
	{
		TreeNode candidate;

		int rowIndex = 0;

		while (rowIndex < Rows.bqio)
		{
			TypedList<object> row = (TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)Rows[rowIndex]);
			// Keeps the index from before the increment, so the value returned is the row being
			// scanned.
			int result = rowIndex++;
			int column = 0;
			while (column < row.bqio)
			{
				candidate = (TreeNode)row[column];
				column++;
				// efko candidates skip the level check; all other kinds must have ehtj equal to
				// level.
				if (candidate.ehtk != NodeKind2.efko)
				{
					if (candidate.ehtj != level)
					{
						continue;
					}
				}

				if (!candidate.__n35ac2bd2d02abb1305f501cc(node))
				{
					continue;
				}

				// A candidate with ehte set also requires the whole row to pass IsRowCompatible
				// against that candidate.
				if (candidate.ehte && !IsRowCompatible(row, candidate))
				{
					continue;
				}

				return result;
			}
		}

		return -1;
	}

	/// <summary>
	/// For each i in node.ehtn, slot i must be an efkp node whose ehtp is 1 or equals ehtn[i]; for
	/// example, with ehtn {3}, an ehtp of 3 passes and an ehtp of 2 fails. Any other kind fails at
	/// once, and an empty ehtn returns true.
	/// </summary>
	public bool IsRowCompatible(TypedList<object> row, TreeNode node)
	{
		int position = 0;
		TreeNode target;
		TypedList<int> indices = node.ehtn;

		while (position < indices.bqio)
		{
			int value = indices[position];
			int slot = position++;
			target = (TreeNode)row[slot];
			if (target.ehtk == NodeKind2.efkp)
			{
				if (target.ehtp == 1)
				{
					continue;
				}

				if (target.ehtp == value)
				{
					continue;
				}

				return false;
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// Needs PopulateDefaultRows to have run, since it reads the template row that matches the
	/// node's kind.
	/// </summary>
	public int AddRow(TreeNode node)
	{
		TypedList<object> row = null;
		if (node.ehtk == NodeKind2.efko)
		{
			row = ((TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)Rows[RootRowIndex])).bqjl();
		}
		else
		{
			row = ((TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)Rows[ChildRowIndex])).bqjl();
		}

		// The node goes in before AssignIndices, so if ehta is below the ehtn count, the node's
		// own ehtp is also set.
		row[node.ehta] = node;
		AssignIndices(row, node);
		Rows.bqiz(row);
		// Returns the position the new row takes in Rows.
		return Rows.bqio - 1;
	}

	public TreeNode GetRootNode(int index)
	{
		// Reads position 0 of Rows directly; after PopulateDefaultRows, index 0 to 8 are valid.
		TypedList<object> row = (TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)Rows[0]);
		return (TreeNode)row[index];
	}

	/// <summary>
	/// Every call appends two more rows, but RootRowIndex and ChildRowIndex still point at the
	/// first two.
	/// </summary>
	public void PopulateDefaultRows()
	{
		object[] rootNodes = new object[9];
		rootNodes[0] = TreeNode.ehtr(0, 1, NodeKind2.efko, StringTable2.ezih(936644213), 360.0, 720.0, StringTable2.ezih(935833674));
		rootNodes[1] = TreeNode.ehtr(1, 1, NodeKind2.efko, StringTable2.ezih(936651266), 360.0, 1440.0, StringTable2.ezih(936641042));
		rootNodes[2] = TreeNode.ehtr(2, 1, NodeKind2.efko, StringTable2.ezih(936878613), 180.0, 2160.0, StringTable2.ezih(935833665));
		rootNodes[3] = TreeNode.ehtr(3, 1, NodeKind2.efko, StringTable2.ezih(936644213), 360.0, 2880.0, StringTable2.ezih(935833674));
		rootNodes[4] = TreeNode.ehtr(4, 1, NodeKind2.efko, StringTable2.ezih(936651266), 360.0, 3600.0, StringTable2.ezih(936641042));
		rootNodes[5] = TreeNode.ehtr(5, 1, NodeKind2.efko, StringTable2.ezih(936878613), 180.0, 4320.0, StringTable2.ezih(935833665));
		rootNodes[6] = TreeNode.ehtr(6, 1, NodeKind2.efko, StringTable2.ezih(936644213), 360.0, 5040.0, StringTable2.ezih(935833674));
		rootNodes[7] = TreeNode.ehtr(7, 1, NodeKind2.efko, StringTable2.ezih(936651266), 360.0, 5760.0, StringTable2.ezih(935833674));
		rootNodes[8] = TreeNode.ehtr(8, 1, NodeKind2.efko, StringTable2.ezih(936878613), 180.0, 6480.0, StringTable2.ezih(935833665));
		Rows.bqiz(new TypedList<object>(rootNodes));

		object[] childNodes = new object[9];
		// Child template slots cycle through the kinds efkp, efkq and efkr and carry null strings.
		childNodes[0] = TreeNode.ehtr(0, 1, NodeKind2.efkp, null, 360.0, 720.0, null);
		childNodes[1] = TreeNode.ehtr(1, 1, NodeKind2.efkq, null, 360.0, 1440.0, null);
		childNodes[2] = TreeNode.ehtr(2, 1, NodeKind2.efkr, null, 180.0, 2160.0, null);
		childNodes[3] = TreeNode.ehtr(3, 1, NodeKind2.efkp, null, 360.0, 2880.0, null);
		childNodes[4] = TreeNode.ehtr(4, 1, NodeKind2.efkq, null, 360.0, 3600.0, null);
		childNodes[5] = TreeNode.ehtr(5, 1, NodeKind2.efkr, null, 180.0, 4320.0, null);
		childNodes[6] = TreeNode.ehtr(6, 1, NodeKind2.efkp, null, 360.0, 5040.0, null);
		childNodes[7] = TreeNode.ehtr(7, 1, NodeKind2.efkq, null, 360.0, 5760.0, null);
		childNodes[8] = TreeNode.ehtr(8, 1, NodeKind2.efkr, null, 180.0, 6480.0, null);
		Rows.bqiz(new TypedList<object>(childNodes));
	}

	public int PlaceNode(TreeNode node, int level)
	{
		if (node.ehto != null)
		{
			int rowIndex = FindAncestorRow(node.ehto, node);
			// Replaces the slot only while its current occupant has ehtf set, then clears ehtf on
			// the new node so later nodes with the same ehta keep it. The row index is returned
			// whether or not a replacement happened.
			if (((TreeNode)((TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)Rows[rowIndex]))[node.ehta]).ehtf)
			{
				((TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)Rows[rowIndex]))[node.ehta] = node;
				((TreeNode)((TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)Rows[rowIndex]))[node.ehta]).ehtf = false;
			}
			return rowIndex;
		}
		else
		{
			int slotRow = FindSlotRow(node, level);
			if (slotRow != -1)
			{
				return slotRow;
			}
			else
			{
				return AddRow(node);
			}
		}
	}

	public override object SetMember(string name, int id, object value, bool flag)
	{
		int num = id;
		// This id replaces Rows as a whole; GetMember returns Rows for the same id.
		if (num == 1248287298)
		{
			Rows = (TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)value);
			return value;
		}

		return base.SetMember(name, id, value, flag);
	}

	public override object GetMember(string name, int id, bool first, bool second, bool third)
	{
		int num = id;
		switch (num)
		{
			case 103628314:
				// Each handle carries this instance and the id that InvokeMember dispatches on.
				return new MemberHandle(this, StringTable2.ezih(935834107), 103628314);
			case 259692258:
				return new MemberHandle(this, StringTable2.ezih(935833696), 259692258);
			case 877874975:
				return new MemberHandle(this, StringTable2.ezih(935834074), 877874975);
			case 1248287298:
				return Rows;
			case 1250057926:
				return new MemberHandle(this, StringTable2.ezih(935833609), 1250057926);
			case 1267872315:
				return new MemberHandle(this, StringTable2.ezih(935833641), 1267872315);
			case 1304970538:
				return new MemberHandle(this, StringTable2.ezih(935833654), 1304970538);
			case 1376331093:
				return new MemberHandle(this, StringTable2.ezih(935833688), 1376331093);
			case 1424608114:
				return new MemberHandle(this, StringTable2.ezih(935833992), 1424608114);
		}

		return base.GetMember(name, id, first, second, third);
	}

	public override object InvokeMember(string name, int id, object[] args)
	{
		int num = id;
		switch (num)
		{
			case 103628314:
				return FindAncestorRow((TreeNode)args[0], (TreeNode)args[1]);
			case 259692258:
				PopulateDefaultRows();
				return null;
			case 877874975:
				// Integer arguments go through ValueConverter2.duqz before the call.
				return FindSlotRow((TreeNode)args[0], ValueConverter2.duqz(args[1]));
			case 1250057926:
				return GetRootNode(ValueConverter2.duqz(args[0]));
			case 1267872315:
				return AddRow((TreeNode)args[0]);
			case 1304970538:
				return IsRowCompatible((TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)args[0]), (TreeNode)args[1]);
			case 1376331093:
				return PlaceNode((TreeNode)args[0], ValueConverter2.duqz(args[1]));
			case 1424608114:
				AssignIndices((TypedList<object>)TypedList<object>.bqir<object>((IDataContainer)args[0]), (TreeNode)args[1]);
				return null;
		}

		return base.InvokeMember(name, id, args);
	}

	public override void ListMemberNames(TypedList<string> names)
	{
		// Adds one name, then the base class's names.
		names.bqiz(StringTable2.ezih(935834012));
		base.ListMemberNames(names);
	}
}
