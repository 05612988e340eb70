/// <summary>
/// Represents a DOM object.
/// </summary>
internal sealed class StringListAdapter : ElementBinding<StringList>
{
	public StringListAdapter(BindingContext context)
		: base(context)
	{
	}

	/// <summary>
	/// Key is the only override; no Label is supplied.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880901169);
	}

	/// <summary>
	/// Same member names as the other list adapters, but items and results here are plain strings,
	/// not element references.
	/// </summary>
	protected override void RegisterMembers(AttributeRegistry<StringList>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-881156714), MemberKind.ReadOnly, new System.Func<StringList, ScriptValue2>(GetLength), (System.Action<StringList, ScriptValue2>)null);
		builder.AddProperty(StringTable.Get(-880871657), MemberKind.ReadOnly, new System.Func<StringList, ScriptValue2>(GetNumberOfItems), (System.Action<StringList, ScriptValue2>)null);
		builder.AddMethod(StringTable.Get(-881155516), new System.Action<StringList, ScriptValue2[]>(Clear));
		builder.AddMethod(StringTable.Get(-880871429), new System.Func<StringList, ScriptValue2[], ScriptValue2>(Initialize));
		builder.AddMethod(StringTable.Get(-880871478), new System.Func<StringList, ScriptValue2[], ScriptValue2>(GetItem));
		builder.AddMethod(StringTable.Get(-880871464), new System.Func<StringList, ScriptValue2[], ScriptValue2>(InsertItemBefore));
		builder.AddMethod(StringTable.Get(-880871519), new System.Func<StringList, ScriptValue2[], ScriptValue2>(ReplaceItem));
		builder.AddMethod(StringTable.Get(-880871501), new System.Func<StringList, ScriptValue2[], ScriptValue2>(RemoveItem));
		builder.AddMethod(StringTable.Get(-880871550), new System.Func<StringList, ScriptValue2[], ScriptValue2>(AppendItem));
	}

	private ScriptValue2 GetLength(StringList list)
	{
		return ToScriptValue((object)list.Length);
	}

	private ScriptValue2 GetNumberOfItems(StringList list)
	{
		return ToScriptValue((object)list.NumberOfItems);
	}

	private void Clear(StringList list, ScriptValue2[] args)
	{
		list.Clear();
	}

	/// <summary>
	/// args[0] is cast directly to string, so null passes and non-strings throw
	/// InvalidCastException. The list's string result goes to ToScriptValue with no null check.
	/// </summary>
	private ScriptValue2 Initialize(StringList list, ScriptValue2[] args)
	{
		string item = (string)args[0].Unwrap();
		string result = list.Initialize(item);
		return ToScriptValue(result);
	}

	/// <summary>
	/// The index converts to ulong as in the other list adapters: fractions round and negatives
	/// throw OverflowException.
	/// </summary>
	private ScriptValue2 GetItem(StringList list, ScriptValue2[] args)
	{
		ulong index = (ulong)System.Convert.ChangeType(args[0].Unwrap(), typeof(ulong));
		string result = list.GetItem(index);
		return ToScriptValue(result);
	}

	/// <summary>
	/// Two arguments are read, the string first and the index second.
	/// </summary>
	private ScriptValue2 InsertItemBefore(StringList list, ScriptValue2[] args)
	{
		string item = (string)args[0].Unwrap();
		ulong index = (ulong)System.Convert.ChangeType(args[1].Unwrap(), typeof(ulong));
		string result = list.InsertItemBefore(item, index);
		return ToScriptValue(result);
	}

	private ScriptValue2 ReplaceItem(StringList list, ScriptValue2[] args)
	{
		string item = (string)args[0].Unwrap();
		ulong index = (ulong)System.Convert.ChangeType(args[1].Unwrap(), typeof(ulong));
		string result = list.ReplaceItem(item, index);
		return ToScriptValue(result);
	}

	/// <summary>
	/// Only an index argument is needed; the list's string result is wrapped as returned.
	/// </summary>
	private ScriptValue2 RemoveItem(StringList list, ScriptValue2[] args)
	{
		ulong index = (ulong)System.Convert.ChangeType(args[0].Unwrap(), typeof(ulong));
		string result = list.RemoveItem(index);
		return ToScriptValue(result);
	}

	/// <summary>
	/// Appends the string from args[0] and wraps whatever string the list hands back.
	/// </summary>
	private ScriptValue2 AppendItem(StringList list, ScriptValue2[] args)
	{
		string item = (string)args[0].Unwrap();
		string result = list.AppendItem(item);
		return ToScriptValue(result);
	}
}
