using System;

/// <summary>
/// Dispatches script functions for fuj instances: RegisterFunctions lists four names with eyvu, and
/// InvokeFunction matches the called name against StringTable entries. Getter branches return a
/// converted value directly. Setter branches change the instance and then fall through to the base
/// implementation, and an unmatched name throws LookupException.
/// </summary>
internal sealed class NumericFunctionLibrary: ElementMemberBase
{
	static NumericFunctionLibrary()
	{
		aqbl = typeof (fuj);
	}

	public override void RegisterFunctions()
	{
		this.eyvu(StringTable.xmn(-74987783), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-74710698), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-75355184), RegistrationKind.Method);
		this.eyvu(StringTable.xmn(-74890011), RegistrationKind.Method);
	}

	public override System.Type BoundType
	{
		get
		{
			return aqbl;
		}
	}

	protected override System.Type NamespaceType
	{
		get
		{
			return FunctionRegistry.ebgj;
		}
	}

	protected override ScriptValue InvokeFunction(string name, ScriptValue target, ScriptValue[] args)
	{
		var instance = ((fuj)target.abcg());
		if (name == StringTable.xmn(-74987799))
		{
			// A null target yields bmmq() here instead of a value.
			if (instance == null)
				return bmmq();
			return bmmw(instance.brcs().Value);
		}
		else if (name == StringTable.xmn(-74988003))
		{
			instance.brct(new System.Nullable<float>((float)args[0].abdh()));
		}
		else if (name == StringTable.xmn(-74988031))
		{
			return bmmu(instance.brcu());
		}
		else if (name == StringTable.xmn(-74987981))
		{
			instance.brcv(args[0].ToString());
		}
		else if (name == StringTable.xmn(-74987987))
		{
			return bmmu(instance.brcw());
		}
		else if (name == StringTable.xmn(-74987949))
		{
			instance.brcx(args[0].ToString());
		}
		else if (name == StringTable.xmn(-74531184))
		{
			if (instance == null)
				return bmmq();
			// Formats with the invariant culture, so 2.5 becomes "2.5" whatever the thread culture
			// is.
			return bmmu(instance.brcs().Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
		else if (name == StringTable.xmn(-74531200))
		{
			var text = args[0].ToString();
			// NumberStyles.Any with the invariant culture accepts forms such as "1,000.5" or "1e3"
			// (1000); text that fails to parse throws FormatException.
			instance.brct(new System.Nullable<float>(float.Parse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
		}
		else
		{
			throw new LookupException(StringTable.xmn(-74987967));
		}

		return base.InvokeFunction(name, target, args);
	}
}
