/// <summary>
/// Call handler that runs a target function with a this value and argument list taken from its own
/// arguments; the constructor registers one read-only numeric property, set to 1, under a decoded
/// name.
/// </summary>
[System.Serializable]
internal sealed class BoundFunctionCall : PropertySpec
{
	public BoundFunctionCall(ScriptHostObject host)
		: base(host.GetValueNode())
	{
		AddWithFlags(StringDecoder2.GetString(1580726757), host.GetSource().GetRealm().CreateNumber(1d), Descriptor.ReadOnly);
	}

	public override Operand Bind(CallInfo callInfo, VariableScope scope, Operand[] arguments)
	{
		if (scope is PropertySpec function)
		{
			VariableScope thisScope;
			// With arguments [t, a, b], t becomes this and a, b are passed on; a first argument
			// that isn't a VariableScope gives a null this.
			if (arguments.Length >= 1)
			{
				thisScope = arguments[0] as VariableScope;
			}
			else
			{
				thisScope = callInfo.GetThis() as VariableScope;
			}
			Operand[] array;
			// If the second argument is NullSource.Instance, every later argument is dropped too
			// and the call gets an empty list.
			if (arguments.Length >= 2 && arguments[1] != NullSource.Instance)
			{
				array = new Operand[arguments.Length - 1];
				for (int i = 1; i < arguments.Length; i++)
				{
					array[i - 1] = arguments[i];
				}
			}
			else
			{
				array = Operand.EmptyArray;
			}
			callInfo.Invoke(function, thisScope, array);
			return callInfo.GetResult();
		}
		// A receiver that isn't a PropertySpec cannot be called and throws here.
		throw new System.ArgumentException(StringDecoder2.GetString(1580889797));
	}
}
