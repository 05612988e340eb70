/// <summary>
/// Base of the script value types. Each instance carries a fixed JsTypeFlags2 tag, and type tests,
/// GetValueType, hashing and cloning all read that tag. Subclasses override property access,
/// equality and cloning. Implicit conversions build values from CLR primitives, strings and
/// BigInteger, while FromObject maps arbitrary objects through the context's readers and
/// FallbackConverter. There are three kinds of equality: reference identity through Equals and ==,
/// LooseEquals, which retries after ValueConverter conversions, and SameValue, which compares
/// within one value type. InstanceOf and IsInPrototypeChain walk a prototype chain through
/// ResultValue2 members and report failures through ErrorReporter.
/// </summary>
[System.Diagnostics.DebuggerTypeProxy(typeof(ScriptValue.ScriptValueDebugView))]
internal abstract class ScriptValue : System.IEquatable<ScriptValue>
{
	internal readonly JsTypeFlags2 PrimitiveType;

	public abstract object ToNativeValue();

	/// <summary>
	/// The cast keeps the numeric value, so a JsTypeFlags member becomes whichever JsTypeFlags2
	/// member has the same number.
	/// </summary>
	protected ScriptValue(JsTypeFlags type)
	{
		PrimitiveType = (JsTypeFlags2)type;
	}

	internal ScriptValue(JsTypeFlags2 type)
	{
		PrimitiveType = type;
	}

	// Gets a singleton instance that can be used when undefined is wanted instead of null references.

	public static readonly ScriptValue Undefined = new EmptyMarker();

	/// <summary>
	/// A shared NullMarker instance; FromObject returns it for a null object, and the string
	/// conversion returns it for a null string.
	/// </summary>
	public static readonly ScriptValue Null = new NullMarker();

	public virtual bool IsSpecial()
	{
		return false;
	}

	/// <summary>
	/// Determines whether this instance of a PDF value has an object type and is of the specified type.
	/// </summary>
	public bool IsOfType<T>()
	{
		// The type test applies only to Object-tagged values, so a primitive whose class
		// implements T still gives false.
		if (IsObject())
		{
			return this is T;
		}
		return false;
	}

	/// <summary>
	/// Determines whether this instance of a PDF value has an object type.
	/// </summary>
	public bool IsObject()
	{
		return PrimitiveType == JsTypeFlags2.Object;
	}

	internal virtual bool IsArrayInstance()
	{
		return false;
	}

	internal virtual bool IsCastable()
	{
		return false;
	}

	internal SequenceCursor ResolveOrThrow(CellReference context, CallMode mode, IFunctionApplier applier)
	{
		// On failure bvpl is called with the context; if that call returns, the caller gets null.
		if (TryResolve(context, out var cursor, mode, applier))
		{
			return cursor;
		}
		ErrorReporter.bvpl(context, StringTable2.GetString2(2121120605));
		return null;
	}

	internal bool TryResolve(CellReference context, out SequenceCursor cursor, CallMode mode, IFunctionApplier applier)
	{
		ResultValue2 target = ValueConverter.crgh(context, this);
		IFunctionApplier fallback;
		// When no applier is passed in, it is looked up on the crgh-converted target: the frro key
		// is used for Get, and frrr for any other mode.
		if (applier == null)
		{
			if (mode == CallMode.Get)
			{
				applier = target.dosj(Keys2.frro);
				if (applier == null)
				{
					fallback = target.dosj(Keys2.frrr) as IFunctionApplier;
					target.ResolveOrThrow(context, CallMode.Set, fallback);
					ErrorReporter.bvpo(StringTable2.GetString2(2121976702));
				}
			}
			else
			{
				applier = target.dosj(Keys2.frrr);
			}
		}
		// A missing applier is the only path that returns false.
		if (applier == null)
		{
			cursor = null;
			return false;
		}
		// The applier is called with no arguments. The as-cast turns a result that is not a
		// ResultValue2 into null, which is reported through bvpl.
		ResultValue2 result = applier.Apply(target, ValueArrayExtensions.EmptyValues) as ResultValue2;
		if (result == null)
		{
			ErrorReporter.bvpl(context, StringTable2.GetString2(2121120701));
		}
		// A result that is already a SequenceCursor is used as it is; any other result is wrapped
		// in a ResolvedCursor.
		if (result is SequenceCursor sequence)
		{
			cursor = sequence;
		}
		else
		{
			cursor = new SequenceCursor.ResolvedCursor(result);
		}
		return true;
	}

	/// <summary>
	/// Exposes the primitiveType as a JsValue type.
	/// </summary>
	public JsTypeFlags GetValueType()
	{
		// Integer is reported as Number. Any other tag has the bits worth 512 and 1024 cleared
		// (-1537 equals ~1536) before the cast, so tags that differ only in those bits map to the
		// same JsTypeFlags.
		if (PrimitiveType == JsTypeFlags2.Integer)
		{
			return JsTypeFlags.Number;
		}
		return (JsTypeFlags)((int)PrimitiveType & -1537);
	}

	public static ScriptValue FromObject(EvaluationContext2 context, object value)
	{
		// The tries run in this order: null becomes Null, an existing ScriptValue is returned
		// unchanged, then each reader in context.fvms until one succeeds, then
		// FallbackConverter.fnvr. If all fail, the result is a C# null rather than Undefined.
		if (value == null)
		{
			return Null;
		}
		if (value is ScriptValue scriptValue)
		{
			return scriptValue;
		}
		if (context.fvms != null)
		{
			foreach (IValueReader2 reader in context.fvms)
			{
				if (reader.TryRead(context, value, out var read))
				{
					return read;
				}
			}
		}
		if (FallbackConverter.fnvr(context, value, out var converted))
		{
			return converted;
		}
		return null;
	}

	/// <summary>
	/// If the JS value is a user-function of any type, invokes the method with the given arguments and returns the
	/// result value or undefined.
	/// </summary>
	public ScriptValue Invoke(EvaluationContext2 context, ScriptValue[] arguments)
	{
		return context.fvou(this, arguments);
	}

	public ScriptValue GetProperty(ScriptValue key)
	{
		// The base GetPropertyWithReceiver returns Undefined for every key, so only subclasses
		// that override it expose properties.
		return this.GetPropertyWithReceiver(key, this);
	}

	public virtual ScriptValue GetPropertyWithReceiver(ScriptValue key, ScriptValue receiver)
	{
		return Undefined;
	}

	public virtual bool TrySetProperty(ScriptValue key, ScriptValue value, ScriptValue receiver)
	{
		ErrorReporter.bvps(null);
		return false;
	}

	/// <summary>
	/// Determines if the given object is a constructor with a prototype matching this value.
	/// </summary>
	internal bool InstanceOf(ScriptValue constructor)
	{
		ResultValue2 target = constructor as ResultValue2;
		if (target == null)
		{
			ErrorReporter.bvpk(StringTable2.GetString2(2121120761), null);
		}
		// A callable found under frrp decides the result: its return value is turned into a bool
		// through crfd, and the prototype walk is skipped.
		IFunctionApplier hasInstance = target.dosj(Keys2.frrp);
		if (hasInstance != null)
		{
			return ValueConverter.crfd(hasInstance.Apply(constructor, new ScriptValue[] { this }));
		}
		// Without that callable, the constructor must be a reference value (by default, one
		// implementing IFunctionApplier); otherwise bvpk is called.
		if (!constructor.IsReferenceValue())
		{
			ErrorReporter.bvpk(StringTable2.GetString2(2121120749), null);
		}
		return constructor.IsInPrototypeChain(this);
	}

	public override string ToString()
	{
		return StringTable2.GetString2(2122058446);
	}

	public static bool operator ==(ScriptValue left, ScriptValue right)
	{
		// The cast to object keeps this null test from calling the operator again. The test of
		// right below goes through != and comes back here with a null left operand, which ends the
		// recursion.
		if ((object)left == null)
		{
			return (object)right == null;
		}
		if (right != (ScriptValue)null)
		{
			return left.Equals(right);
		}
		return false;
	}

	public static bool operator !=(ScriptValue left, ScriptValue right)
	{
		return !(left == right);
	}

	public static implicit operator ScriptValue(char value)
	{
		return StringValue.Create(value);
	}

	public static implicit operator ScriptValue(int value)
	{
		return NumberValue.chey(value);
	}

	public static implicit operator ScriptValue(uint value)
	{
		return NumberValue.chey(value);
	}

	public static implicit operator ScriptValue(double value)
	{
		return NumberValue.chey(value);
	}

	public static implicit operator ScriptValue(long value)
	{
		return NumberValue.chey(value);
	}

	public static implicit operator ScriptValue(ulong value)
	{
		return NumberValue.chey(value);
	}

	public static implicit operator ScriptValue(System.Numerics.BigInteger value)
	{
		return BigIntValue.guqd(value);
	}

	public static implicit operator ScriptValue(bool value)
	{
		// False maps to BooleanValue.dygc and true maps to dygd.
		if (!value)
		{
			return BooleanValue.dygc;
		}
		return BooleanValue.dygd;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public static implicit operator ScriptValue(string value)
	{
		if (value != null)
		{
			return StringValue.Create(value);
		}
		return Null;
	}

	/// <summary>
	/// Returns true if this value references the same memory instance as 'other', or the value is effectively equal.
	/// </summary>
	public virtual bool LooseEquals(ScriptValue other)
	{
		// Identical references are equal straight away. Otherwise the first matching case converts
		// one operand through ValueConverter and calls LooseEquals again, which may be a subclass
		// override, so several rounds can run.
		if ((object)this == other)
		{
			return true;
		}
		ScriptValue left = this;
		ScriptValue right = other;
		// These two pairs mirror each other: when one side passes edpm and the other passes edpl,
		// the edpl side is converted with crff. A value passing edpp is converted with crff on
		// either side.
		if (ValueChecks.edpm(left) && ValueChecks.edpl(right))
		{
			return left.LooseEquals(ValueConverter.crff(right));
		}
		if (ValueChecks.edpl(left) && ValueChecks.edpm(right))
		{
			return right.LooseEquals(ValueConverter.crff(left));
		}
		if (ValueChecks.edpp(left))
		{
			return right.LooseEquals(ValueConverter.crff(left));
		}
		if (ValueChecks.edpp(right))
		{
			return left.LooseEquals(ValueConverter.crff(right));
		}
		// An Object-tagged value compared with a Primitive-flagged value is converted with crfa
		// and JsTypeFlags.None. Any other mix is unequal.
		if (right.IsObject() && (left.PrimitiveType & JsTypeFlags2.Primitive) != 0)
		{
			return left.LooseEquals(ValueConverter.crfa(right, JsTypeFlags.None));
		}
		if (left.IsObject() && (right.PrimitiveType & JsTypeFlags2.Primitive) != 0)
		{
			return right.LooseEquals(ValueConverter.crfa(left, JsTypeFlags.None));
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as ScriptValue);
	}

	/// <summary>
	/// The default is reference identity. GetHashCode uses only the tag, so two values that are
	/// equal by this rule share a hash code.
	/// </summary>
	public virtual bool Equals(ScriptValue other)
	{
		return (object)this == (object)other;
	}

	public override int GetHashCode()
	{
		return PrimitiveType.GetHashCode();
	}

	/// <summary>
	/// Returns a clone of this value, if the value requires cloning. Safe to call even if cloning is not required. An
	/// exact copy of non-cloned values is returned.
	/// </summary>
	internal ScriptValue CloneIfNeeded()
	{
		// Only tags with RequiresCloning reach CloneValue. The base CloneValue returns the same
		// instance, so a subclass that sets the flag gets a separate copy only by overriding
		// CloneValue.
		if ((PrimitiveType & JsTypeFlags2.RequiresCloning) != 0)
		{
			return CloneValue();
		}
		return this;
	}

	/// <summary>
	/// Returns a clone of this value.
	/// </summary>
	internal virtual ScriptValue CloneValue()
	{
		return this;
	}

	internal virtual bool IsReferenceValue()
	{
		return this is IFunctionApplier;
	}

	/// <summary>
	/// Determines whether this object is an instance of given constructor.
	/// </summary>
	internal virtual bool IsInPrototypeChain(ScriptValue instance)
	{
		// A non-reference value, or an instance that is not a ResultValue2, gives false before the
		// prototype is read.
		if (!IsReferenceValue())
		{
			return false;
		}
		ResultValue2 current;
		if (!(instance is ResultValue2 candidate))
		{
			return false;
		}
		else
		{
			current = candidate;
		}
		// The prototype is read from the Constant.fzpx property and must be a ResultValue2.
		// Otherwise bvpl is called with a message containing the crgc text of that property.
		ScriptValue prototype = GetProperty(Constant.fzpx);
		if (!(prototype is ResultValue2))
		{
			ErrorReporter.bvpl(current.dorc().fvnw(), StringTable2.GetString2(2121120704) + ValueConverter.crgc(prototype) + StringTable2.GetString2(2121120298));
		}
		// The walk starts at the instance's dord link, not at the instance itself. It moves one
		// link per pass until it reaches null (false) or a link that SameValue matches to the
		// prototype. If the prototype is the second link, two passes run before returning true.
		do
		{
			if ((current = current.dord()) == null)
			{
				return false;
			}
		}
		while (!SameValue(prototype, current));
		return true;
	}

	/// <summary>
	/// During OrdinaryHasInstance, object types are compared after moving up the prototype chain, using normal
	/// equality-comparison, which always fails if a "Number"-typed value is different from another primitive type,
	/// making object <= prototype comparison unnecessarily difficult.
	/// </summary>
	internal static bool SameValue(ScriptValue left, ScriptValue right)
	{
		// Values of different types never match, so the Number 1 and the String "1" give false.
		JsTypeFlags leftType = left.GetValueType();
		JsTypeFlags rightType = right.GetValueType();
		if (leftType != rightType)
		{
			return false;
		}
		switch (leftType)
		{
		// Types without their own case, such as Object and BigInt, match only when both sides are
		// the same instance.
		default:
			return (object)left == (object)right;
		case JsTypeFlags.Number:
			// Two Integer-tagged values are compared through edpz without converting to double;
			// any other pair of numbers is converted with crff.
			if (left.PrimitiveType == right.PrimitiveType && left.PrimitiveType == JsTypeFlags2.Integer)
			{
				return ValueChecks.edpz(left) == ValueChecks.edpz(right);
			}
			double leftNumber = ValueConverter.crff(left);
			double rightNumber = ValueConverter.crff(right);
			// Unlike ==, this treats NaN as matching NaN. Two zeros that are equal under == are
			// still told apart by comparing NumericHelpers.avoa of each.
			if (double.IsNaN(leftNumber))
			{
				if (double.IsNaN(rightNumber))
				{
					return true;
				}
			}
			if (leftNumber == rightNumber)
			{
				if (leftNumber == 0.0)
				{
					return NumericHelpers.avoa(leftNumber) == NumericHelpers.avoa(rightNumber);
				}
				return true;
			}
			return false;
		case JsTypeFlags.String:
			return ValueConverter.crgc(left) == ValueConverter.crgc(right);
		case JsTypeFlags.Boolean:
			return ValueConverter.crfd(left) == ValueConverter.crfd(right);
		// For these types, matching types alone are enough.
		case JsTypeFlags.Undefined:
		case JsTypeFlags.Null:
			return true;
		// This goes through operator ==, which calls the virtual Equals.
		case JsTypeFlags.Symbol:
			return left == right;
		}
	}

	internal static IPathCombiner CastTo(EvaluationContext2 context, ScriptValue value)
	{
		// A value whose IsCastable is false is reported through bvpl with its ToString text,
		// before the cast.
		if (!value.IsCastable())
		{
			ErrorReporter.bvpl(context.fvnw(), value?.ToString() + StringTable2.GetString2(2121110707));
		}
		return (IPathCombiner)value;
	}

	/// <summary>
	/// The DebuggerTypeProxy attribute makes the debugger show this instead of the value. Display
	/// is chosen by value type, casting to the matching subclass to read one of its members. For an
	/// Object value, it shows the CLR type name of the edpu result.
	/// </summary>
	internal sealed class ScriptValueDebugView
	{
		public string Display;

		public ScriptValueDebugView(ScriptValue value)
		{
			switch (value.GetValueType())
			{
			case JsTypeFlags.None:
				Display = StringTable2.GetString2(2122058446);
				return;
			case JsTypeFlags.Undefined:
				Display = StringTable2.GetString2(2122037967);
				return;
			case JsTypeFlags.Null:
				Display = StringTable2.GetString2(2122303889);
				return;
			case JsTypeFlags.Boolean:
				Display = ((BooleanValue)value).dygg + StringTable2.GetString2(2121120559);
				return;
			case JsTypeFlags.String:
				Display = value.ToString() + StringTable2.GetString2(2121120541);
				return;
			case JsTypeFlags.Number:
				Display = ((NumberValue)value).chek + StringTable2.GetString2(2121120525);
				return;
			case JsTypeFlags.BigInt:
				Display = ((BigIntValue)value).gupz.ToString() + StringTable2.GetString2(2121120637);
				return;
			case JsTypeFlags.Object:
				Display = ValueChecks.edpu(value).GetType().Name;
				return;
			case JsTypeFlags.Symbol:
			{
				ScriptValue description = ((Identifier)value).bklj;
				// When edpf is true for the bklj description, only the suffix is shown.
				Display = (ValueChecks.edpf(description) ? string.Empty : description.ToString()) + StringTable2.GetString2(2121120621);
				return;
			}
			default:
				Display = StringTable2.GetString2(2121956588);
				return;
			}
		}
	}
}
