/// <summary>
/// Evaluates only a record of kind 41; every other kind gets the default myi. The walk recurses
/// backward through GetPrevious, and into GetChild for each kind-41 record, so its depth grows with
/// the length of the chain. Numeric kinds become wpg items, with a fixed code per kind, or a phh
/// for kind 13, which is the only integer read. Items collect in a list under the most recent
/// kind-41 record. At a new kind-41 record or at the chain's end, FlushGroup wraps the group's
/// label and its items in an swx added to the myi. Kind 0 adds nothing, and any unlisted kind
/// throws. FlushGroup clears the list instead of replacing it, so records reached after a group's
/// child chain ends are appended to that same list and flushed again under the same label. A group
/// with no items adds nothing.
/// </summary>
internal sealed class ExpressionListBuilder : ivt
{
	public override string GetFormulaName()
	{
		return StringTable.bcuv(515999001);
	}

	public override ElementKind GetTypeCode()
	{
		return ElementKind.ExpressionList;
	}

	public override bool IsFixedArity()
	{
		return false;
	}

	public override ResultCode Evaluate(IRecordValue record, GroupContext context)
	{
		if (record.__n54dca1c3202ebde8329b1d6a() == 41)
		{
			myi result = new myi();
			CollectItems(record, result, null, null);
			return result;
		}
		return CreateDefaultValue();
	}

	public override ResultCode CreateDefaultValue()
	{
		return new myi(new ResultCode[] { fdv.KnownCodes.brqy });
	}

	private void CollectItems(IRecordValue node, myi target, IRecordValue group, System.Collections.Generic.List<ResultCode> items)
	{
		if (node == null)
		{
			FlushGroup(target, group, items);
			return;
		}
		ResultCode item = null;
		switch (node.__n54dca1c3202ebde8329b1d6a())
		{
		case 28:
			item = new wpg(node.GetFloatValue(), 11);
			break;
		case 23:
			item = new wpg(node.GetFloatValue(), 2);
			break;
		case 15:
			item = new wpg(node.GetFloatValue(), 3);
			break;
		case 16:
			item = new wpg(node.GetFloatValue(), 4);
			break;
		case 17:
			item = new wpg(node.GetFloatValue(), 5);
			break;
		case 19:
			item = new wpg(node.GetFloatValue(), 6);
			break;
		case 20:
			item = new wpg(node.GetFloatValue(), 7);
			break;
		case 18:
			item = new wpg(node.GetFloatValue(), 8);
			break;
		case 21:
			item = new wpg(node.GetFloatValue(), 9);
			break;
		case 22:
			item = new wpg(node.GetFloatValue(), 10);
			break;
		case 14:
			item = new wpg(node.GetFloatValue(), 1);
			break;
		case 13:
			item = new phh(node.GetIntValue(), 1);
			break;
		case 48:
			item = new wpg(node.GetFloatValue(), 19);
			break;
		case 49:
			item = new wpg(node.GetFloatValue(), 20);
			break;
		case 41:
			FlushGroup(target, group, items);
			items = new System.Collections.Generic.List<ResultCode>();
			group = node;
			CollectItems(node.GetChild(), target, group, items);
			break;
		default:
			throw aapx.guta(node.__n54dca1c3202ebde8329b1d6a());
		case 0:
			break;
		}
		if (item != null)
		{
			if (items == null)
			{
				items = new System.Collections.Generic.List<ResultCode>();
			}
			items.Add(item);
		}
		CollectItems(node.GetPrevious(), target, group, items);
	}

	private void FlushGroup(myi target, IRecordValue group, System.Collections.Generic.List<ResultCode> items)
	{
		if (group != null && items != null && items.Count != 0)
		{
			swx entry = new swx(group.GetLabel(), items.ToArray());
			if (target == null)
			{
				target = new myi();
			}
			target.dmdp(entry);
			items.Clear();
		}
	}
}
