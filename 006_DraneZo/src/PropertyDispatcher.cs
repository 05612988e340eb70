internal sealed partial class PropertyDispatcher : ClassDescriptor
{
	public PropertyDispatcher()
	{
	}

	static PropertyDispatcher()
	{
		mappedType = typeof(DispatchTarget);
	}

	public override void Initialize()
	{
		// Registers four method names. Two also appear in the type mappings, and the last is the
		// entry the attribute adapter uses for its writable value property.
		RegisterName(StringTable.Get(-881566189), RegistrationKind.Method);
		RegisterName(StringTable.Get(-880829839), RegistrationKind.Method);
		RegisterName(StringTable.Get(-881743377), RegistrationKind.Method);
		RegisterName(StringTable.Get(-881143530), RegistrationKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type TargetType()
	{
		return mappedType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContextType()
	{
		return HostObjectBridge.objectType;
	}

	/// <summary>
	/// target must unwrap to a DispatchTarget. The name is compared in turn against eight
	/// StringTable entries, four reads and four writes. Reads return a new value at once. Writes
	/// take args[0].ToString(), so at least one argument is needed, and then continue to
	/// base.InvokeMember with the original name and arguments.
	/// </summary>
	protected override ScriptValue InvokeMember(string name, ScriptValue target, ScriptValue[] args)
	{
		DispatchTarget dispatchTarget = (DispatchTarget)target.Unwrap();
		if (name == StringTable.Get(-881565981))
		{
			return CreateValue(dispatchTarget.ReadPrimary());
		}
		if (name == StringTable.Get(-881565961))
		{
			dispatchTarget.WritePrimary(args[0].ToString());
		}
		else if (name == StringTable.Get(-881565989))
		{
			return CreateValue(dispatchTarget.ReadSecondary());
		}
		else if (name == StringTable.Get(-881566039))
		{
			dispatchTarget.WriteSecondary(args[0].ToString());
		}
		else if (name == StringTable.Get(-881566041))
		{
			return CreateValue(dispatchTarget.ReadTertiary());
		}
		else if (name == StringTable.Get(-881566071))
		{
			dispatchTarget.WriteTertiary(args[0].ToString());
		}
		else if (name == StringTable.Get(-880989996))
		{
			return CreateValue(dispatchTarget.ReadPrimary());
		}
		else if (name == StringTable.Get(-880990044))
		{
			dispatchTarget.WritePrimary(args[0].ToString());
		}
		else
		{
			// Any unmatched name throws ScriptException, so base.InvokeMember is reached only
			// after one of the four writes.
			throw new ScriptException(StringTable.Get(-881566053));
		}
		return base.InvokeMember(name, target, args);
	}
}
