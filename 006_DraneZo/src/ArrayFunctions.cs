/*
 * Builds a function-like object. RegisterMembers installs seven named properties and one
 * symbol-keyed entry; four of the named properties are NativeFunction wrappers around
 * ToStringValue, Apply, Call and Bind, and the symbol entry wraps CheckInstance. Apply and Call
 * both end in the receiver's __ndd525d1c6d43bbd78662f74f with an explicit this value and an
 * argument array. Apply builds that array from an array-like through CreateArgumentList, while
 * Call slices it from its own arguments. Bind instead wraps the receiver in a roz and derives the
 * roz's length and name from the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class ArrayFunctions : GeneratorObject
{
	internal ArrayFunctions(Context context, ExecutionAgent agent, FunctionLibrary2 library)
		: base(context, agent, StringValue2.dpcr)
	{
		owner = library;
		defaultDescriptor = new CellValue(ValueFactory.erfb, BindingMode.Configurable);
	}

	protected override void RegisterMembers()
	{
		// Capacity 7 matches the seven entries added below; the counts passed to the four
		// NativeFunction wrappers are 0, 2, 1 and 1.
		BindingTable properties = new BindingTable(7, false);
		properties[StringTable.foup(618869798)] = new CellValue(hmmo.bppq().dwjg(), BindingMode.NonEnumerable);
		properties[StringTable.foup(618876662)] = new CellValue(new NativeFunction(Globals, StringTable.foup(618876662), ToStringValue, 0, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		properties[StringTable.foup(618869802)] = new CellValue(new NativeFunction(Globals, StringTable.foup(618869802), Apply, 2, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		properties[StringTable.foup(619306760)] = new CellValue(new NativeFunction(Globals, StringTable.foup(619306760), Call, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		properties[StringTable.foup(619262903)] = new CellValue(new NativeFunction(Globals, StringTable.foup(619262903), Bind, 1, BindingMode.Configurable), BindingMode.ConfigurableWritable);
		properties[StringTable.foup(618870277)] = new PropertyDescriptor.afk(Globals, BindingMode.Configurable);
		properties[StringTable.foup(620526241)] = new PropertyDescriptor.afk(Globals, BindingMode.Configurable);
		hkxx(properties);
		AttributeList symbols = new AttributeList(1);
		symbols[AttributeKeys.edcm] = new CellValue(new NativeFunction(Globals, StringTable.foup(620526270), CheckInstance, 1, BindingMode.Configurable), BindingMode.AllForbidden);
		hkxy(symbols);
	}

	private static Value CheckInstance(Value thisObject, Value[] arguments)
	{
		// The first argument, fetched with ArgumentHelper.eyqe at index 0, goes to the receiver's
		// own check method, and that result is returned as a Value.
		return (Value)thisObject.__n5869fc6f1ebb1aacc3d8ea10(ArgumentHelper.eyqe(arguments, 0));
	}

	private Value Bind(Value thisObject, Value[] arguments)
	{
		// The receiver must be both a ChildElement and a dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd;
		// any other receiver sends an error message to Logger3.ecmp and gets null.
		if (!(thisObject is ChildElement) || !(thisObject is dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd))
		{
			Logger3.ecmp(hmmo, StringTable.foup(620526233));
			return null;
		}
		dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd target = (dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd)thisObject;
		Value boundThis = ArgumentHelper.eyqe(arguments, 0);
		// Index 0 is the bound this value; arguments from index 1 on, taken by eyqf, become the
		// stored leading arguments.
		roz bound = CreateBoundFunction(target, boundThis, ArgumentHelper.eyqf(arguments, 1));
		ValueFactory length;
		// The length becomes erfb in three cases: the target has no rsg.ejct property, that
		// property is not a ValueFactory, or erfn() holds. When erfm() holds, the target's number
		// is reused unchanged.
		if (target.hkyd(rsg.ejct))
		{
			Value targetLength = target.fxug((Value)rsg.ejct);
			if (!(targetLength is ValueFactory))
			{
				length = ValueFactory.erfb;
			}
			else
			{
				ValueFactory number = (ValueFactory)targetLength;
				if (number.erfm())
				{
					length = number;
				}
				else if (number.erfn())
				{
					length = ValueFactory.erfb;
				}
				else
				{
					// Otherwise the length is the target's number minus the bound arguments,
					// floored at zero. For a target length of 3, arguments (this, a) give 3 - 1 =
					// 2, and (this, a, b, c, d) give 3 - 4 = -1, which becomes 0. An empty
					// argument array counts as 0, not -1.
					long amount = (long)NumberMath.asga(targetLength);
					int count = Math.Max(0, arguments.Length - 1);
					length = ValueFactory.erfg((ulong)Math.Max(amount - count, 0L));
				}
			}
		}
		else
		{
			length = ValueFactory.erfb;
		}
		bound.hkym(rsg.ejct, new CellValue(length, BindingMode.Configurable));
		Value name = target.fxug((Value)rsg.ejcv);
		// A name that fails Comparer.cswq is replaced with StringValue2.dpcr before hkyr pairs it
		// with the table string.
		if (!Comparer.cswq(name))
		{
			name = StringValue2.dpcr;
		}
		bound.hkyr(name, StringTable.foup(620526193));
		return bound;
	}

	private roz CreateBoundFunction(dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd target, Value boundThis, Value[] boundArguments)
	{
		// The bound function uses the target's __n63d47abd3d798f1314aff0cd result as its
		// prototype.
		dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd prototype = target.__n63d47abd3d798f1314aff0cd();
		return new roz(Globals, hmmo, prototype, target, boundThis, boundArguments);
	}

	private Value ToStringValue(Value thisObject, Value[] arguments)
	{
		// Only a receiver that passes both Comparer.cswp and its own __n14cf34de399a0110239b0ab3
		// check yields its ToString text; any other receiver reports an error and gets null.
		if (Comparer.cswp(thisObject))
		{
			if (thisObject.__n14cf34de399a0110239b0ab3())
			{
				return thisObject.ToString();
			}
		}
		Logger3.ecmp(hmmo, StringTable.foup(620526157));
		return null;
	}

	private Value Apply(Value thisObject, Value[] arguments)
	{
		ChildElement callable = thisObject as ChildElement;
		if (callable == null)
		{
			Logger3.ecmp(hmmo, null);
		}
		Value boundThis = ArgumentHelper.eyqe(arguments, 0);
		Value argumentList = ArgumentHelper.eyqe(arguments, 1);
		// When the second argument satisfies Comparer.cswk, the call receives ArgumentHelper.eyqc
		// and CreateArgumentList is skipped.
		if (Comparer.cswk(argumentList))
		{
			return callable.__ndd525d1c6d43bbd78662f74f(boundThis, ArgumentHelper.eyqc);
		}
		Value[] list = CreateArgumentList(hmmo, argumentList);
		return callable.__ndd525d1c6d43bbd78662f74f(boundThis, list);
	}

	/// <summary>
	/// Reads source through a qac reader and returns the values as an array. When no filter is
	/// given, all seven KeyFilter flags named below are passed together.
	/// </summary>
	internal static Value[] CreateArgumentList(ExecutionAgent agent, Value source, KeyFilter? filter = default(KeyFilter?))
	{
		dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd arrayLike = source as dje_z4SETW3R4D56D8738M9JJRRDS5JYA_ejd;
		if (arrayLike == null)
		{
			Logger3.ecmp(agent, null);
		}
		qac reader = qac.dzfr(arrayLike, false);
		if (filter.HasValue)
		{
			return reader.__n5a77c74f6c7afdc519ff0fdf(filter.Value, false);
		}
		return reader.__n5a77c74f6c7afdc519ff0fdf(KeyFilter.Undefined | KeyFilter.Null | KeyFilter.Boolean | KeyFilter.String | KeyFilter.Number | KeyFilter.Symbol | KeyFilter.Object, false);
	}

	private Value Call(Value thisObject, Value[] arguments)
	{
		ChildElement callable = thisObject as ChildElement;
		if (callable == null)
		{
			Logger3.ecmp(hmmo, null);
		}
		// Arguments after the first become the call's arguments: (t, x, y) calls with this t and
		// arguments (x, y). With zero or one argument the array stays empty.
		Value[] rest = Array.Empty<Value>();
		if (arguments.Length > 1)
		{
			rest = new Value[arguments.Length - 1];
			Array.Copy(arguments, 1, rest, 0, arguments.Length - 1);
		}
		return callable.__ndd525d1c6d43bbd78662f74f(ArgumentHelper.eyqe(arguments, 0), rest);
	}

	/// <summary>
	/// Calling this object directly does no work and returns Value.fxtt whatever the arguments.
	/// </summary>
	public override Value Invoke(Value thisObject, params Value[] arguments)
	{
		return Value.fxtt;
	}
}
