internal sealed partial class NamedValueStep : NamedEntryBase
{
	/// <summary>
	/// Every other constructor chains to this one, so entryKey is always set. initialValue and
	/// handlerName stay unset unless a longer overload supplies them.
	/// </summary>
	public NamedValueStep(string key)
	{
		entryKey = key;
	}

	public NamedValueStep(string key, string handler)
		: this(key)
	{
		handlerName = handler;
	}

	public NamedValueStep(string key, object value)
		: this(key)
	{
		initialValue = value;
	}

	public NamedValueStep(string key, object value, string handler)
		: this(key, value)
	{
		handlerName = handler;
	}

	protected void StoreValue(ScriptValue2 value)
	{
		GetScope()[Key()] = value;
	}

	public override void Initialize()
	{
		ScriptValue2 value;
		if (initialValue != null)
		{
			// The script type is looked up by the value's CLR short type name, so a string value
			// looks up "String". FromObject then converts the value.
			value = GetScope().FindType(initialValue.GetType().Name).FromObject(initialValue);
		}
		else
		{
			// With no initial value, the default of the scope's undefined type is stored instead.
			value = GetScope().GetUndefinedType().CreateDefault();
		}
		StoreValue(value);
		if (string.IsNullOrEmpty(handlerName))
		{
			return;
		}
		// The value is already stored before the handler runs. Any exception from the lookup, the
		// cast to ResultWrapper or Execute is caught and dropped, so Initialize still completes.
		try
		{
			ScriptHandler handler = HandlerRegistry.Find(handlerName);
			if (handler != null)
			{
				handler.Execute(new HandlerArguments((ResultWrapper)(object)value, GetScope()));
			}
		}
		catch (System.Exception)
		{
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return entryKey;
	}
}
