/// <summary>
/// Computes per-item layout values for each list held by a cursor. ApplyComputedValues sets each
/// item's value from the context's computed value, except that an enabled, dirty cursor gives 0 to
/// items whose key is at index 3 of a context list. ComputeLayout handles only lists passing euxp:
/// it adds cweb to each value and clears the resolved flag. It then assigns running offsets, front
/// to back when euxo is 0 and back to front otherwise, and resolves each item. Resolution recurses:
/// an item with a missing or out-of-range reference uses only its own values, or else it builds on
/// the referenced item's results, and a non-Absolute mode also adds the offset difference.
/// </summary>
internal sealed class LayoutEngine2
{
	private ItemCursor cursor;

	internal LayoutEngine2(ItemCursor itemCursor)
	{
		cursor = itemCursor;
	}

	public void ApplyComputedValues()
	{
		if (cursor.IsEnabled())
		{
			for (int i = 0; i < cursor.GetItems().Length; i++)
			{
				foreach (zmv item in cursor.GetItems()[i].__ne2692b389cd1a8ba0260c3d2())
				{
					if (cursor.IsDirty() && cursor.GetContext().__n0b73f6506d65c31e0cda82bf().flzc().fpad().IndexOf(item.golj()) == 3)
					{
						item.golk().cwds(0);
					}
					else
					{
						item.golk().cwds((int)cursor.GetContext().__n2b4c2905951a8ac0c67caecf().__n73fc26e4ca419fdd009bc93a(item.golj()));
					}
				}
			}
			return;
		}
		for (int j = 0; j < cursor.GetItems().Length; j++)
		{
			foreach (zmv item2 in cursor.GetItems()[j].__ne2692b389cd1a8ba0260c3d2())
			{
				item2.golk().cwds((int)cursor.GetContext().__n2b4c2905951a8ac0c67caecf().__n73fc26e4ca419fdd009bc93a(item2.golj()));
			}
		}
	}

	public void ComputeLayout()
	{
		for (int i = 0; i < cursor.GetItems().Length; i++)
		{
			if (!cursor.GetItems()[i].euxp())
			{
				continue;
			}
			for (int j = 0; j < cursor.GetItems()[i].__n9df4e48d48f4deeb323a9dba(); j++)
			{
				zmv entry = cursor.GetItems()[i].euxc(j);
				lzh values = entry.golk();
				values.cwds(values.cwdr() + entry.golk().cweb());
				entry.golk().cwdq = false;
			}
			AssignOffsets(cursor.GetItems()[i]);
			ResolveAll(cursor.GetItems()[i]);
		}
	}

	private void AssignOffsets(sbe list)
	{
		if (list.euxo() == 0)
		{
			int num = 0;
			for (int j = 0; j < list.__n9df4e48d48f4deeb323a9dba(); j++)
			{
				list[j].golk().cwdo = num;
				num += list[j].golk().cwdr();
			}
		}
		else
		{
			int num2 = 0;
			for (int num3 = list.__n9df4e48d48f4deeb323a9dba() - 1; num3 >= 0; num3--)
			{
				list[num3].golk().cwdo = num2;
				num2 += list[num3].golk().cwdr();
			}
		}
	}

	private void ResolveAll(sbe list)
	{
		for (int i = 0; i < list.__n9df4e48d48f4deeb323a9dba(); i++)
		{
			Resolve(list, i);
		}
	}

	private void Resolve(sbe list, int index)
	{
		if (list[index].golk().cwdq)
		{
			return;
		}
		if (list[index].golh == null || list[index].golh.dtnm == -1)
		{
			list[index].golk().cwdu(list[index].golk().cwdx());
			list[index].golk().cwdw(-list[index].golk().cwdz());
			list[index].golk().cwdq = true;
			return;
		}
		int dtnm = list[index].golh.dtnm;
		if (dtnm < 0 || dtnm >= list.__n9df4e48d48f4deeb323a9dba())
		{
			list[index].golk().cwdu(list[index].golk().cwdx());
			list[index].golk().cwdw(-list[index].golk().cwdz());
			list[index].golk().cwdq = true;
			return;
		}
		Resolve(list, dtnm);
		if (list[index].golh.dtnn == qyj.Absolute)
		{
			list[index].golk().cwdu(list[dtnm].golk().cwdt() + list[index].golk().cwdx());
			list[index].golk().cwdw(list[dtnm].golk().cwdv() - list[index].golk().cwdz());
		}
		else
		{
			list[index].golk().cwdu(list[dtnm].golk().cwdt() + list[index].golk().cwdx() + (list[dtnm].golk().cwdo - list[index].golk().cwdo));
			list[index].golk().cwdw(list[dtnm].golk().cwdv() - list[index].golk().cwdz());
		}
		list[index].golk().cwdq = true;
	}
}
