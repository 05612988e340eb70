/*
 * Binds destructuring patterns. Evaluate builds the initializer expression once, evaluates it, and
 * hands the value and the pattern to EvaluateTarget, which dispatches to BindArrayPattern or
 * BindObjectPattern. Those walk the pattern's items and read each element by index, by iterator
 * step or by property key. They fall back to default expressions, recurse into nested patterns,
 * and write results through BindIdentifier or AssignReference. After every nested evaluation,
 * context.efcv() is checked, and when it is true the pending value is returned at once and nothing
 * more is bound. The environment argument decides whether writes go straight to a binding or
 * through the scope.
 */
using System;
using System.Collections.Generic;

internal sealed class CallResolver : ExpressionBase
{
	/// <summary>
	/// Target pattern, taken from the assignment when the resolver is built; EvaluateTarget rejects
	/// anything that is not an array or object pattern.
	/// </summary>
	private readonly DeclarationSource pattern;

	/// <summary>
	/// Built from bwva() of the assignment on the first Evaluate call and reused afterwards;
	/// initialized guards that one-time build.
	/// </summary>
	private ExpressionBase initializer;

	private bool initialized;

	public CallResolver(Assignment assignment)
		: base(assignment)
	{
		pattern = (DeclarationSource)assignment.bwuy();
	}

	protected override object Evaluate(EvaluationContext2 context)
	{
		if (!initialized)
		{
			initializer = ExpressionBase.gsjs(((Assignment)gsjn).bwva());
			initialized = true;
		}
		ScriptValue2 value = initializer.__nae9f593968630850d909212d(context);
		// If the flag is set after the initializer runs, its value is returned without binding the
		// pattern.
		if (context.efcv())
		{
			return value;
		}
		// A null environment makes all writes go through the scope, and true turns on the
		// undefined-name check in BindIdentifier.
		ScriptValue2 result = EvaluateTarget(context, pattern, value, null, true);
		if (context.efcv())
		{
			return result;
		}
		// The expression's result is the initializer's value, not what the binding returned.
		return value;
	}

	/// <summary>
	/// Nested patterns reached from either binder always recurse with checkUndefined set to true,
	/// whatever the caller passed here.
	/// </summary>
	internal static ScriptValue2 EvaluateTarget(EvaluationContext2 context, DeclarationSource target, ScriptValue2 value, DataValueBase environment, bool checkUndefined)
	{
		if (target is ArrayPattern arrayPattern)
		{
			return BindArrayPattern(context, arrayPattern, value, environment, checkUndefined);
		}
		if (target is ObjectPatternNode objectPattern)
		{
			return BindObjectPattern(context, objectPattern, value, environment, checkUndefined);
		}
		ThrowHelper2.ThrowArgument(StringDecoder2.GetString(1579514410));
		return null;
	}

	/// <summary>
	/// Advances the iterator once. On exhaustion, done becomes true and value stays at the dpwy
	/// default, so a missing element is bound as that default.
	/// </summary>
	private static bool TryStep(ResolvedSymbol iterator, out ScriptValue2 value, out bool done)
	{
		value = ScriptValue2.dpwy;
		done = false;
		if (!iterator.__n283e79648df7f6abffb7c979(out var next))
		{
			done = true;
			return false;
		}
		value = next.dpxl(BindFlags.eloh);
		return true;
	}

	private static ScriptValue2 BindArrayPattern(EvaluationContext2 context, ArrayPattern pattern, ScriptValue2 value, DataValueBase environment, bool checkUndefined)
	{
		njh fastArray = null;
		Context6 scope = context.efcm;
		ResolvedSymbol iterator = null;
		// Fast path when both checks on source hold: elements are read by index through njh.
		// Otherwise an iterator is obtained and stepped, and only that path can need closing.
		ArrayObject source = Checks.gapw(scope.fiuc(), value);
		if (source.__nb00df9399f5fd62c7ae814b1() && source.__n31000fb5ad1d51fec10f6652())
		{
			fastArray = njh.dwso(source, false);
		}
		else
		{
			iterator = source.dpxd(scope.fiuc(), EvalFlags.Sync, null);
		}
		// completion, close and done drive the finally block: the iterator is closed only if close
		// was set, the iterator is not exhausted, and the iterator path is in use.
		ResultKind2 completion = ResultKind2.Normal;
		bool close = false;
		bool done = false;
		ReadOnlyArray<ElementBase> items = pattern.GetItems();
		try
		{
			for (uint index = 0u; index < items.Count; index++)
			{
				ElementBase item = items[(int)index];
				// A null item is a hole that uses up one position. The fast path just moves on to
				// the next index; the iterator path takes one step, and an exhausted iterator ends
				// the loop early with done set, so nothing is closed.
				if (item == null)
				{
					if (fastArray != null)
					{
						fastArray.__n033391e3af6f9460e36e1290(index, out var _);
						continue;
					}
					if (TryStep(iterator, out var _, out done))
					{
						continue;
					}
					break;
				}
				if (item is IdentifierExpression2 identifier)
				{
					ScriptValue2 element;
					if (fastArray != null)
					{
						fastArray.__n033391e3af6f9460e36e1290(index, out element);
					}
					else
					{
						TryStep(iterator, out element, out done);
					}
					BindIdentifier(scope, identifier.GetIdentifierName(), element, environment, checkUndefined);
				}
				else if (item is BinaryOperation)
				{
					BinaryOperation operation = (BinaryOperation)item;
					// close is set before the reference is resolved, so a throw from
					// ResolveReference or from the write still closes an unexhausted iterator with
					// a Throw completion. The reference is resolved before the element is read.
					close = true;
					Reference reference = ResolveReference(context, operation);
					ScriptValue2 element;
					if (fastArray != null)
					{
						fastArray.__n033391e3af6f9460e36e1290(index, out element);
					}
					else
					{
						TryStep(iterator, out element, out done);
					}
					AssignReference(scope, reference, element, environment);
				}
				else if (item is DeclarationSource)
				{
					DeclarationSource nested = (DeclarationSource)item;
					ScriptValue2 element;
					if (fastArray != null)
					{
						fastArray.__n033391e3af6f9460e36e1290(index, out element);
					}
					else
					{
						// Like other items this steps the iterator and updates done.
						TryStep(iterator, out element, out done);
					}
					EvaluateTarget(context, nested, element, environment, true);
				}
				else if (item is RestElementWrapper)
				{
					RestElementWrapper rest = (RestElementWrapper)item;
					close = true;
					Reference reference = null;
					ElementBase argument = rest.GetInner();
					if (argument is BinaryOperation)
					{
						BinaryOperation operation = (BinaryOperation)argument;
						reference = ResolveReference(context, operation);
					}
					ObjectSet restItems;
					if (fastArray != null)
					{
						uint length = fastArray.__nd648bcfb2af5b26097544f09();
						// The rest array is sized to the remaining elements. With length 5 and
						// index 2 it receives elements 2 to 4 at positions 0 to 2, and an index
						// past the end gives 0 instead of a wrapped unsigned count.
						restItems = scope.fiuc().GetConfig().glyy().bzlt((length > index) ? (length - index) : 0u, null);
						for (uint i = index; i < length; i++)
						{
							fastArray.__n033391e3af6f9460e36e1290(i, out var element);
							restItems.grvz(i - index, element, false);
						}
					}
					else
					{
						restItems = scope.fiuc().GetConfig().glyy().bzlt(0uL, null);
						uint count = 0u;
						// done is set before draining, so if a step throws midway the finally
						// block does not try to close the iterator.
						done = true;
						while (true)
						{
							if (!iterator.__n283e79648df7f6abffb7c979(out var next))
							{
								done = true;
								break;
							}
							ScriptValue2 element = next.dpxl(BindFlags.eloh);
							restItems.grvz(count++, element, false);
						}
						// The number of drained elements is passed to grwb once the iterator
						// reports no more items.
						restItems.grwb(count);
					}
					if (argument is IdentifierExpression2 restIdentifier)
					{
						BindIdentifier(scope, restIdentifier.GetIdentifierName(), restItems, environment, checkUndefined);
					}
					else if (argument is DeclarationSource restPattern)
					{
						EvaluateTarget(context, restPattern, restItems, environment, true);
					}
					else
					{
						AssignReference(scope, reference, restItems, environment);
					}
				}
				else if (item is PatternCombiner2 combiner)
				{
					ScriptValue2 element;
					if (fastArray != null)
					{
						fastArray.__n033391e3af6f9460e36e1290(index, out element);
					}
					else
					{
						TryStep(iterator, out element, out done);
					}
					// When ewzz accepts the element, the default expression on the combiner's
					// right side is evaluated and used instead.
					if (BigNumberHelper.ewzz(element))
					{
						element = ExpressionBase.gsjs(combiner.GetRightOperand()).__nae9f593968630850d909212d(context);
						if (context.efcv())
						{
							// A flagged default evaluation is returned as is; close makes the
							// finally block close the iterator with a Normal completion.
							close = true;
							return element;
						}
					}
					if (combiner.GetLeftOperand() is IdentifierExpression2 left)
					{
						// When the default expression is of the ListBackedPropertyHost kind, the
						// target name is handed to the element via esyb before binding.
						if (ConverterHelper.gmbu<ListBackedPropertyHost>(combiner.GetRightOperand()))
						{
							((BindingResult2)element).esyb(new InternedText(left.GetIdentifierName()), null, false);
						}
						BindIdentifier(scope, left.GetIdentifierName(), element, environment, checkUndefined);
					}
					else if (combiner.GetLeftOperand() is DeclarationSource nestedPattern)
					{
						EvaluateTarget(context, nestedPattern, element, environment, true);
					}
				}
				else
				{
					// Any other item kind is rejected as out of range.
					ThrowHelper2.ThrowOutOfRange(StringDecoder2.GetString(1580727349), string.Format(StringDecoder2.GetString(1579514422), item));
					break;
				}
			}
			// Reached on every normal loop exit, including a hole that exhausted the iterator, so
			// the finally block closes an iterator that still has items left.
			close = true;
		}
		catch
		{
			// Records a Throw completion for the finally block, then rethrows the original
			// exception unchanged.
			completion = ResultKind2.Throw;
			throw;
		}
		finally
		{
			if (close && !done && iterator != null)
			{
				iterator.__nd7e435e8ab07035f6ae380b3(completion);
			}
		}
		return ScriptValue2.dpwy;
	}

	private static ScriptValue2 BindObjectPattern(EvaluationContext2 context, ObjectPatternNode pattern, ScriptValue2 value, DataValueBase environment, bool checkUndefined)
	{
		// Keys are collected only when the last item is a rest element, because only the rest copy
		// needs to know which keys were already taken.
		HashSet<ScriptValue2> excluded = ((pattern.GetSource().Count > 0 && pattern.GetSource()[pattern.GetSource().Count - 1] is RestElementWrapper) ? new HashSet<ScriptValue2>() : null);
		IdentifierExpression2 identifier = null;
		ArrayObject source = Checks.gapw(context.efcm.fiuc(), value);
		ScriptValue2 key;
		for (int i = 0; i < pattern.GetSource().Count; i++)
		{
			ElementBase item = pattern.GetSource()[i];
			if (item is PropertyBinding property)
			{
				// The key expression is evaluated and converted with gaps when it is not a plain
				// identifier or when IsLoaded() is true; otherwise the identifier's name is the
				// key. identifier is reassigned for every property and is the fallback target when
				// the value side is not an identifier.
				if ((identifier = property.GetStream() as IdentifierExpression2) == null || property.IsLoaded())
				{
					ScriptValue2 evaluated = ExpressionBase.gsjs(property.GetStream()).__nae9f593968630850d909212d(context);
					if (context.efcv())
					{
						return evaluated;
					}
					key = Checks.gaps(evaluated);
				}
				else
				{
					key = (ScriptValue2)identifier.GetIdentifierName();
				}
				if (excluded != null)
				{
					excluded.Add(key);
				}
				if (property.GetInner() is PatternCombiner2 combiner)
				{
					// Reads the property for the key; the default expression replaces it when ewzz
					// accepts the value.
					ScriptValue2 element = source.dpxl(key);
					if (BigNumberHelper.ewzz(element))
					{
						ScriptValue2 fallback = ExpressionBase.gsjs(combiner.GetRightOperand()).__nae9f593968630850d909212d(context);
						if (context.efcv())
						{
							return fallback;
						}
						element = fallback;
					}
					if (combiner.GetLeftOperand() is DeclarationSource)
					{
						DeclarationSource nested = (DeclarationSource)combiner.GetLeftOperand();
						EvaluateTarget(context, nested, element, environment, true);
					}
					else
					{
						IdentifierExpression2 target = combiner.GetLeftOperand() as IdentifierExpression2 ?? identifier;
						if (ConverterHelper.gmbu<ListBackedPropertyHost>(combiner.GetRightOperand()))
						{
							((BindingResult2)element).esyb(new InternedText(target.GetIdentifierName()), null, false);
						}
						BindIdentifier(context.efcm, target.GetIdentifierName(), element, environment, checkUndefined);
					}
				}
				else if (property.GetInner() is DeclarationSource)
				{
					DeclarationSource nested = (DeclarationSource)property.GetInner();
					ScriptValue2 element = source.dpxl(key);
					EvaluateTarget(context, nested, element, environment, true);
				}
				else if (property.GetInner() is BinaryOperation)
				{
					BinaryOperation operation = (BinaryOperation)property.GetInner();
					Reference reference = ResolveReference(context, operation);
					ScriptValue2 element = source.dpxl(key);
					AssignReference(context.efcm, reference, element, environment);
				}
				else
				{
					IdentifierExpression2 inner = property.GetInner() as IdentifierExpression2;
					IdentifierExpression2 target = inner ?? identifier;
					ScriptValue2 element = source.dpxl(key);
					BindIdentifier(context.efcm, target.GetIdentifierName(), element, environment, checkUndefined);
				}
			}
			else if (item is RestElementWrapper rest)
			{
				if (rest.GetInner() is IdentifierExpression2 restIdentifier)
				{
					// Capacity hint: the property count from fkmp() minus the keys already taken,
					// never below zero; 5 properties with 2 excluded gives 3.
					int count = Math.Max(0, ((source.fkmp() != null) ? source.fkmp().dehw() : 0) - excluded.Count);
					ArrayObject restObject = context.efcm.fiuc().GetConfig().glys().bglv(count);
					// fknv fills restObject from source, passing the excluded keys.
					source.fknv(restObject, excluded);
					BindIdentifier(context.efcm, restIdentifier.GetIdentifierName(), restObject, environment, checkUndefined);
				}
				else if (rest.GetInner() is DeclarationSource)
				{
					DeclarationSource nested = (DeclarationSource)rest.GetInner();
					// A nested pattern used as the rest target receives the whole original value,
					// not a filtered copy.
					EvaluateTarget(context, nested, value, environment, true);
				}
				else if (rest.GetInner() is BinaryOperation)
				{
					BinaryOperation operation = (BinaryOperation)rest.GetInner();
					Reference reference = ResolveReference(context, operation);
					ArrayObject restObject = context.efcm.fiuc().GetConfig().glys().bglv(0);
					source.fknv(restObject, excluded);
					AssignReference(context.efcm, reference, restObject, environment);
				}
				else
				{
					ThrowHelper2.ThrowArgument(StringDecoder2.GetString(1579514608) + rest.GetInner());
				}
			}
		}
		return ScriptValue2.dpwy;
	}

	/// <summary>
	/// With an environment, the value goes straight to the reference's binding; otherwise the scope
	/// writes it through fivg. Either way, fisz.efpc is then given the reference.
	/// </summary>
	private static void AssignReference(Context6 scope, Reference reference, ScriptValue2 value, DataValueBase environment)
	{
		if (environment != null)
		{
			reference.WriteBinding(value);
		}
		else
		{
			scope.fivg(reference, value);
		}
		scope.fisz.efpc(reference);
	}

	/// <summary>
	/// Evaluates the target expression; any result that is not a Reference raises a node error.
	/// ApplyEnvironment runs with the current state before the reference is returned.
	/// </summary>
	private static Reference ResolveReference(EvaluationContext2 context, BinaryOperation operation)
	{
		ReferenceResolver2 resolver = new ReferenceResolver2(operation);
		Reference reference = resolver.gsjo(context) as Reference;
		if (reference == null)
		{
			ContextState state = context.efcm.fiuc();
			string message = StringDecoder2.GetString(1579514540);
			ThrowHelper2.ThrowNodeError(state, message);
		}
		reference.ApplyEnvironment(context.efcm.fiuc());
		return reference;
	}

	/// <summary>
	/// Resolves the name through fivl. An environment write returns early and skips the undefined
	/// check. Without an environment, an undefined reference throws only when checkUndefined is
	/// true and ThreadScope is active; otherwise fivg stores the value.
	/// </summary>
	private static void BindIdentifier(Context6 scope, string name, ScriptValue2 value, DataValueBase environment, bool checkUndefined)
	{
		Reference reference = scope.fivl(name, environment);
		if (environment != null)
		{
			reference.WriteBinding(value);
			return;
		}
		if (checkUndefined && reference.IsUndefined() && ThreadScope.IsActive())
		{
			ThrowHelper2.ThrowForNode(scope.fiuc(), reference);
		}
		scope.fivg(reference, value);
	}
}
