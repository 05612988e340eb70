/*
 * A function value that holds a target (first), a second value and leading arguments (rest), and
 * forwards calls to the target with rest placed before the caller's arguments. Merge needs the
 * target to be an ActionBase4 and passes second as its first argument. Match needs an IMatcher2,
 * and Accepts needs an ActionBase4; otherwise an invalid-operation error is raised. Merge and
 * Match both build the combined arguments in a pooled array and return it once the call ends.
 * IsConstant defers to the target.
 */
using System;

internal sealed class CompositeFunction : ArgumentNode, IMatcher2, IPathMerger
{
	private readonly ConverterContext context;

	private Value2 first;

	private Value2 second;

	private Value2[] rest;

	public CompositeFunction(ExecutionContext executionContext, ConverterContext converterContext, ArgumentNode owner, ArgumentNode firstValue, Value2 secondValue, Value2[] restValues)
		: base(executionContext, BuiltinType.Function, JsValueFlags.Object)
	{
		context = converterContext;
		Owner = owner;
		SetFirst(firstValue);
		SetSecond(secondValue);
		SetRest(restValues);
	}

	internal Value2 GetFirst()
	{
		return first;
	}

	private void SetFirst(Value2 value)
	{
		first = value;
	}

	internal Value2 GetSecond()
	{
		return second;
	}

	private void SetSecond(Value2 value)
	{
		second = value;
	}

	internal Value2[] GetRest()
	{
		return rest;
	}

	private void SetRest(Value2[] values)
	{
		rest = values;
	}

	Value2 IPathMerger.Merge(Value2 value, Value2[] arguments)
	{
		ActionBase4 action = GetFirst() as ActionBase4;
		if (action == null)
		{
			Diagnostics2.ThrowInvalidOperation(context, null);
		}
		// With rest [a, b] and arguments [c], the combined array is [a, b, c].
		Value2[] combined = Combine(arguments);
		Value2 result = action.Merge(GetSecond(), combined);
		// The array goes back to the pool right after the call, so nothing returned should keep a
		// reference to it.
		Engine.Arrays.Return(combined);
		return result;
	}

	ArgumentNode IMatcher2.Match(Value2[] arguments, Value2 self)
	{
		IMatcher2 matcher = GetFirst() as IMatcher2;
		if (matcher == null)
		{
			Diagnostics2.ThrowInvalidOperation(context, null);
		}
		Value2[] combined = Combine(arguments);
		// When self is this wrapper, the target itself is passed as self, so the matcher sees the
		// underlying function rather than the wrapper.
		if (this == self)
		{
			self = GetFirst();
		}
		ArgumentNode result = matcher.Match(combined, self);
		Engine.Arrays.Return(combined);
		return result;
	}

	internal override bool Accepts(Value2 value)
	{
		ActionBase4 action = GetFirst() as ActionBase4;
		if (action == null)
		{
			Diagnostics2.ThrowInvalidOperation(context, null);
		}
		return action.Accepts(value);
	}

	/// <summary>
	/// Rest is copied first and the caller's arguments after it. If rest is empty, the result holds
	/// just the arguments.
	/// </summary>
	private Value2[] Combine(Value2[] arguments)
	{
		Value2[] array = Engine.Arrays.Rent(GetRest().Length + arguments.Length);
		Array.Copy(GetRest(), array, GetRest().Length);
		Array.Copy(arguments, 0, array, GetRest().Length, arguments.Length);
		return array;
	}

	internal override bool IsConstant()
	{
		return GetFirst().IsConstant();
	}

	public override string ToString()
	{
		return StringTable5.Lookup(-843810326);
	}
}
