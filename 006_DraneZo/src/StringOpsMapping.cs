/// <summary>
/// Exposes ItemList2 objects to the scripting engine as a named group with two read-only properties
/// and seven methods. RegisterMembers binds each resource-string name to a private handler, and
/// each handler receives the target list and an argument array. Each method handler unwraps its
/// arguments with aalw, casts or converts them, calls one list method and wraps the string result
/// with elfy.
/// </summary>
internal sealed class StringOpsMapping : StylePropertyGroupBase<ItemList2>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990706974);
	}

	protected override void RegisterMembers(PropertyCollectionBase<ItemList2>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990444809), ValueKind.ReadOnly, new PropertyGetter<ItemList2, CssValue>(GetLength), null);
		registrar.elgc(ResourceStrings.yfi(990679350), ValueKind.ReadOnly, new PropertyGetter<ItemList2, CssValue>(GetNumberOfItems), null);
		// This member is registered through elgb with a setter-shaped delegate, so it returns
		// nothing to the script and never reads args.
		registrar.elgb(ResourceStrings.yfi(990429535), new PropertySetter<ItemList2, CssValue[]>(InvokeNoArguments));
		registrar.elgb(ResourceStrings.yfi(990679330), new MethodDelegate<ItemList2, CssValue[], CssValue>(InvokeWithText));
		registrar.elgb(ResourceStrings.yfi(990679315), new MethodDelegate<ItemList2, CssValue[], CssValue>(InvokeWithIndex));
		registrar.elgb(ResourceStrings.yfi(990679297), new MethodDelegate<ItemList2, CssValue[], CssValue>(InvokeWithTextAndIndex));
		registrar.elgb(ResourceStrings.yfi(990679416), new MethodDelegate<ItemList2, CssValue[], CssValue>(InvokeWithTextAndIndexSecond));
		registrar.elgb(ResourceStrings.yfi(990679402), new MethodDelegate<ItemList2, CssValue[], CssValue>(InvokeWithIndexSecond));
		registrar.elgb(ResourceStrings.yfi(990679387), new MethodDelegate<ItemList2, CssValue[], CssValue>(InvokeWithTextSecond));
	}

	private CssValue GetLength(ItemList2 list)
	{
		return elfy(list.Length);
	}

	private CssValue GetNumberOfItems(ItemList2 list)
	{
		return elfy(list.NumberOfItems);
	}

	private void InvokeNoArguments(ItemList2 list, CssValue[] args)
	{
		list.dlhl();
	}

	private CssValue InvokeWithText(ItemList2 list, CssValue[] args)
	{
		// The argument must already unwrap to a string. The direct cast throws
		// InvalidCastException for any other type, and an empty args array throws
		// IndexOutOfRangeException.
		string text = (string)args[0].aalw();
		string result = list.dlhm(text);
		return elfy(result);
	}

	private CssValue InvokeWithIndex(ItemList2 list, CssValue[] args)
	{
		// Convert.ChangeType accepts any IConvertible value, so both a double 3.0 and the string
		// "3" become 3. A negative number throws OverflowException.
		ulong index = (ulong)System.Convert.ChangeType(args[0].aalw(), typeof(ulong));
		string result = list.dlhn(index);
		return elfy(result);
	}

	private CssValue InvokeWithTextAndIndex(ItemList2 list, CssValue[] args)
	{
		string text = (string)args[0].aalw();
		ulong index = (ulong)System.Convert.ChangeType(args[1].aalw(), typeof(ulong));
		string result = list.dlho(text, index);
		return elfy(result);
	}

	private CssValue InvokeWithTextAndIndexSecond(ItemList2 list, CssValue[] args)
	{
		string text = (string)args[0].aalw();
		ulong index = (ulong)System.Convert.ChangeType(args[1].aalw(), typeof(ulong));
		string result = list.dlhp(text, index);
		return elfy(result);
	}

	private CssValue InvokeWithIndexSecond(ItemList2 list, CssValue[] args)
	{
		ulong index = (ulong)System.Convert.ChangeType(args[0].aalw(), typeof(ulong));
		string result = list.dlhq(index);
		return elfy(result);
	}

	private CssValue InvokeWithTextSecond(ItemList2 list, CssValue[] args)
	{
		string text = (string)args[0].aalw();
		string result = list.dlhr(text);
		return elfy(result);
	}
}
