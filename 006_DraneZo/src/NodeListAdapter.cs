/// <summary>
/// Represents a DOM object.
/// </summary>
internal sealed class NodeListAdapter : ElementBinding<NumberList>
{
	/// <summary>
	/// Passes the context to the base binding, which GetContext() later reads when results are
	/// wrapped.
	/// </summary>
	public NodeListAdapter(BindingContext context)
		: base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880872504);
	}

	/// <summary>
	/// Uses the same member names as the other two list adapters, but the items are NumberElement
	/// instances.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<NumberList>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-881156714), MemberKind.ReadOnly, new System.Func<NumberList, ScriptValue2>(GetLength), (System.Action<NumberList, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-880871657), MemberKind.ReadOnly, new System.Func<NumberList, ScriptValue2>(GetNumberOfItems), (System.Action<NumberList, ScriptValue2>)null);
		builder.AddMethod(StringTable.Get(-881155516), new System.Action<NumberList, ScriptValue2[]>(Clear));
		builder.AddMethod(StringTable.Get(-880871429), new System.Func<NumberList, ScriptValue2[], ScriptValue2>(Initialize));
		builder.AddMethod(StringTable.Get(-880871478), new System.Func<NumberList, ScriptValue2[], ScriptValue2>(GetItem));
		builder.AddMethod(StringTable.Get(-880871464), new System.Func<NumberList, ScriptValue2[], ScriptValue2>(InsertItemBefore));
		builder.AddMethod(StringTable.Get(-880871519), new System.Func<NumberList, ScriptValue2[], ScriptValue2>(ReplaceItem));
		builder.AddMethod(StringTable.Get(-880871501), new System.Func<NumberList, ScriptValue2[], ScriptValue2>(RemoveItem));
		builder.AddMethod(StringTable.Get(-880871550), new System.Func<NumberList, ScriptValue2[], ScriptValue2>(AppendItem));
	}

	/// <summary>
	/// Both count getters box their value before wrapping; neither property has a setter.
	/// </summary>
	private ScriptValue2 GetLength(NumberList list)
	{
		return ToScriptValue((object)list.Length);
	}

	private ScriptValue2 GetNumberOfItems(NumberList list)
	{
		return ToScriptValue((object)list.NumberOfItems);
	}

	/// <summary>
	/// Forwards to the list's Clear; script arguments are not read.
	/// </summary>
	private void Clear(NumberList list, ScriptValue2[] args)
	{
		list.Clear();
	}

	/// <summary>
	/// A direct cast of args[0] after Unwrap. A non-NumberElement throws InvalidCastException, and
	/// a missing argument throws IndexOutOfRangeException. The returned reference is wrapped, or
	/// becomes a null script value when it is null.
	/// </summary>
	private ScriptValue2 Initialize(NumberList list, ScriptValue2[] args)
	{
		NumberElement item = (NumberElement)args[0].Unwrap();
		ElementReference result = list.Initialize(item);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// ChangeType to ulong rounds fractional input, so 0.5 gives 0 and 1.5 gives 2. A negative
	/// value throws OverflowException.
	/// </summary>
	private ScriptValue2 GetItem(NumberList list, ScriptValue2[] args)
	{
		ulong index = (ulong)System.Convert.ChangeType(args[0].Unwrap(), typeof(ulong));
		ElementReference result = list.GetItem(index);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// Needs two arguments: the NumberElement in args[0] and the position in args[1].
	/// </summary>
	private ScriptValue2 InsertItemBefore(NumberList list, ScriptValue2[] args)
	{
		NumberElement item = (NumberElement)args[0].Unwrap();
		ulong index = (ulong)System.Convert.ChangeType(args[1].Unwrap(), typeof(ulong));
		ElementReference result = list.InsertItemBefore(item, index);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// Reads the same two arguments in the same order as InsertItemBefore and handles a null result
	/// the same way.
	/// </summary>
	private ScriptValue2 ReplaceItem(NumberList list, ScriptValue2[] args)
	{
		NumberElement item = (NumberElement)args[0].Unwrap();
		ulong index = (ulong)System.Convert.ChangeType(args[1].Unwrap(), typeof(ulong));
		ElementReference result = list.ReplaceItem(item, index);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// The index is the only argument, converted to ulong before the call.
	/// </summary>
	private ScriptValue2 RemoveItem(NumberList list, ScriptValue2[] args)
	{
		ulong index = (ulong)System.Convert.ChangeType(args[0].Unwrap(), typeof(ulong));
		ElementReference result = list.RemoveItem(index);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// The appended element comes from args[0]. A null reference from the list maps to a null
	/// script value.
	/// </summary>
	private ScriptValue2 AppendItem(NumberList list, ScriptValue2[] args)
	{
		NumberElement item = (NumberElement)args[0].Unwrap();
		ElementReference result = list.AppendItem(item);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}
}
