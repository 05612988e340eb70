/*
 * Fills a script object's property table with built-in functions for object properties and
 * prototypes. They define and look up accessor halves, read and write the prototype through an
 * accessor property, build a bracketed tag string for a value, and test own properties and
 * prototype chains. All twelve entries go into one table that is passed once to SetProperties.
 * Every key evaluated or assigned is also classified into accumulated flags before the base class
 * handles it.
 */
using System;

internal sealed partial class FunctionLibrary2 : BaseSetFunction
{
	internal FunctionLibrary2(Context context, ExecutionAgent agent, PageCacheFunctions functions) : base(context, agent)
	{
		source = functions;
	}

	protected override void RegisterFunctions()
	{
		// The capacity of 12 matches the twelve entries stored below.
		BindingTable table = new BindingTable(12, false);
		// This entry holds the PageCacheFunctions given to the constructor as a plain
		// non-enumerable value, not as a function.
		table[(PropertyKey)StringTable.Get(618869798)] = new CellValue(source, BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(620516206)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(620516206), DefineGetter, 2, BindingMode.Configurable), BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(620516213)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(620516213), DefineSetter, 2, BindingMode.Configurable), BindingMode.NonEnumerable);
		// Walks up from the receiver. The first object that owns the key decides the result: that
		// property's getter if it is an accessor, otherwise undefined, with no further search.
		table[(PropertyKey)StringTable.Get(618863431)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618863431), delegate(Value thisValue, Value[] args)
		{
			ScriptObject obj = NumberMath.ToObject(agent, thisValue);
			Value key = NumberMath.ToPropertyKey(ArgumentHelper.At(args, 0));
			do
			{
				CellValue cell = obj.GetOwnProperty(key);
				if (cell == CellValue.Missing)
				{
					obj = obj.GetPrototypeOf();
					continue;
				}
				return cell.IsAccessor() ? (cell.Getter() ?? Value.Undefined) : Value.Undefined;
			}
			while (obj != null);
			return Value.Undefined;
		}, 1, BindingMode.Configurable), BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(618863406)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618863406), LookupSetter, 1, BindingMode.Configurable), BindingMode.NonEnumerable);
		// This is the only entry stored as an accessor property: reads call GetProto and writes
		// call SetProto.
		table[(PropertyKey)StringTable.Get(620719152)] = new PropertyDescriptor(new NativeFunction(GetRealm(), StringTable.Get(620516188), GetProto, 0, BindingMode.Configurable), new NativeFunction(GetRealm(), StringTable.Get(620516128), SetProto, 0, BindingMode.Configurable), false, true);
		table[(PropertyKey)StringTable.Get(618876662)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618876662), DescribeValue, 0, BindingMode.Configurable), BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(618876613)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618876613), DescribeLocale, 0, BindingMode.Configurable), BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(618876058)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618876058), ValueOf, 0, BindingMode.Configurable), BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(618863529)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618863529), HasOwnProperty, 1, BindingMode.Configurable), BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(618863550)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618863550), IsPrototypeOf, 1, BindingMode.Configurable), BindingMode.NonEnumerable);
		table[(PropertyKey)StringTable.Get(618863490)] = new CellValue(new NativeFunction(GetRealm(), StringTable.Get(618863490), PropertyIsEnumerable, 1, BindingMode.Configurable), BindingMode.NonEnumerable);
		SetProperties(table);
	}

	public override bool OnEvaluate(Value key, CellValue cell)
	{
		TrackKey(key);
		return base.OnEvaluate(key, cell);
	}

	protected internal override void OnAssign(Value key, CellValue cell)
	{
		TrackKey(key);
		base.OnAssign(key, cell);
	}

	/// <summary>
	/// EnsureInitialized runs first. The flags only ever gain bits here, so after the keys 0 and
	/// "a" both Index and Name are set.
	/// </summary>
	private void TrackKey(Value key)
	{
		EnsureInitialized();
		uint index;
		// The array-index test is made first, so an index-like key counts as Index and never
		// reaches the symbol/name test.
		if (ArrayIndexer.IsArrayIndex(key, out index))
		{
			flags |= KeyKinds.Index;
		}
		else
		{
			flags |= Comparer.IsSymbol(key) ? KeyKinds.Symbol : KeyKinds.Name;
		}
	}

	/// <summary>
	/// The receiver is coerced to an object, and a non-callable second argument is reported as a
	/// type error. The key is converted only after that check, and the descriptor carries a getter
	/// with a null setter.
	/// </summary>
	private Value DefineGetter(Value thisValue, Value[] args)
	{
		ScriptObject obj = NumberMath.ToObject(agent, thisValue);
		Value name = ArgumentHelper.At(args, 0);
		Value getter = ArgumentHelper.At(args, 1);
		if (!getter.IsCallable())
		{
			Logger3.ReportTypeError(agent, StringTable.Get(620516148));
		}
		PropertyDescriptor descriptor = new PropertyDescriptor(getter, null, true, true);
		Value key = NumberMath.ToPropertyKey(name);
		obj.DefineOwnProperty(key, descriptor);
		return Value.Undefined;
	}

	/// <summary>
	/// Mirrors DefineGetter: the descriptor carries the setter and leaves the getter null.
	/// </summary>
	private Value DefineSetter(Value thisValue, Value[] args)
	{
		ScriptObject obj = NumberMath.ToObject(agent, thisValue);
		Value name = ArgumentHelper.At(args, 0);
		Value setter = ArgumentHelper.At(args, 1);
		if (!setter.IsCallable())
		{
			Logger3.ReportTypeError(agent, StringTable.Get(620516148));
		}
		PropertyDescriptor descriptor = new PropertyDescriptor(null, setter, true, true);
		Value key = NumberMath.ToPropertyKey(name);
		obj.DefineOwnProperty(key, descriptor);
		return Value.Undefined;
	}

	/// <summary>
	/// Given a chain obj → p → null where only p owns the key as an accessor, the first pass finds
	/// nothing on obj, moves to p and returns p's getter. If no object owns the key, obj becomes
	/// null, the loop ends and the result is undefined.
	/// </summary>
	private Value LookupGetter(Value thisValue, Value[] args)
	{
		ScriptObject obj = NumberMath.ToObject(agent, thisValue);
		Value key = NumberMath.ToPropertyKey(ArgumentHelper.At(args, 0));
		do
		{
			CellValue cell = obj.GetOwnProperty(key);
			if (cell == CellValue.Missing)
			{
				obj = obj.GetPrototypeOf();
				continue;
			}
			return cell.IsAccessor() ? (cell.Getter() ?? Value.Undefined) : Value.Undefined;
		}
		while (obj != null);
		return Value.Undefined;
	}

	/// <summary>
	/// Same chain walk as LookupGetter, but returns the setter half. A data property found first
	/// yields undefined.
	/// </summary>
	private Value LookupSetter(Value thisValue, Value[] args)
	{
		ScriptObject obj = NumberMath.ToObject(agent, thisValue);
		Value key = NumberMath.ToPropertyKey(ArgumentHelper.At(args, 0));
		do
		{
			CellValue cell = obj.GetOwnProperty(key);
			if (cell == CellValue.Missing)
			{
				obj = obj.GetPrototypeOf();
				continue;
			}
			return cell.IsAccessor() ? (cell.Setter() ?? Value.Undefined) : Value.Undefined;
		}
		while (obj != null);
		return Value.Undefined;
	}

	private Value PropertyIsEnumerable(Value thisValue, Value[] args)
	{
		// Unlike the methods that use ArgumentHelper.At, this one indexes args directly, so a call
		// with no arguments throws IndexOutOfRangeException.
		Value key = NumberMath.ToPropertyKey(args[0]);
		CellValue cell = NumberMath.ToObject(agent, thisValue).GetOwnProperty(key);
		if (cell != CellValue.Missing)
		{
			return (Value)cell.GetValue();
		}
		return BoolResults.False;
	}

	private Value ValueOf(Value thisValue, Value[] args)
	{
		// The result is the receiver coerced to an object.
		return NumberMath.ToObject(agent, thisValue);
	}

	/// <summary>
	/// A non-object candidate returns false before the receiver is coerced at all.
	/// </summary>
	private Value IsPrototypeOf(Value thisValue, Value[] args)
	{
		Value candidate = args[0];
		if (!Comparer.IsObject(candidate))
		{
			return BoolResults.False;
		}
		ScriptObject current = Comparer.AsObject(candidate);
		ScriptObject self = NumberMath.ToObject(agent, thisValue);
		do
		{
			// The walk starts at the candidate's prototype, so an object is never its own
			// prototype. For a chain c → p → null, a receiver of p gives true on the first step,
			// while a receiver of c reaches null and gives false.
			current = current.GetPrototype();
			if (current == null)
			{
				return BoolResults.False;
			}
		}
		while ((object)self != current);
		return BoolResults.True;
	}

	/// <summary>
	/// Looks up the method registered under the DescribeValue key on the receiver through Invoke,
	/// so any replacement of that property is what runs.
	/// </summary>
	private Value DescribeLocale(Value thisValue, Value[] args)
	{
		Value target = thisValue;
		return Invoke(target, StringTable.Get(618876662), Array.Empty<Value>());
	}

	internal Value DescribeValue(Value thisValue, Value[] args)
	{
		// Undefined and null get fixed strings without being coerced to objects.
		if (Comparer.IsUndefined(thisValue))
		{
			return StringTable.Get(620516113);
		}
		if (Comparer.IsNull(thisValue))
		{
			return StringTable.Get(620515578);
		}
		ScriptObject obj = NumberMath.ToObject(agent, thisValue);
		bool isArray = obj.IsArray();
		// A string tag found on the object is used as it is and wins over the array, callable and
		// kind checks that follow.
		Value tag = obj.Get(AttributeKeys.ToStringTag);
		if (!Comparer.IsString(tag))
		{
			if (isArray)
			{
				tag = StringTable.Get(618815682);
			}
			else if (obj.IsCallable())
			{
				tag = StringTable.Get(619367304);
			}
			else
			{
				// WrapperObject instances report ScopeKind.Object rather than their own kind.
				tag = ((obj is WrapperObject) ? ScopeKind.Object : obj.GetKind()).ToString();
			}
		}
		string prefix = StringTable.Get(618863413);
		string name = ((tag != null) ? tag.ToString() : null);
		// The result is prefix + tag + suffix; a tag that is still null leaves only the prefix and
		// suffix.
		return prefix + name + StringTable.Get(619636306);
	}

	private Value HasOwnProperty(Value thisValue, Value[] args)
	{
		Value key = NumberMath.ToPropertyKey(args[0]);
		return NumberMath.ToObject(agent, thisValue).GetOwnProperty(key) != CellValue.Missing;
	}

	private Value GetProto(Value thisValue, Value[] args)
	{
		// A missing prototype is returned as the script null value.
		return NumberMath.ToObject(agent, thisValue).GetPrototypeOf() ?? Value.Null;
	}

	private Value SetProto(Value thisValue, Value[] args)
	{
		// The receiver must be object-coercible before the argument is examined.
		NumberMath.CheckObjectCoercible(Globals, thisValue);
		Value proto = ArgumentHelper.At(args, 0);
		// An argument that is neither an object nor null, or a receiver that is not a
		// ScriptObject, leaves the prototype unchanged and returns undefined. A refused
		// SetPrototypeOf is reported as a type error.
		if (Comparer.IsObject(proto) || Comparer.IsNull(proto))
		{
			if (thisValue is ScriptObject)
			{
				if (!((ScriptObject)thisValue).SetPrototypeOf(proto))
				{
					Logger3.ReportTypeError(agent, StringTable.Get(620515534));
				}
				return Value.Undefined;
			}
		}
		return Value.Undefined;
	}
}
