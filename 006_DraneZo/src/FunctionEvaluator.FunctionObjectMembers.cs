/*
 * Exposes FunctionObject to scripts by registering thirteen methods and one read-only property by
 * string-table name, and dispatches calls by name in InvokeFunction. Two pairs of names apply the
 * function's primary or secondary form, and a third pair returns its default value. Seven names
 * return undefined without doing anything, one further name reports whether the function is bound,
 * and any other name throws a ScriptException.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class FunctionEvaluator : ResourceMetadataBase
{
	static FunctionEvaluator()
	{
		targetType = typeof(FunctionObject);
	}

	public sealed override void RegisterEntries()
	{
		RegisterMethod(StringTable.Get(407835825));
		RegisterMethod(StringTable.Get(407835843));
		RegisterMethod(StringTable.Get(407835870));
		RegisterMethod(StringTable.Get(408888054));
		RegisterMethod(StringTable.Get(408891309));
		RegisterMethod(StringTable.Get(407835884));
		RegisterMethod(StringTable.Get(407835898));
		RegisterMethod(StringTable.Get(407835914));
		RegisterMethod(StringTable.Get(407835933));
		RegisterMethod(StringTable.Get(407835948));
		RegisterMethod(StringTable.Get(408890587));
		RegisterMethod(StringTable.Get(408888127));
		RegisterMethod(StringTable.Get(408888136));
		RegisterProperty(StringTable.Get(408109235), PropertyFlags.ReadOnly);
	}

	[SpecialName]
	public sealed override Type GetTargetType()
	{
		return targetType;
	}

	protected sealed override Value InvokeFunction(string name, Value target, Value[] arguments)
	{
		FunctionObject function = (FunctionObject)target.GetTarget();
		if (name == StringTable.Get(407835825) || name == StringTable.Get(408891309))
		{
			if (!function.IsBound())
			{
				return Undefined();
			}
			// The bound check comes first, so an unbound function returns undefined without
			// touching the arguments. A bound call needs a first argument whose native object is a
			// FunctionArgument, or the index or the cast throws.
			return FromObject(function.ApplyPrimary((FunctionArgument)arguments[0].GetNativeObject()));
		}
		if (name == StringTable.Get(407835843) || name == StringTable.Get(407835898))
		{
			return FromObject(function.GetDefaultValue());
		}
		if (name == StringTable.Get(407835870) || name == StringTable.Get(407835914))
		{
			if (!function.IsBound())
			{
				return Undefined();
			}
			return FromObject(function.ApplySecondary((FunctionArgument)arguments[0].GetNativeObject()));
		}
		if (name == StringTable.Get(407835884)
			|| name == StringTable.Get(408888054)
			|| name == StringTable.Get(407835933)
			|| name == StringTable.Get(407835948)
			|| name == StringTable.Get(408890587)
			|| name == StringTable.Get(408888127)
			|| name == StringTable.Get(408888136))
		{
			// All seven names here return undefined whatever the function's state or arguments.
			return Undefined();
		}
		if (name == StringTable.Get(407835975))
		{
			return FromBoolean(function.IsBound());
		}
		// Any name not matched above ends here.
		throw new ScriptException(StringTable.Get(407836472));
	}
}
