/*
 * Evaluates the arguments of a call or construct expression and invokes the target.
 * PrepareArguments walks the call node once, creating one expression per argument. It notes
 * whether every argument is a literal, in which case the values are evaluated once and cached, and
 * whether any argument or array-literal element is a spread. GetArgumentValues then returns the
 * cached constants, a spread-expanded array or a freshly filled pooled array. EvaluateCall and
 * Construct consume those values. PrepareArguments must run first, because the others read cache.
 */
using System;
using System.Collections.Generic;

internal sealed class ArgumentsAnalyzer : ExpressionBase
{
	/// <summary>
	/// Parallel per-argument expressions and, only in the all-literal case, their precomputed
	/// values; both default to empty arrays.
	/// </summary>
	private sealed class ArgumentCache
	{
		internal ExpressionBase[] Expressions = Array.Empty<ExpressionBase>();

		internal ScriptValue2[] Values = Array.Empty<ScriptValue2>();
	}

	private ArgumentCache cache;

	/// <summary>
	/// When true, the same cached Values array is handed out on every evaluation instead of
	/// re-evaluating the expressions.
	/// </summary>
	private bool isConstant;

	private ExpressionBase callee;

	/// <summary>
	/// Only ever set through |=, so once true it stays true.
	/// </summary>
	private bool hasSpread;

	private void PrepareArguments(EvaluationContext2 context)
	{
		Switch call = (Switch)(object)Node;
		ReadOnlyArray<ListBackedPropertyHost> arguments = call.GetArguments();
		callee = Create(call.GetCallee());
		ArgumentCache argumentCache = new ArgumentCache
		{
			Expressions = new ExpressionBase[arguments.Count]
		};
		bool allLiteral = true;
		for (int i = 0; i < arguments.Count; i++)
		{
			ListBackedPropertyHost argument = arguments[i];
			argumentCache.Expressions[i] = Create(argument);
			// The &= keeps allLiteral false after the first non-literal; a call with zero
			// arguments leaves it true, giving a constant empty argument list.
			allLiteral &= argument.GetNodeKind() == NodeKind5.Literal;
			hasSpread |= IsSpread(argument);
			// An array-literal argument with a spread element also routes evaluation through
			// EvaluateWithSpread.
			if (argument is ArrayExpressionNode arrayExpression)
			{
				ReadOnlyArray<ListBackedPropertyHost> elements = arrayExpression.GetElements();
				for (int j = 0; j < elements.Count; j++)
				{
					hasSpread |= IsSpread(elements[j]);
				}
			}
		}
		if (allLiteral)
		{
			isConstant = true;
			ScriptValue2[] values = Array.Empty<ScriptValue2>();
			// Zero arguments skips evaluation, so Values stays Array.Empty.
			if (argumentCache.Expressions.Length != 0)
			{
				values = new ScriptValue2[argumentCache.Expressions.Length];
				EvaluateArguments(context, argumentCache.Expressions, values);
			}
			argumentCache.Values = values;
		}
		cache = argumentCache;
	}

	private static bool IsSpread(ElementBase element)
	{
		if (element == null)
		{
			return false;
		}
		// Treats an assignment whose target is a spread element the same as a bare spread element.
		bool assignsSpread = element is Assignment assignment && assignment.GetTarget().GetNodeKind() == NodeKind5.SpreadElement;
		return element.GetNodeKind() == NodeKind5.SpreadElement | assignsSpread;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static void ThrowNotCallable(Reference reference, object value, Context6 context)
	{
		// Uses the reference's key in the message when both the reference and key are non-null,
		// otherwise the raw value.
		object target = (reference == null) ? value : (reference.GetKey() ?? value);
		string text = string.Format(StringDecoder2.GetString(1579501443), target);
		ThrowHelper2.ThrowNotAllowed(context.GetState(), text);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static void ThrowNotConstructor(Reference reference, object value, Context6 context)
	{
		// With a reference, the key is formatted into the message; without one, the value's text
		// (empty when null) is followed by a fixed suffix.
		string obj = ((reference != null) ? string.Format(StringDecoder2.GetString(1579501479), reference.GetKey()) : (value?.ToString() + StringDecoder2.GetString(1580888470)));
		ThrowHelper2.ThrowNotAllowed(context.GetState(), obj);
	}

	private ScriptValue2 EvaluateCall(EvaluationContext2 context, ScriptValue2 thisValue, Context6 executionContext, Reference contextArguments)
	{
		ScriptValue2[] array = GetArgumentValues(context);
		// An empty argument list releases the reference and returns Undefined without invoking the
		// function.
		if (array.Length == 0)
		{
			executionContext.Scope.Release(contextArguments);
			return ScriptValue2.Undefined;
		}
		ExpressionFunction2 function = (ExpressionFunction2)(object)thisValue;
		// Only the first argument value is passed to EvaluateValue.
		ScriptValue2 argument = array[0];
		bool isActive = ThreadScope.IsActive();
		ContextState state = function.State;
		// The flag is true when this node is not a ListBackedPropertyHost.
		bool isNewTarget = !ConverterHelper.IsInstance<ListBackedPropertyHost>(Node);
		ScriptValue2 result = function.EvaluateValue(argument, state, isActive, isNewTarget);
		executionContext.Scope.Release(contextArguments);
		return result;
	}

	private ArrayObject Construct(EvaluationContext2 context)
	{
		Context6 executionContext = context.ExecutionContext;
		PatternBinder binder = (PatternBinder)(object)executionContext.GetScope().GetCurrent();
		ScriptValue2 thisValue = executionContext.ResolveThis(binder);
		ArrayObject function = GetActiveFunction(binder);
		// A missing or disabled active function raises ThrowNotAllowed before any argument is
		// evaluated.
		if ((ScriptValue2)function == (ScriptValue2)null || !function.IsEnabled())
		{
			ThrowHelper2.ThrowNotAllowed(executionContext.GetState(), StringDecoder2.GetString(1579501142));
		}
		// For the synthetic default super call, the arguments come from expanding the set that the
		// first expression resolves to.
		ScriptValue2[] array = (((object)Node == (object)SyntheticNodes.DefaultSuperCall) ? GetSpreadArguments(context) : GetArgumentValues(context));
		ArrayObject result = ((IRequestResolver)(object)function).Evaluate(array, thisValue);
		// The current binder is read again after the function runs; the result is recorded as
		// pending on it and then attached to its binding.
		PatternBinder currentBinder = (PatternBinder)(object)executionContext.GetScope().GetCurrent();
		currentBinder.SetPending(result);
		BindingResult2 binding = currentBinder.Binding;
		result.Attach((ScriptEvaluator)(object)binding);
		return result;
	}

	private static ArrayObject GetActiveFunction(PatternBinder binder)
	{
		return binder.Binding.GetFunction();
	}

	private static bool IsOptionalCall(Switch call)
	{
		return false;
	}

	private ScriptValue2[] GetArgumentValues(EvaluationContext2 context)
	{
		ArgumentCache argumentCache = cache;
		ScriptValue2[] array = Array.Empty<ScriptValue2>();
		// Three sources: the shared constant array, a new array from EvaluateWithSpread, or an
		// array rented from the execution context's ArgumentPool and filled in place.
		if (isConstant)
		{
			array = argumentCache.Values;
		}
		else if (argumentCache.Expressions.Length != 0)
		{
			if (hasSpread)
			{
				array = EvaluateWithSpread(context, argumentCache.Expressions);
			}
			else
			{
				array = context.ExecutionContext.ArgumentPool.Rent(argumentCache.Expressions.Length);
				EvaluateArguments(context, argumentCache.Expressions, array);
			}
		}
		return array;
	}

	private ScriptValue2[] GetSpreadArguments(EvaluationContext2 environment)
	{
		// Requires the first expression to be a NamedReference7 that resolves to an ObjectSet; a
		// different type fails the cast with InvalidCastException.
		ObjectSet set = (ObjectSet)(object)((NamedReference7)(object)cache.Expressions[0]).InnerReference.Resolve(environment);
		uint count = set.GetLength();
		List<ScriptValue2> list = new List<ScriptValue2>((int)count);
		// Copies indices 0 to length-1 in order, so a set of length 3 yields a 3-element array;
		// item is added whatever TryGetValue returns.
		for (uint i = 0u; i < count; i++)
		{
			set.TryGetValue(i, out ScriptValue2 item);
			list.Add(item);
		}
		return list.ToArray();
	}
}
