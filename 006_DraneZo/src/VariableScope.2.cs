/*
 * Exposes the properties of an object, Table, as a name binding. Lookups check that the property
 * exists and, when _withEnvironment is set, that it is not listed as truthy in the object's
 * unscopables property. Writes go straight to Table, and with replace set a missing name is
 * reported first. GetParent and GetNames also depend on Table and on the environment flag.
 */
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 108
internal sealed class VariableScope : Binding3
{
	internal readonly ResultValue2 Table;
	private readonly bool _provideThis;
	private readonly bool _withEnvironment;

	public VariableScope	(
		EvaluationContext2 context,
		ResultValue2 table,
		bool provideThis,
		bool withEnvironment) : base(context)
	{
		Table = table;
		_provideThis = provideThis;
		_withEnvironment = withEnvironment;
	}

	public override bool ContainsName(string key)
	{
		var k = new StringValue(key);
		if (!HasProperty(k))
			return false;
		if (!_withEnvironment)
			return true;
		// A name that exists but is hidden through unscopables reads as absent, so lookup moves on
		// past this scope.
		return !IsUnscopable((ScriptValue)key);
	}

	internal override bool ContainsEntry(BindingName item)
	{
		if (!HasProperty(item.dinj))
			return false;
		if (!_withEnvironment)
			return true;
		return !IsUnscopable(item.dinj);
	}

	bool HasProperty(ScriptValue key)
	{
		return Table.__nb9d8c44b5985f5ff5301286a(key);
	}

	internal override bool TryGetEntry(BindingName entry, bool throw_exception, out Declaration value, out ScriptValue result)
	{
		value = default(Declaration);
		if (!HasProperty(entry.dinj))
		{
			result = null;
			return false;
		}
		if (_withEnvironment && IsUnscopable(entry.dinj))
		{
			result = null;
			return false;
		}

		// The wrapped property is read only after both checks pass; result is null whenever false
		// is returned.
		ValueWrapper2 wrapped = Table.dort(entry.dinj);
		result = ResultValue2.dorr(wrapped, Table);
		return true;
	}

	bool IsUnscopable(ScriptValue key)
	{
		ResultValue2 unscopables = (object)Table.GetProperty((ScriptValue)Keys2.frsa) as ResultValue2;
		// A missing or non-object unscopables value hides nothing; otherwise the key is hidden
		// when crfd finds its entry truthy.
		return (object)unscopables != null && ValueConverter.crfd(unscopables.GetProperty(key));
	}

	public override void Declare(string cat_name, bool cat_default = false)
	{
		// A new name starts as Undefined; cat_default picks the value kind, dfyh when true and
		// dfyz when false.
		Table.dory((ScriptValue)cat_name, new ValueWrapper2(ScriptValue.Undefined, !cat_default ? ValueKind2.dfyz : ValueKind2.dfyh));
	}

	public override void NotifyUnsupported(string cat_name, bool cf_default = true)
	{
		// An error is reported whatever the arguments.
		ErrorReporter.bvpt(StringTable2.GetString2(2121095594), null);
	}

	public override void AssignValue(string key, ScriptValue value)
	{
		// Assignment never requires the name to exist already, because replace is false.
		SetValue(key, value, false);
	}

	public override void SetValue(
		string al_key,
		ScriptValue value,
		bool replace)
	{
		var k = new StringValue(al_key);
		if (replace)
		{
			// With replace set, a missing name is passed to bvpj; if that call returns, the value
			// is still written.
			if (!Table.__nb9d8c44b5985f5ff5301286a(k))
				ErrorReporter.bvpj(LogContext.fvnw(), al_key);
		}
		Table.dorv((ScriptValue)k, value);
	}

	internal override void SetValue(BindingName entry, ScriptValue value, bool replace)
	{
		if (replace && !Table.__nb9d8c44b5985f5ff5301286a(entry.dinj))
			ErrorReporter.bvpj(LogContext.fvnw(), (string)entry.dini);
		Table.dorv((ScriptValue)entry.dinj, value);
	}

	public override ScriptValue GetValue(string al_key, bool cs)
	{
		var lx = Table.dort((ScriptValue)al_key);
		if (cs)
		{
			// With cs set, the dfyt sentinel means the name was not found, and it is reported
			// through bvpj.
			if ((object)lx == (object)ValueWrapper2.dfyt)
				ErrorReporter.bvpj(LogContext.fvnw(), al_key);
		}
		return ResultValue2.dorr(lx, (ScriptValue)Table);
	}

	internal override bool TryGetValue(string key, bool cs, out ScriptValue result)
	{
		var lx = Table.dort((ScriptValue)key);
		if (cs)
		{
			// Only when cs is set does the sentinel give false; with cs clear, true is returned
			// even for a missing name.
			if ((object)lx == (object)ValueWrapper2.dfyt)
			{
				result = null;
				return false;
			}
		}
		result = ResultValue2.dorr(lx, (ScriptValue)Table);
		return true;
	}

	public override bool IsDefined(string key)
	{
		return Table.__n4447a0c0f8dbf129bab9f354((ScriptValue)key);
	}

	public override bool __n7ecd7664461702e00acba06c()
	{
		return false;
	}

	public override bool AllowsNull()
	{
		return false;
	}

	public override ScriptValue GetParent()
	{
		// Table is returned as the parent only with the environment flag; otherwise the result is
		// Undefined.
		if (!_withEnvironment)
			return (ScriptValue)ScriptValue.Undefined;
		return (ScriptValue)Table;
	}

	internal override string[] GetNames()
	{
		if ((object)Table != null)
		{
			// The list capacity comes from doqx?.gjar(), or 0 when doqx is null; each entry key is
			// turned into a string.
			List<string> names = new List<string>(Table.doqx?.gjar() ?? 0);
			foreach (var entry in Table.__nc9f8f04f5af69c506d042335())
			{
				names.Add(entry.Key.ToString());
			}

			return names.ToArray();
		}

		return new string[0];
	}

	public override bool Equals(ScriptValue other)
	{
		// Two scopes count as equal only when other is the same Table object, compared by
		// reference.
		return (object)Table == (object)other;
	}
}
#pragma warning restore 108
