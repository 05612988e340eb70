/*
 * Builds a script object with two native functions: one parses text with JsonParser and can pass
 * the result through a reviver callback, the other hands a value, replacer and space to
 * ValueSerializer2. BuildGraph registers both functions, with declared lengths 2 and 3, and adds
 * one extra string property. ComputeCall places the parsed value in a fresh holder object so that
 * Revive can recurse from a holder and key. Revive rewrites nested members bottom-up before it
 * calls the reviver on the current key.
 */
using System;

internal sealed class GraphBuilder : ResultValue2
{
	private readonly CellReference cellReference;

	/// <summary>
	/// The reference is kept so that ComputeCall can create the root holder object; the prototype
	/// goes into the inherited doqz field.
	/// </summary>
	internal GraphBuilder(EvaluationContext2 context, CellReference reference, ObjectPrototype prototype)
		: base(context)
	{
		cellReference = reference;
		doqz = prototype;
	}

	protected override void BuildGraph()
	{
		// Each string is used both as the table key and as the native function's own name, so the
		// two stay in step.
		SymbolKey callKey = (SymbolKey)StringTable2.GetString2(2121422674);
		SymbolKey selectKey = (SymbolKey)StringTable2.GetString2(2121120262);
		FunctionTable functions = new FunctionTable(2, false)
		{
			[callKey] = new ValueWrapper2(new NativeFunction(base.dorc(), StringTable2.GetString2(2121422674), new Func<ScriptValue, ScriptValue[], ScriptValue>(ComputeCall), 2, ValueKind2.Function), new bool?(true), new bool?(false), new bool?(true)),
			[selectKey] = new ValueWrapper2(new NativeFunction(base.dorc(), StringTable2.GetString2(2121120262), new Func<ScriptValue, ScriptValue[], ScriptValue>(ComputeSelect), 3, ValueKind2.Function), new bool?(true), new bool?(false), new bool?(true))
		};
		dork(functions);
		dorl(new ArgumentSet(1)
		{
			[Keys2.frrz] = new ValueWrapper2((ScriptValue)StringTable2.GetString2(2121120103), new bool?(false), new bool?(false), new bool?(true))
		});
	}

	/// <summary>
	/// Depth-first: a ResultValue2's members are revived before the reviver sees the holder's key,
	/// so the reviver receives children that are already transformed. A child whose revived value
	/// passes ValueChecks.edpf is removed; any other child is replaced through dosg.
	/// </summary>
	private static ScriptValue Revive(ScriptValue holder, ScriptValue key, IFunctionApplier reviver)
	{
		ScriptValue value = holder.GetPropertyWithReceiver(key, holder);
		ResultValue2 result = value as ResultValue2;
		if (result != null)
		{
			if (result.__n211fbd706a1cdce2c11f9e42())
			{
				ulong index = 0uL;
				// The count is read once before the loop, so members added or removed while
				// reviving do not change how many indices are walked; a count of 3 visits the keys
				// made from 0, 1 and 2.
				ulong length = ValueConverter.crfh(result.GetProperty((ScriptValue)Constant.fzpv));
				while (index < length)
				{
					ScriptValue indexKey = StringValue.Create(index);
					ScriptValue element = Revive(result, indexKey, reviver);
					if (ValueChecks.edpf(element))
					{
						result.__n4447a0c0f8dbf129bab9f354(indexKey);
					}
					else
					{
						result.dosg(indexKey, element);
					}
					index++;
				}
			}
			else
			{
				// Objects not taken by the indexed branch are walked by the keys that dosl yields
				// in TraversalMode.cemt.
				foreach (ScriptValue item in result.dosl(ResultValue2.TraversalMode.cemt))
				{
					ScriptValue member = Revive(result, item, reviver);
					if (ValueChecks.edpf(member))
					{
						result.__n4447a0c0f8dbf129bab9f354(item);
					}
					else
					{
						result.dosg(item, member);
					}
				}
			}
		}
		// The reviver gets the value read at the start, whose members have by now been updated in
		// place.
		return reviver.Apply(holder, new ScriptValue[2] { key, value });
	}

	public ScriptValue ComputeCall(ScriptValue thisValue, ScriptValue[] arguments)
	{
		string text = ValueConverter.crgc(ValueArrayExtensions.GetOrDefault(arguments, 0));
		ScriptValue reviver = ValueArrayExtensions.GetOrDefault(arguments, 1);
		JsonParser parser = new JsonParser(dora);
		ScriptValue parsed = parser.Parse(text);
		IFunctionApplier applier = (object)reviver as IFunctionApplier;
		// The reviver runs only when it is a callable reference value; otherwise the parsed value is
		// returned untouched.
		if (reviver.IsReferenceValue() && applier != null)
		{
			// The parsed value is stored in a new object under StringValue.Empty, and reviving
			// starts from that holder and key.
			ResultValue2 root = cellReference.ezoz().feyp().avqy(ValueArrayExtensions.EmptyValues);
			StringValue rootKey = StringValue.Empty;
			root.dosh(rootKey, parsed);
			return Revive(root, rootKey, applier);
		}
		return parsed;
	}

	public ScriptValue ComputeSelect(ScriptValue thisValue, ScriptValue[] arguments)
	{
		ScriptValue value = ValueArrayExtensions.GetOrDefault(arguments, 0);
		ScriptValue replacer = ValueArrayExtensions.GetOrDefault(arguments, 1);
		ScriptValue space = ValueArrayExtensions.GetOrDefault(arguments, 2);
		// Only when both the value and the replacer pass edpf is undefined returned; if only the
		// value does, serialization still runs.
		if (ValueChecks.edpf(value) && ValueChecks.edpf(replacer))
		{
			return ScriptValue.Undefined;
		}
		ValueSerializer2 serializer = new ValueSerializer2(dora);
		return serializer.Expand(value, replacer, space);
	}
}
