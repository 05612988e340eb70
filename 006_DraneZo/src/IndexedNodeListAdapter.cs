/// <summary>
/// Represents a DOM object.
/// </summary>
internal sealed class IndexedNodeListAdapter : ElementBinding<IndexedEntryList>
{
	public IndexedNodeListAdapter(BindingContext context)
		: base(context)
	{
	}

	/// <summary>
	/// Only Key is overridden; this list binding supplies no Label override.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880871677);
	}

	/// <summary>
	/// Registers two read-only count properties and seven methods. NodeListAdapter and
	/// StringListAdapter register the same StringTable names, so scripts see one list surface over
	/// three item types. Clear is registered as an Action; the other six methods return a script
	/// value.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<IndexedEntryList>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-881156714), MemberKind.ReadOnly, new System.Func<IndexedEntryList, ScriptValue2>(GetLength), (System.Action<IndexedEntryList, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-880871657), MemberKind.ReadOnly, new System.Func<IndexedEntryList, ScriptValue2>(GetNumberOfItems), (System.Action<IndexedEntryList, ScriptValue2>)null);
		builder.AddMethod(StringTable.Get(-881155516), new System.Action<IndexedEntryList, ScriptValue2[]>(Clear));
		builder.AddMethod(StringTable.Get(-880871429), new System.Func<IndexedEntryList, ScriptValue2[], ScriptValue2>(Initialize));
		builder.AddMethod(StringTable.Get(-880871478), new System.Func<IndexedEntryList, ScriptValue2[], ScriptValue2>(GetItem));
		builder.AddMethod(StringTable.Get(-880871464), new System.Func<IndexedEntryList, ScriptValue2[], ScriptValue2>(InsertItemBefore));
		builder.AddMethod(StringTable.Get(-880871519), new System.Func<IndexedEntryList, ScriptValue2[], ScriptValue2>(ReplaceItem));
		builder.AddMethod(StringTable.Get(-880871501), new System.Func<IndexedEntryList, ScriptValue2[], ScriptValue2>(RemoveItem));
		builder.AddMethod(StringTable.Get(-880871550), new System.Func<IndexedEntryList, ScriptValue2[], ScriptValue2>(AppendItem));
	}

	private ScriptValue2 GetLength(IndexedEntryList list)
	{
		return ToScriptValue((object)list.Length);
	}

	/// <summary>
	/// Length and NumberOfItems are separate properties read from separate list members, and both
	/// are boxed before wrapping.
	/// </summary>
	private ScriptValue2 GetNumberOfItems(IndexedEntryList list)
	{
		return ToScriptValue((object)list.NumberOfItems);
	}

	/// <summary>
	/// Clear ignores args, so any arguments a script passes are dropped.
	/// </summary>
	private void Clear(IndexedEntryList list, ScriptValue2[] args)
	{
		list.Clear();
	}

	/// <summary>
	/// args[0] must unwrap to an IndexedEntry or null. Any other type throws InvalidCastException,
	/// and an empty args array throws IndexOutOfRangeException. A null result from the list returns
	/// as a null script value; any other result is wrapped with this binding's context.
	/// </summary>
	private ScriptValue2 Initialize(IndexedEntryList list, ScriptValue2[] args)
	{
		IndexedEntry item = (IndexedEntry)args[0].Unwrap();
		ElementReference result = list.Initialize(item);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// The index goes through Convert.ChangeType to ulong, so 2.6 becomes 3. A negative number such
	/// as -1 throws OverflowException before the list is touched.
	/// </summary>
	private ScriptValue2 GetItem(IndexedEntryList list, ScriptValue2[] args)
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
	/// The item comes from args[0] and the index from args[1], so at least two arguments are
	/// required.
	/// </summary>
	private ScriptValue2 InsertItemBefore(IndexedEntryList list, ScriptValue2[] args)
	{
		IndexedEntry item = (IndexedEntry)args[0].Unwrap();
		ulong index = (ulong)System.Convert.ChangeType(args[1].Unwrap(), typeof(ulong));
		ElementReference result = list.InsertItemBefore(item, index);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// Same argument order and index conversion as InsertItemBefore; a null result maps to a null
	/// script value.
	/// </summary>
	private ScriptValue2 ReplaceItem(IndexedEntryList list, ScriptValue2[] args)
	{
		IndexedEntry item = (IndexedEntry)args[0].Unwrap();
		ulong index = (ulong)System.Convert.ChangeType(args[1].Unwrap(), typeof(ulong));
		ElementReference result = list.ReplaceItem(item, index);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}

	/// <summary>
	/// Only an index is read here, converted like GetItem's.
	/// </summary>
	private ScriptValue2 RemoveItem(IndexedEntryList list, ScriptValue2[] args)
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
	/// Appends the unwrapped entry. The list's returned reference is wrapped, or becomes a null
	/// script value when it is null.
	/// </summary>
	private ScriptValue2 AppendItem(IndexedEntryList list, ScriptValue2[] args)
	{
		IndexedEntry item = (IndexedEntry)args[0].Unwrap();
		ElementReference result = list.AppendItem(item);
		if (result == null)
		{
			return (ScriptValue2)null;
		}
		return ValueConverter.Wrap(result, GetContext()).ToValue();
	}
}
