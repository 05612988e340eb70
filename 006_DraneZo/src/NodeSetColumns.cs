/*
 * Gives a script list-style access to a NodeSet: two read-only counts and seven named methods
 * registered through elgb. Each method reads its arguments by position from the CssValue array and
 * calls the matching NodeSet operation. A returned FormInfo is wrapped through
 * CollectionWrapperFactory.eyxp(…, eeiq()).eyxn(), while a null result goes back as null. No
 * method checks the argument count, so a call with too few arguments throws
 * IndexOutOfRangeException.
 */
using System;

internal sealed class NodeSetColumns : StylePropertyGroupBase<NodeSet>
{
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990701079);
	}

	protected override void BuildColumns(PropertyCollectionBase<NodeSet>.PropertyRegistrar registrar)
	{
		// Both counts are registered with a null setter and ValueKind.ReadOnly, so a script can
		// read them but has no way to write them.
		registrar.elgc(ResourceStrings.yfi(990444809), ValueKind.ReadOnly, new PropertyGetter<NodeSet, CssValue>(GetLength), null);
		registrar.elgc(ResourceStrings.yfi(990679350), ValueKind.ReadOnly, new PropertyGetter<NodeSet, CssValue>(GetNumberOfItems), null);
		// Clear is the only method registered through a setter-shaped delegate, so it returns
		// nothing to the script. It also ignores its arguments.
		registrar.elgb(ResourceStrings.yfi(990429535), new PropertySetter<NodeSet, CssValue[]>(Clear));
		registrar.elgb(ResourceStrings.yfi(990679330), new MethodDelegate<NodeSet, CssValue[], CssValue>(Initialize));
		registrar.elgb(ResourceStrings.yfi(990679315), new MethodDelegate<NodeSet, CssValue[], CssValue>(GetItem));
		registrar.elgb(ResourceStrings.yfi(990679297), new MethodDelegate<NodeSet, CssValue[], CssValue>(InsertItemBefore));
		registrar.elgb(ResourceStrings.yfi(990679416), new MethodDelegate<NodeSet, CssValue[], CssValue>(ReplaceItem));
		registrar.elgb(ResourceStrings.yfi(990679402), new MethodDelegate<NodeSet, CssValue[], CssValue>(RemoveItem));
		registrar.elgb(ResourceStrings.yfi(990679387), new MethodDelegate<NodeSet, CssValue[], CssValue>(AppendItem));
	}

	private CssValue GetLength(NodeSet list)
	{
		return elfy(list.Length);
	}

	private CssValue GetNumberOfItems(NodeSet list)
	{
		return elfy(list.NumberOfItems);
	}

	private void Clear(NodeSet list, CssValue[] arguments)
	{
		list.dlhl();
	}

	private CssValue Initialize(NodeSet list, CssValue[] arguments)
	{
		// The first argument's aalw result must already be a NodeKey; any other object makes the
		// cast throw InvalidCastException.
		NodeKey item = (NodeKey)arguments[0].aalw();
		FormInfo result = list.dlhm(item);
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
	}

	private CssValue GetItem(NodeSet list, CssValue[] arguments)
	{
		// Convert.ChangeType to ulong rounds to the nearest integer, with ties going to even. So
		// 2.6 becomes 3, 2.5 becomes 2 and −0.4 becomes 0, while −0.5 or less throws
		// OverflowException.
		ulong index = (ulong)Convert.ChangeType(arguments[0].aalw(), typeof(ulong));
		FormInfo result = list.dlhn(index);
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
	}

	private CssValue InsertItemBefore(NodeSet list, CssValue[] arguments)
	{
		NodeKey item = (NodeKey)arguments[0].aalw();
		// The item comes first and the index second, the same order ReplaceItem uses.
		ulong index = (ulong)Convert.ChangeType(arguments[1].aalw(), typeof(ulong));
		FormInfo result = list.dlho(item, index);
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
	}

	private CssValue ReplaceItem(NodeSet list, CssValue[] arguments)
	{
		NodeKey item = (NodeKey)arguments[0].aalw();
		ulong index = (ulong)Convert.ChangeType(arguments[1].aalw(), typeof(ulong));
		FormInfo result = list.dlhp(item, index);
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
	}

	private CssValue RemoveItem(NodeSet list, CssValue[] arguments)
	{
		ulong index = (ulong)Convert.ChangeType(arguments[0].aalw(), typeof(ulong));
		FormInfo result = list.dlhq(index);
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
	}

	private CssValue AppendItem(NodeSet list, CssValue[] arguments)
	{
		NodeKey item = (NodeKey)arguments[0].aalw();
		FormInfo result = list.dlhr(item);
		if (result == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(result, eeiq()).eyxn();
	}
}
