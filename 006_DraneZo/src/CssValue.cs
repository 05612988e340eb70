/*
 * Implements a tagged value type: a kind byte, read by the Is* predicates as zero, inherit,
 * length, integer, percent, numeric, infinity, other or reference, plus a four-byte payload
 * holding either an int or a float, and an optional OperatorHolderBase for the reference kind. The
 * arithmetic and comparison operators never branch on kind themselves; each indexes one of two
 * static 8×8×8 delegate tables by operator slot, left kind and right kind. The static constructor
 * allocates both tables and hands DefineAllRules to OperatorTable, whose PhaseBuilder fixes the
 * left kind, OperandSelector the operator slot and TableEntry the right kind before Set stores a
 * delegate; cells no rule touches receive fallback delegates. Equality, hashing and text output
 * work from kind and payload directly, with a 0.0001 tolerance whenever a float payload is
 * involved.
 */
using System;
using System.Runtime.InteropServices;

internal partial struct CssValue : IEquatable<CssValue>, ICounter4, IComparable<CssValue> {
	/// <summary>
	/// Kind 0 with an int-backed 0 payload. Equals treats every kind 0 value as equal to every
	/// other whatever its payload, and Equals(object) substitutes this value for null.
	/// </summary>
	public readonly static CssValue Zero = new CssValue(new NumericValue(0), 0);
	/// <summary>
	/// A kind 5 int-backed zero, not kind 0, so Initial.IsZero() is false while IsZeroNumber() is
	/// true. The bool-taking Resolve overload uses it as the fallback when options is null.
	/// </summary>
	public readonly static CssValue Initial = new CssValue(new NumericValue(0), 5);
	/// <summary>
	/// Carries an int 0 payload that Equals ignores; both explicit numeric conversions throw for
	/// this kind.
	/// </summary>
	public readonly static CssValue Inherit = new CssValue(new NumericValue(0), 1);
	/// <summary>
	/// Kind 6 with a float-backed infinite payload; the sign is read back from fraction by
	/// IsPositiveInfinity, IsNegativeInfinity and the infinity comparison rules. The implicit float
	/// conversion returns these shared instances for infinite input.
	/// </summary>
	public readonly static CssValue PositiveInfinity = new CssValue(new NumericValue(float.PositiveInfinity), 6);
	public readonly static CssValue NegativeInfinity = new CssValue(new NumericValue(float.NegativeInfinity), 6);
	/// <summary>
	/// Kind 5 with an int-backed int.MaxValue, so (int)MaxValue returns it exactly while
	/// GetFloatValue rounds it to the float 2147483648.
	/// </summary>
	public readonly static CssValue MaxValue = new CssValue(new NumericValue(int.MaxValue), 5);
	/// <summary>
	/// Indexed [operator slot, left kind, right kind]. The arithmetic operators read slots 0 (+), 1
	/// (-), 2 (/) and 3 (*); slots 4 to 7 only ever receive the fallback delegate.
	/// </summary>
	private static readonly Func<CssValue, CssValue, CssValue>[,,] operations;
	/// <summary>
	/// Same indexing for comparisons: slots 4 (&lt;), 5 (&gt;), 6 (&lt;=) and 7 (&gt;=) are read by
	/// the operators and CompareTo; slots 0 to 3 only ever receive the fallback delegate.
	/// </summary>
	private static readonly Func<CssValue, CssValue, bool>[,,] comparisons;
	/// <summary>
	/// Tag tested by the Is* predicates (0 zero, 1 inherit, 2 length, 3 integer, 4 percent, 5
	/// numeric, 6 infinity, 7 other, 8 reference) and used as the left or right index into both
	/// tables.
	/// </summary>
	private readonly byte kind;
	/// <summary>
	/// Payload; for a value built around an OperatorHolderBase it stays the default int-backed 0.
	/// </summary>
	private readonly NumericValue number;
	/// <summary>
	/// Set only by the holder constructor; while non-null it makes IsZeroNumber false and enters
	/// the hash, and for kind 8 it decides Equals and supplies ToString's text.
	/// </summary>
	private readonly OperatorHolderBase reference;
	/// <summary>
	/// The static field initializers above run before this body and never touch the tables. The
	/// arrays must exist before RegisterOperators because every TableEntry.Set writes straight into
	/// them; once it returns no cell is null, so the operators invoke their delegate without a
	/// check.
	/// </summary>
	static CssValue() {
		operations = new Func<CssValue, CssValue, CssValue>[8, 8, 8];
		comparisons = new Func<CssValue, CssValue, bool>[8, 8, 8];
		OperatorTable.RegisterOperators(DefineAllRules);
	}

	/// <summary>
	/// Stores the payload as given and leaves reference null; whether it is int- or float-backed
	/// depends on which NumericValue constructor the caller used.
	/// </summary>
	private CssValue(NumericValue value, byte valueKind) {
		number = value;
		kind = valueKind;
		reference = null;
	}

	/// <summary>
	/// The payload is the default NumericValue, int-backed 0, so the numeric conversions and
	/// GetFloatValue() of such a value yield 0.
	/// </summary>
	private CssValue(OperatorHolderBase holder, byte valueKind) {
		number = new NumericValue();
		kind = valueKind;
		reference = holder;
	}

	/// <summary>
	/// Kinds 0 and 1 throw ArgumentException; every other kind returns its payload as float, an int
	/// payload being widened, so an int-backed 7 gives 7f.
	/// </summary>
	public static explicit operator float(CssValue value) {
		if (value.kind == 1 || value.kind == 0) {
			throw new ArgumentException(StringDecoder2.GetString(1580289728));
		}
		if (value.number.isPercentage) {
			return value.number.fraction;
		}
		return value.number.integer;
	}

	/// <summary>
	/// Kinds 0 and 1 are rejected the same way. Kind 6 maps positive infinity to int.MaxValue and
	/// anything else to int.MinValue; other float payloads are truncated toward zero, so 2.7f gives
	/// 2 and -2.7f gives -2.
	/// </summary>
	public static explicit operator int(CssValue value) {
		if (value.kind == 1 || value.kind == 0) {
			throw new ArgumentException(StringDecoder2.GetString(1580289728));
		}
		if (value.kind == 6) {
			if (float.IsPositiveInfinity(value.number.fraction)) {
				return int.MaxValue;
			}
			return int.MinValue;
		}
		if (value.number.isPercentage) {
			return (int)value.number.fraction;
		}
		return value.number.integer;
	}

	/// <summary>
	/// Finite input becomes a kind 5 float-backed value, so (CssValue)3f and (CssValue)3 share a
	/// kind but differ in backing, and Equals still matches them through its tolerance. NaN is not
	/// special-cased and becomes a kind 5 NaN.
	/// </summary>
	public static implicit operator CssValue(float value) {
		if (float.IsPositiveInfinity(value)) {
			return PositiveInfinity;
		}
		if (float.IsNegativeInfinity(value)) {
			return NegativeInfinity;
		}
		return new CssValue(new NumericValue(value), 5);
	}

	/// <summary>
	/// Always kind 5 and int-backed.
	/// </summary>
	public static implicit operator CssValue(int value) {
		return new CssValue(new NumericValue(value), 5);
	}

	/// <summary>
	/// No kind logic here: the delegate at (slot 0, left kind, right kind) decides both the number
	/// and the result kind, so number + length follows the scaling rule in DefineAllRules rather
	/// than plain addition.
	/// </summary>
	public static CssValue operator +(CssValue left, CssValue right) {
		return operations[0, left.kind, right.kind](left, right);
	}

	public static CssValue operator -(CssValue left, CssValue right) {
		return operations[1, left.kind, right.kind](left, right);
	}

	/// <summary>
	/// Slot 2 is filled through SelectFourthOperand, not SelectThirdOperand.
	/// </summary>
	public static CssValue operator /(CssValue left, CssValue right) {
		return operations[2, left.kind, right.kind](left, right);
	}

	/// <summary>
	/// Slot 3 is filled through SelectThirdOperand.
	/// </summary>
	public static CssValue operator *(CssValue left, CssValue right) {
		return operations[3, left.kind, right.kind](left, right);
	}

	/// <summary>
	/// Comparisons defer to the comparisons table in the same way; pairs no rule covers, such as a
	/// length against a percent, run the fallback delegate.
	/// </summary>
	public static bool operator <(CssValue left, CssValue right) {
		return comparisons[4, left.kind, right.kind](left, right);
	}

	public static bool operator >(CssValue left, CssValue right) {
		return comparisons[5, left.kind, right.kind](left, right);
	}

	public static bool operator <=(CssValue left, CssValue right) {
		return comparisons[6, left.kind, right.kind](left, right);
	}

	public static bool operator >=(CssValue left, CssValue right) {
		return comparisons[7, left.kind, right.kind](left, right);
	}

	/// <summary>
	/// Negates ==, so it follows Equals' kind gate and tolerance rather than the comparison tables.
	/// </summary>
	public static bool operator !=(CssValue left, CssValue right) {
		return !(left == right);
	}

	/// <summary>
	/// Goes through Equals(CssValue), not the tables, so two same-kind values within 0.0001 of each
	/// other compare equal.
	/// </summary>
	public static bool operator ==(CssValue left, CssValue right) {
		return left.Equals(right);
	}

	/// <summary>
	/// Defaults strict to false; each shorter Resolve overload only supplies defaults and forwards
	/// down the chain.
	/// </summary>
	public static CssValue Resolve(CssValue3 value, NodeOptions options, CssValue fallback) {
		return Resolve(value, options, fallback, false);
	}

	public static CssValue Resolve(CssValue3 value, NodeOptions options, CssValue fallback, bool strict) {
		return Resolve(value, options, fallback, (Func<CssValue3, int>)null, strict);
	}

	public static CssValue Resolve(CssValue3 value, NodeOptions options) {
		return Resolve(value, options, false);
	}

	/// <summary>
	/// When options is null the fallback is Initial, otherwise whatever options.dxxl() returns; the
	/// selector passed on is null.
	/// </summary>
	public static CssValue Resolve(CssValue3 value, NodeOptions options, bool strict) {
		return Resolve(value, options, ((options == null) ? Initial : options.dxxl()), (Func<CssValue3, int>)null, strict);
	}

	public static CssValue Resolve(CssValue3 value, NodeOptions options, Func<CssValue3, int> selector) {
		return Resolve(value, options, selector, false);
	}

	/// <summary>
	/// Takes the fallback from options.dxxl() directly; only the bool overload above substitutes
	/// Initial for a null options.
	/// </summary>
	public static CssValue Resolve(CssValue3 value, NodeOptions options, Func<CssValue3, int> selector, bool strict) {
		return Resolve(value, options, options.dxxl(), selector, strict);
	}

	/// <summary>
	/// Forwards with a lambda that calls dykg on a NodeOptions, so every shorter overload ends up
	/// supplying that same function.
	/// </summary>
	public static CssValue Resolve(CssValue3 value, NodeOptions options, CssValue fallback, Func<CssValue3, int> selector, bool strict) {
		return Resolve(value, options, fallback, selector, strict, (NodeOptions node) => node.dykg());
	}

	/// <summary>
	/// Kind 4 float-backed with the value stored as given, so FromPercent(20) holds 20, not 0.2.
	/// </summary>
	public static CssValue FromPercent(float value) {
		return new CssValue(new NumericValue(value), 4);
	}

	/// <summary>
	/// Same kind 4 float-backed result, but the input first passes through
	/// Measurement.CreateHzmSeventh and bbms with TagKind.Option14, whose result is cast to float.
	/// </summary>
	public static CssValue FromRoundedPercent(float value) {
		return new CssValue(new NumericValue((float)Measurement.CreateHzmSeventh(value).bbms(TagKind.Option14)), 4);
	}

	/// <summary>
	/// Kind 2 float-backed. In the mixed rules of DefineAllRules it is always the length's payload
	/// that is divided by 100 and used to scale the other operand.
	/// </summary>
	public static CssValue FromLength(float value) {
		return new CssValue(new NumericValue(value), 2);
	}

	/// <summary>
	/// Kind 3 int-backed. No phase registers integer as the left kind and WithInteger is never
	/// called, so every arithmetic or comparison involving this kind runs the fallback delegates.
	/// </summary>
	public static CssValue FromInteger(int value) {
		return new CssValue(new NumericValue(value), 3);
	}

	/// <summary>
	/// Uses the table's &lt; rule; whenever it is false, equal values included, the first argument
	/// is returned.
	/// </summary>
	public static CssValue Max(CssValue first, CssValue second) {
		if (first < second) {
			return second;
		}
		return first;
	}

	/// <summary>
	/// Uses the table's &gt; rule; with equal arguments both Min and Max return the first.
	/// </summary>
	public static CssValue Min(CssValue first, CssValue second) {
		if (first > second) {
			return second;
		}
		return first;
	}

	/// <summary>
	/// Passes GetFloatValue() through Measurement.CreateHzmSixth and bbms with TagKind.Option15 and
	/// casts that result to int; the kind is not consulted.
	/// </summary>
	public int ToInt32() {
		return (int)Measurement.CreateHzmSixth(GetFloatValue()).bbms(TagKind.Option15);
	}

	internal bool IsInherit() {
		return kind == 1;
	}

	public bool IsPercent() {
		return kind == 4;
	}

	internal bool IsReference() {
		return kind == 8;
	}

	public bool IsNumeric() {
		return kind == 5;
	}

	internal bool IsLength() {
		return kind == 2;
	}

	public bool IsZero() {
		return kind == 0;
	}

	public bool IsInteger() {
		return kind == 3;
	}

	public bool IsPositiveInfinity() {
		if (kind == 6) {
			return float.IsPositiveInfinity(number.fraction);
		}
		return false;
	}

	public bool IsNegativeInfinity() {
		if (kind == 6) {
			return float.IsNegativeInfinity(number.fraction);
		}
		return false;
	}

	/// <summary>
	/// True only for kind 3 with exactly that int payload; a kind 5 value of 4 does not count. The
	/// three fixed-number helpers below apply the same test.
	/// </summary>
	public bool IsInteger(int expected) {
		if (kind == 3) {
			return number.integer == expected;
		}
		return false;
	}

	internal bool IsFourInteger() {
		if (kind == 3) {
			return number.integer == 4;
		}
		return false;
	}

	internal bool IsSixInteger() {
		if (kind == 3) {
			return number.integer == 6;
		}
		return false;
	}

	internal bool IsSevenInteger() {
		if (kind == 3) {
			return number.integer == 7;
		}
		return false;
	}

	/// <summary>
	/// Looks at the payload, not the kind: Zero, Initial, Inherit and (CssValue)0 all give true,
	/// while any value with a reference gives false. A float payload counts as zero below 0.0001 in
	/// magnitude, so 0.00005f is zero.
	/// </summary>
	public bool IsZeroNumber() {
		if (reference != null) {
			return false;
		}
		if (!number.isPercentage) {
			return number.integer == 0;
		}
		return Math.Abs(number.fraction) < 0.0001f;
	}

	internal bool IsOther() {
		return kind == 7;
	}

	public bool IsNumericOrPercent() {
		if (IsNumeric()) {
			return true;
		}
		return IsPercent();
	}

	/// <summary>
	/// True for kind 3 payloads 4, 6 or 7, and for any kind 1 value whatever its payload.
	/// </summary>
	public bool IsSmallInteger() {
		if (IsSixInteger()) {
			return true;
		}
		if (IsFourInteger()) {
			return true;
		}
		if (IsInherit()) {
			return true;
		}
		return IsSevenInteger();
	}

	/// <summary>
	/// Reads whichever view of the payload was written; an int payload is widened to float, which
	/// can round values above 2^24.
	/// </summary>
	public float GetFloatValue() {
		if (number.isPercentage) {
			return number.fraction;
		}
		return number.integer;
	}

	/// <summary>
	/// Only a reference value with a numeric or percent basis is resolved: the basis goes through
	/// the explicit float conversion into reference.Resolve, and a LengthValue3 result supplies
	/// ComputeFontSize(). Any other combination, or a result of another type, falls back to the
	/// payload, which for a reference value is 0.
	/// </summary>
	public float GetFloatValue(CssValue basis) {
		if (IsReference() && basis.IsNumericOrPercent()) {
			CssValue2 resolved = reference.Resolve(new UnitScaling(), new qaq((float)basis));
			if (resolved is LengthValue3) {
				return ((LengthValue3)resolved).ComputeFontSize();
			}
		}
		return GetFloatValue();
	}

	/// <summary>
	/// Float payloads are truncated toward zero, so 9.99f gives 9.
	/// </summary>
	public int GetIntValue() {
		if (number.isPercentage) {
			return (int)number.fraction;
		}
		return number.integer;
	}

	/// <summary>
	/// Null is replaced with Zero, so x.Equals(null) is true exactly when x is kind 0; boxed
	/// objects of any other type are never equal.
	/// </summary>
	public override bool Equals(object other) {
		if (other == null) {
			other = Zero;
		}
		if (other is CssValue) {
			return Equals((CssValue)other);
		}
		return false;
	}

	/// <summary>
	/// Kinds must match, with one exception in each direction: a percent against a kind 5 value
	/// holding an int-backed 0. So FromPercent(0f) equals (CssValue)0 but not (CssValue)0f, whose
	/// payload is float-backed. Past the gate the switch is keyed on this value's kind.
	/// </summary>
	public bool Equals(CssValue other) {
		if (kind != other.kind
			&& !(kind == 4 && other.kind == 5 && !other.number.isPercentage && other.number.integer == 0)
			&& !(kind == 5 && other.kind == 4 && !number.isPercentage && number.integer == 0))
		{
			return false;
		}
		switch (kind) {
			case 0:
			case 1:
				return true;
			case 3:
				return number.integer == other.number.integer;
			// Only the sign is compared, so two NegativeInfinity values are equal and the two
			// infinities differ.
			case 6:
				return float.IsPositiveInfinity(number.fraction) == float.IsPositiveInfinity(other.number.fraction);
			// Delegates to the holder's Equals; the payload plays no part.
			case 8:
				return reference.Equals(other.reference);
			// The remaining kinds compare payloads: two ints exactly, otherwise with a 0.0001
			// absolute tolerance after widening any int side, so 5 equals 5.00005f but not 5.001f.
			case 2:
			case 4:
			case 5:
			case 7:
			default:
				if (!number.isPercentage) {
					if (!other.number.isPercentage) {
						return number.integer == other.number.integer;
					}
					return Math.Abs(number.integer - other.number.fraction) < 0.0001f;
				}
				return Math.Abs(number.fraction - (other.number.isPercentage ? other.number.fraction : other.number.integer)) < 0.0001f;
		}
	}

	/// <summary>
	/// Returns 0 on Equals, 1 when the table's &gt; rule (slot 5) holds, and -1 otherwise, without
	/// consulting the &lt; rule.
	/// </summary>
	public int CompareTo(CssValue other) {
		if (Equals(other)) {
			return 0;
		}
		if (comparisons[5, kind, other.kind](this, other)) {
			return 1;
		}
		return -1;
	}

	public override int GetHashCode() {
		return ComputeHash();
	}

	/// <summary>
	/// Combines kind, GetFloatValue() and, when present, the holder's hash with the 17/23
	/// multiply-add. Because the payload goes through GetFloatValue, an int-backed 3 and a
	/// float-backed 3f of the same kind hash alike.
	/// </summary>
	public int ComputeHash() {
		int num = 17;
		num = num * 23 + kind.GetHashCode();
		num = num * 23 + GetFloatValue().GetHashCode();
		if (reference != null) {
			num = num * 23 + reference.GetHashCode();
		}
		return num;
	}

	/// <summary>
	/// Tests run in a fixed order: reference text, inherit, zero, integer, the two infinities,
	/// length, percent, MaxValue, numeric and other; formatted cases pass the NumericValue to
	/// string.Format, which calls NumericValue.ToString.
	/// </summary>
	public override string ToString() {
		if (IsReference()) {
			return reference.CSSText;
		}
		if (IsInherit()) {
			return StringDecoder2.GetString(1580722351);
		}
		if (IsZero()) {
			return StringDecoder2.GetString(1580709356);
		}
		if (IsInteger()) {
			return avf.aple(number.integer);
		}
		if (IsPositiveInfinity()) {
			return StringDecoder2.GetString(1580289706);
		}
		if (IsNegativeInfinity()) {
			return StringDecoder2.GetString(1580289714);
		}
		if (IsLength()) {
			return string.Format(StringDecoder2.GetString(1580288346), number);
		}
		if (IsPercent()) {
			return string.Format(StringDecoder2.GetString(1580288367), number);
		}
		if (Equals(MaxValue)) {
			return string.Format(StringDecoder2.GetString(1580725153), number);
		}
		if (IsNumeric()) {
			return string.Format(StringDecoder2.GetString(1580725153), number);
		}
		if (IsOther()) {
			return string.Format(StringDecoder2.GetString(1580288355), number);
		}
		// Reached only by a value no earlier test matched; it uses the same format string as the
		// percent branch.
		return string.Format(StringDecoder2.GetString(1580288367), number);
	}

	/// <summary>
	/// Each BeginPhaseN fixes left kind N: zero for kind 0, one for inherit, two for length, four
	/// for percent, five for numeric, six for infinity and seven for other; BeginPhaseThree is not
	/// called, leaving integer-left cells to the fallback. Phase one maps inherit op inherit to
	/// Identity, the left value, and against zero makes &gt; and &lt; false and &gt;= and &lt;=
	/// true.
	/// </summary>
	private static void DefineAllRules(OperatorTable.PhaseBuilder builder) {
		// Phase five, numeric left: against a length the numeric is scaled, so (CssValue)10 +
		// FromLength(20) = 10 + 10*(20/100) = 12 and 10 / FromLength(20) = 10/0.2 = 50, both kind
		// 5; against a percent the plain result takes the percent kind, against other it stays
		// numeric, and an infinity on the right is returned. Against infinity, > holds only for
		// negative infinity with a left that is not a float-backed negative infinity, so 3 >
		// NegativeInfinity is true; >= also holds for a float-backed positive-infinity left, and <
		// and <= mirror these.
		builder.BeginPhaseZero(DefineFirstRules)
			.BeginPhaseOne(selector => selector
				.SelectFirstOperand(entry => entry.WithInherit().Set(OperatorTable.Identity))
				.SelectSecondOperand(entry => entry.WithInherit().Set(OperatorTable.Identity))
				.SelectThirdOperand(entry => entry.WithInherit().Set(OperatorTable.Identity))
				.SelectFourthOperand(entry => entry.WithInherit().Set(OperatorTable.Identity))
				.SelectSixthOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysFalse))
				.SelectEighthOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysTrue))
				.SelectFifthOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysFalse))
				.SelectSeventhOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysTrue)))
			.BeginPhaseTwo(DefineSecondRules)
			.BeginPhaseFour(DefineThirdRules)
			.BeginPhaseFive(selector => selector
				.SelectFirstOperand(entry => entry.WithLength()
					.Set((left, right) => new CssValue(left.number + left.number * (right.number / 100), left.kind))
					.WithPercent().Set(OperatorTable.AddKeepRight)
					.WithNumber().Set(OperatorTable.AddKeepLeft)
					.WithOther().Set(OperatorTable.AddKeepLeft)
					.WithInfinity().Set(OperatorTable.KeepRight))
				.SelectSecondOperand(entry => entry.WithLength()
					.Set((left, right) => new CssValue(left.number - left.number * (right.number / 100), left.kind))
					.WithPercent().Set(OperatorTable.SubtractKeepRight)
					.WithNumber().Set(OperatorTable.SubtractKeepLeft)
					.WithOther().Set(OperatorTable.SubtractKeepLeft)
					.WithInfinity().Set(OperatorTable.KeepRight))
				.SelectThirdOperand(entry => entry.WithLength()
					.Set((left, right) => new CssValue(left.number * (right.number / 100), left.kind))
					.WithPercent().Set(OperatorTable.MultiplyKeepRight)
					.WithNumber().Set(OperatorTable.MultiplyKeepLeft)
					.WithOther().Set(OperatorTable.MultiplyKeepLeft)
					.WithInfinity().Set(OperatorTable.KeepRight))
				.SelectFourthOperand(entry => entry.WithLength()
					.Set((left, right) => new CssValue(left.number / (right.number / 100), left.kind))
					.WithPercent().Set(OperatorTable.DivideKeepRight)
					.WithNumber().Set(OperatorTable.DivideKeepLeft)
					.WithOther().Set(OperatorTable.DivideKeepLeft)
					.WithInfinity().Set(OperatorTable.KeepRight))
				.SelectSixthOperand(entry => entry.WithPercent().Set(OperatorTable.Greater)
					.WithNumber().Set(OperatorTable.Greater)
					.WithOther().Set(OperatorTable.Greater)
					.WithInfinity().Set((left, right) => float.IsNegativeInfinity(right.number.fraction)
						&& (!left.number.isPercentage || !float.IsNegativeInfinity(left.number.fraction))))
				.SelectEighthOperand(entry => entry.WithPercent().Set(OperatorTable.GreaterOrEqual)
					.WithNumber().Set(OperatorTable.GreaterOrEqual)
					.WithOther().Set(OperatorTable.GreaterOrEqual)
					.WithInfinity().Set((left, right) => float.IsNegativeInfinity(right.number.fraction)
						|| (left.number.isPercentage && float.IsPositiveInfinity(left.number.fraction))))
				.SelectFifthOperand(entry => entry.WithPercent().Set(OperatorTable.Less)
					.WithNumber().Set(OperatorTable.Less)
					.WithOther().Set(OperatorTable.Less)
					.WithInfinity().Set((left, right) => float.IsPositiveInfinity(right.number.fraction)
						&& (!left.number.isPercentage || !float.IsPositiveInfinity(left.number.fraction))))
				.SelectSeventhOperand(entry => entry.WithPercent().Set(OperatorTable.LessOrEqual)
					.WithNumber().Set(OperatorTable.LessOrEqual)
					.WithOther().Set(OperatorTable.LessOrEqual)
					.WithInfinity().Set((left, right) => float.IsPositiveInfinity(right.number.fraction)
						|| (left.number.isPercentage && float.IsNegativeInfinity(left.number.fraction)))))
			.BeginPhaseSix(DefineFourthRules)
			.BeginPhaseSeven(DefineFifthRules);
	}

	/// <summary>
	/// Zero against zero: every arithmetic operator returns the left operand, &lt; and &gt; are
	/// false, &lt;= and &gt;= true. Zero against any other kind has no rule.
	/// </summary>
	private static void DefineFirstRules(OperatorTable.OperandSelector selector) {
		selector.SelectFirstOperand(entry => entry.WithZero().Set(OperatorTable.Identity))
			.SelectSecondOperand(entry => entry.WithZero().Set(OperatorTable.Identity))
			.SelectThirdOperand(entry => entry.WithZero().Set(OperatorTable.Identity))
			.SelectFourthOperand(entry => entry.WithZero().Set(OperatorTable.Identity))
			.SelectSixthOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysFalse))
			.SelectEighthOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysTrue))
			.SelectFifthOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysFalse))
			.SelectSeventhOperand(entry => entry.WithZero().Set(OperatorTable.AlwaysTrue));
	}

	/// <summary>
	/// Length left. Length with length is plain arithmetic and comparison keeping the length kind.
	/// Against a percent or numeric the right operand is scaled by the length read as hundredths
	/// and keeps its own kind: FromLength(50) + FromPercent(20) = 20 + 20*(50/100) = 30 as a
	/// percent, and FromLength(50) / FromPercent(20) = 20/0.5 = 40. An infinity on the right is
	/// returned unchanged; comparisons against non-lengths fall back.
	/// </summary>
	private static void DefineSecondRules(OperatorTable.OperandSelector selector) {
		selector.SelectFirstOperand(entry => entry.WithLength().Set(OperatorTable.AddKeepLeft)
				.WithPercent().Set((left, right) => new CssValue(right.number + right.number * (left.number / 100), right.kind))
				.WithNumber().Set((left, right) => new CssValue(right.number + right.number * (left.number / 100), right.kind))
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectSecondOperand(entry => entry.WithLength().Set(OperatorTable.SubtractKeepLeft)
				.WithPercent().Set((left, right) => new CssValue(right.number - right.number * (left.number / 100), right.kind))
				.WithNumber().Set((left, right) => new CssValue(right.number - right.number * (left.number / 100), right.kind))
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectThirdOperand(entry => entry.WithLength().Set(OperatorTable.MultiplyKeepLeft)
				.WithPercent().Set((left, right) => new CssValue(right.number * (left.number / 100), right.kind))
				.WithNumber().Set((left, right) => new CssValue(right.number * (left.number / 100), right.kind))
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectFourthOperand(entry => entry.WithLength().Set(OperatorTable.DivideKeepLeft)
				.WithPercent().Set((left, right) => new CssValue(right.number / (left.number / 100), right.kind))
				.WithNumber().Set((left, right) => new CssValue(right.number / (left.number / 100), right.kind))
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectSixthOperand(entry => entry.WithLength().Set(OperatorTable.Greater))
			.SelectEighthOperand(entry => entry.WithLength().Set(OperatorTable.GreaterOrEqual))
			.SelectFifthOperand(entry => entry.WithLength().Set(OperatorTable.Less))
			.SelectSeventhOperand(entry => entry.WithLength().Set(OperatorTable.LessOrEqual));
	}

	/// <summary>
	/// Percent left. Against a length the percent is scaled by the length's hundredths and stays a
	/// percent: FromPercent(40) - FromLength(25) = 40 - 40*0.25 = 30. Against percent, numeric or
	/// other it is plain arithmetic keeping the percent kind, and an infinity on the right wins.
	/// Against infinity, &gt; holds only when the right is negative infinity and the percent is
	/// float-backed and not itself negative infinity; &gt;= holds for a right of negative infinity
	/// or a float-backed positive-infinity left; &lt; and &lt;= mirror these.
	/// </summary>
	private static void DefineThirdRules(OperatorTable.OperandSelector selector) {
		selector.SelectFirstOperand(entry => entry.WithLength()
				.Set((left, right) => new CssValue(left.number + left.number * (right.number / 100), left.kind))
				.WithPercent().Set(OperatorTable.AddKeepLeft)
				.WithNumber().Set(OperatorTable.AddKeepLeft)
				.WithOther().Set(OperatorTable.AddKeepLeft)
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectSecondOperand(entry => entry.WithLength()
				.Set((left, right) => new CssValue(left.number - left.number * (right.number / 100), left.kind))
				.WithPercent().Set(OperatorTable.SubtractKeepLeft)
				.WithNumber().Set(OperatorTable.SubtractKeepLeft)
				.WithOther().Set(OperatorTable.SubtractKeepLeft)
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectThirdOperand(entry => entry.WithLength()
				.Set((left, right) => new CssValue(left.number * (right.number / 100), left.kind))
				.WithPercent().Set(OperatorTable.MultiplyKeepLeft)
				.WithNumber().Set(OperatorTable.MultiplyKeepLeft)
				.WithOther().Set(OperatorTable.MultiplyKeepLeft)
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectFourthOperand(entry => entry.WithLength()
				.Set((left, right) => new CssValue(left.number / (right.number / 100), left.kind))
				.WithPercent().Set(OperatorTable.DivideKeepLeft)
				.WithNumber().Set(OperatorTable.DivideKeepLeft)
				.WithOther().Set(OperatorTable.DivideKeepLeft)
				.WithInfinity().Set(OperatorTable.KeepRight))
			.SelectSixthOperand(entry => entry.WithPercent().Set(OperatorTable.Greater)
				.WithNumber().Set(OperatorTable.Greater)
				.WithOther().Set(OperatorTable.Greater)
				.WithInfinity().Set((left, right) => float.IsNegativeInfinity(right.number.fraction)
					&& left.number.isPercentage && !float.IsNegativeInfinity(left.number.fraction)))
			.SelectEighthOperand(entry => entry.WithPercent().Set(OperatorTable.GreaterOrEqual)
				.WithNumber().Set(OperatorTable.GreaterOrEqual)
				.WithOther().Set(OperatorTable.GreaterOrEqual)
				.WithInfinity().Set((left, right) => float.IsNegativeInfinity(right.number.fraction)
					|| (left.number.isPercentage && float.IsPositiveInfinity(left.number.fraction))))
			.SelectFifthOperand(entry => entry.WithPercent().Set(OperatorTable.Less)
				.WithNumber().Set(OperatorTable.Less)
				.WithOther().Set(OperatorTable.Less)
				.WithInfinity().Set((left, right) => float.IsPositiveInfinity(right.number.fraction)
					&& left.number.isPercentage && !float.IsPositiveInfinity(left.number.fraction)))
			.SelectSeventhOperand(entry => entry.WithPercent().Set(OperatorTable.LessOrEqual)
				.WithNumber().Set(OperatorTable.LessOrEqual)
				.WithOther().Set(OperatorTable.LessOrEqual)
				.WithInfinity().Set((left, right) => float.IsPositiveInfinity(right.number.fraction)
					|| (left.number.isPercentage && float.IsNegativeInfinity(left.number.fraction))));
	}

	/// <summary>
	/// Infinity left absorbs arithmetic: with length, percent, numeric or infinity on the right
	/// every operator returns the left operand, so PositiveInfinity - PositiveInfinity stays
	/// PositiveInfinity. Against percent or numeric, &gt; holds when the left is positive infinity
	/// and the right is not a float-backed positive infinity, so PositiveInfinity &gt; (CssValue)5
	/// is true and NegativeInfinity is never greater; the other three mirror this. Infinity against
	/// infinity compares the float payloads, so NegativeInfinity &lt; PositiveInfinity.
	/// </summary>
	private static void DefineFourthRules(OperatorTable.OperandSelector selector) {
		selector.SelectFirstOperand(entry => entry.WithLength().Set(OperatorTable.KeepLeft)
				.WithPercent().Set(OperatorTable.KeepLeft)
				.WithNumber().Set(OperatorTable.KeepLeft)
				.WithInfinity().Set(OperatorTable.KeepLeft))
			.SelectSecondOperand(entry => entry.WithLength().Set(OperatorTable.KeepLeft)
				.WithPercent().Set(OperatorTable.KeepLeft)
				.WithNumber().Set(OperatorTable.KeepLeft)
				.WithInfinity().Set(OperatorTable.KeepLeft))
			.SelectThirdOperand(entry => entry.WithLength().Set(OperatorTable.KeepLeft)
				.WithPercent().Set(OperatorTable.KeepLeft)
				.WithNumber().Set(OperatorTable.KeepLeft)
				.WithInfinity().Set(OperatorTable.KeepLeft))
			.SelectFourthOperand(entry => entry.WithLength().Set(OperatorTable.KeepLeft)
				.WithPercent().Set(OperatorTable.KeepLeft)
				.WithNumber().Set(OperatorTable.KeepLeft)
				.WithInfinity().Set(OperatorTable.KeepLeft))
			.SelectSixthOperand(entry => entry.WithPercent()
				.Set((left, right) => float.IsPositiveInfinity(left.number.fraction)
					&& (!right.number.isPercentage || !float.IsPositiveInfinity(right.number.fraction)))
				.WithNumber()
				.Set((left, right) => float.IsPositiveInfinity(left.number.fraction)
					&& (!right.number.isPercentage || !float.IsPositiveInfinity(right.number.fraction)))
				.WithInfinity().Set(OperatorTable.Greater))
			.SelectEighthOperand(entry => entry.WithPercent()
				.Set((left, right) => float.IsPositiveInfinity(left.number.fraction)
					|| (right.number.isPercentage && float.IsNegativeInfinity(right.number.fraction)))
				.WithNumber()
				.Set((left, right) => float.IsPositiveInfinity(left.number.fraction)
					|| (right.number.isPercentage && float.IsNegativeInfinity(right.number.fraction)))
				.WithInfinity().Set(OperatorTable.GreaterOrEqual))
			.SelectFifthOperand(entry => entry.WithPercent()
				.Set((left, right) => float.IsNegativeInfinity(left.number.fraction)
					&& (!right.number.isPercentage || !float.IsNegativeInfinity(right.number.fraction)))
				.WithNumber()
				.Set((left, right) => float.IsNegativeInfinity(left.number.fraction)
					&& (!right.number.isPercentage || !float.IsNegativeInfinity(right.number.fraction)))
				.WithInfinity().Set(OperatorTable.Less))
			.SelectSeventhOperand(entry => entry.WithPercent()
				.Set((left, right) => float.IsNegativeInfinity(left.number.fraction)
					|| (right.number.isPercentage && float.IsPositiveInfinity(right.number.fraction)))
				.WithNumber()
				.Set((left, right) => float.IsNegativeInfinity(left.number.fraction)
					|| (right.number.isPercentage && float.IsPositiveInfinity(right.number.fraction)))
				.WithInfinity().Set(OperatorTable.LessOrEqual));
	}

	/// <summary>
	/// Other left: plain arithmetic and comparison against other, percent and numeric; the result
	/// keeps the other kind except against a percent, where it takes the percent kind. Lengths and
	/// infinities on the right fall back.
	/// </summary>
	private static void DefineFifthRules(OperatorTable.OperandSelector selector) {
		selector.SelectFirstOperand(entry => entry.WithOther().Set(OperatorTable.AddKeepLeft)
				.WithPercent().Set(OperatorTable.AddKeepRight)
				.WithNumber().Set(OperatorTable.AddKeepLeft))
			.SelectSecondOperand(entry => entry.WithOther().Set(OperatorTable.SubtractKeepLeft)
				.WithPercent().Set(OperatorTable.SubtractKeepRight)
				.WithNumber().Set(OperatorTable.SubtractKeepLeft))
			.SelectThirdOperand(entry => entry.WithOther().Set(OperatorTable.MultiplyKeepLeft)
				.WithPercent().Set(OperatorTable.MultiplyKeepRight)
				.WithNumber().Set(OperatorTable.MultiplyKeepLeft))
			.SelectFourthOperand(entry => entry.WithOther().Set(OperatorTable.DivideKeepLeft)
				.WithPercent().Set(OperatorTable.DivideKeepRight)
				.WithNumber().Set(OperatorTable.DivideKeepLeft))
			.SelectSixthOperand(entry => entry.WithOther().Set(OperatorTable.Greater)
				.WithPercent().Set(OperatorTable.Greater)
				.WithNumber().Set(OperatorTable.Greater))
			.SelectEighthOperand(entry => entry.WithOther().Set(OperatorTable.GreaterOrEqual)
				.WithPercent().Set(OperatorTable.GreaterOrEqual)
				.WithNumber().Set(OperatorTable.GreaterOrEqual))
			.SelectFifthOperand(entry => entry.WithOther().Set(OperatorTable.Less)
				.WithPercent().Set(OperatorTable.Less)
				.WithNumber().Set(OperatorTable.Less))
			.SelectSeventhOperand(entry => entry.WithOther().Set(OperatorTable.LessOrEqual)
				.WithPercent().Set(OperatorTable.LessOrEqual)
				.WithNumber().Set(OperatorTable.LessOrEqual));
	}

	private static partial class OperatorTable {
		/// <summary>
		/// Shared delegates the rule definitions pass to TableEntry.Set; most wrap methods of the
		/// single OperatorImplementations instance. Identity and KeepLeft both return the left
		/// operand.
		/// </summary>
		public static readonly Func<CssValue, CssValue, CssValue> Identity = OperatorImplementations.Instance.ReturnFirst;
		public static readonly Func<CssValue, CssValue, bool> AlwaysTrue = OperatorImplementations.Instance.ReturnTrue;
		public static readonly Func<CssValue, CssValue, bool> AlwaysFalse = OperatorImplementations.Instance.ReturnFalse;
		public static readonly Func<CssValue, CssValue, CssValue> KeepLeft = OperatorImplementations.Instance.ReturnLeft;
		public static readonly Func<CssValue, CssValue, CssValue> KeepRight = OperatorImplementations.Instance.ReturnRight;
		/// <summary>
		/// The KeepLeft or KeepRight suffix names whose kind the result takes; the number always
		/// comes from NumericValue arithmetic with the left operand first.
		/// </summary>
		public static readonly Func<CssValue, CssValue, CssValue> AddKeepLeft = OperatorImplementations.Instance.AddKeepLeft;
		public static readonly Func<CssValue, CssValue, CssValue> AddKeepRight = OperatorImplementations.Instance.AddKeepRight;
		public static readonly Func<CssValue, CssValue, CssValue> SubtractKeepLeft = OperatorImplementations.Instance.SubtractKeepLeft;
		public static readonly Func<CssValue, CssValue, CssValue> SubtractKeepRight = OperatorImplementations.Instance.SubtractKeepRight;
		public static readonly Func<CssValue, CssValue, CssValue> MultiplyKeepLeft = OperatorImplementations.Instance.MultiplyKeepLeft;
		public static readonly Func<CssValue, CssValue, CssValue> MultiplyKeepRight = OperatorImplementations.Instance.MultiplyKeepRight;
		/// <summary>
		/// Behaves like OperatorImplementations.DivideKeepLeft: NumericValue division is always
		/// float-backed, so (CssValue)7 / (CssValue)2 gives 3.5, and dividing by zero yields an
		/// infinity or NaN rather than throwing.
		/// </summary>
		public static readonly Func<CssValue, CssValue, CssValue> DivideKeepLeft = (left, right) => new CssValue(left.number / right.number, left.kind);
		public static readonly Func<CssValue, CssValue, CssValue> DivideKeepRight = OperatorImplementations.Instance.DivideKeepRight;
		public static readonly Func<CssValue, CssValue, bool> Less = OperatorImplementations.Instance.Less;
		public static readonly Func<CssValue, CssValue, bool> Greater = OperatorImplementations.Instance.Greater;
		/// <summary>
		/// Mixed int and float payloads are compared after widening the int side, so int 2 &lt;=
		/// float 2.0 is true.
		/// </summary>
		public static readonly Func<CssValue, CssValue, bool> LessOrEqual = (left, right) => {
			if (left.number.isPercentage) {
				if (!right.number.isPercentage) {
					return left.number.fraction <= right.number.integer;
				}
				return left.number.fraction <= right.number.fraction;
			}
			if (right.number.isPercentage) {
				return left.number.integer <= right.number.fraction;
			}
			return left.number.integer <= right.number.integer;
		};
		public static readonly Func<CssValue, CssValue, bool> GreaterOrEqual = OperatorImplementations.Instance.GreaterOrEqual;
		/// <summary>
		/// Written into every table cell still null after DefineAllRules; eujh and euji are what
		/// any uncovered kind pair runs.
		/// </summary>
		public static readonly Func<CssValue, CssValue, CssValue> FallbackArithmetic = OperatorImplementations.Instance.eujh;
		public static readonly Func<CssValue, CssValue, bool> FallbackComparison = OperatorImplementations.Instance.euji;

		/// <summary>
		/// Runs the rule definitions first, then sweeps all 512 cells of each table; the sweep only
		/// fills nulls, so it never replaces a registered rule.
		/// </summary>
		public static void RegisterOperators(Action<PhaseBuilder> define) {
			define(new PhaseBuilder());
			for (int i = 0; i < CssValue.operations.GetLength(0); i++) {
				for (int j = 0; j < CssValue.operations.GetLength(1); j++) {
					for (int k = 0; k < CssValue.operations.GetLength(2); k++) {
						if (CssValue.operations[i, j, k] == null) {
							CssValue.operations[i, j, k] = FallbackArithmetic;
						}
					}
				}
			}
			for (int i = 0; i < CssValue.comparisons.GetLength(0); i++) {
				for (int j = 0; j < CssValue.comparisons.GetLength(1); j++) {
					for (int k = 0; k < CssValue.comparisons.GetLength(2); k++) {
						if (CssValue.comparisons[i, j, k] == null) {
							CssValue.comparisons[i, j, k] = FallbackComparison;
						}
					}
				}
			}
		}

		/// <summary>
		/// Each BeginPhaseN passes a fresh OperandSelector for left kind N and returns the builder
		/// so phases chain; phases write disjoint rows, so their order does not change the tables.
		/// </summary>
		internal sealed class PhaseBuilder {
			public PhaseBuilder BeginPhaseZero(Action<OperandSelector> define) {
				define(new OperandSelector(0));
				return this;
			}

			public PhaseBuilder BeginPhaseOne(Action<OperandSelector> define) {
				define(new OperandSelector(1));
				return this;
			}

			public PhaseBuilder BeginPhaseTwo(Action<OperandSelector> define) {
				define(new OperandSelector(2));
				return this;
			}

			public PhaseBuilder BeginPhaseThree(Action<OperandSelector> define) {
				define(new OperandSelector(3));
				return this;
			}

			public PhaseBuilder BeginPhaseFour(Action<OperandSelector> define) {
				define(new OperandSelector(4));
				return this;
			}

			public PhaseBuilder BeginPhaseFive(Action<OperandSelector> define) {
				define(new OperandSelector(5));
				return this;
			}

			public PhaseBuilder BeginPhaseSix(Action<OperandSelector> define) {
				define(new OperandSelector(6));
				return this;
			}

			public PhaseBuilder BeginPhaseSeven(Action<OperandSelector> define) {
				define(new OperandSelector(7));
				return this;
			}
		}

		/// <summary>
		/// Maps its Select methods to operator slots: First 0 (+), Second 1 (-), Third 3 (*),
		/// Fourth 2 (/), Fifth 4 (&lt;), Sixth 5 (&gt;), Seventh 6 (&lt;=), Eighth 7 (&gt;=). The
		/// ordinal in a method name is therefore not the slot.
		/// </summary>
		internal sealed class OperandSelector {
			private readonly int leftKind;

			public OperandSelector(int kind) {
				leftKind = kind;
			}

			public OperandSelector SelectFirstOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 0));
				return this;
			}

			public OperandSelector SelectSecondOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 1));
				return this;
			}

			public OperandSelector SelectThirdOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 3));
				return this;
			}

			public OperandSelector SelectFourthOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 2));
				return this;
			}

			public OperandSelector SelectFifthOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 4));
				return this;
			}

			public OperandSelector SelectSixthOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 5));
				return this;
			}

			public OperandSelector SelectSeventhOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 6));
				return this;
			}

			public OperandSelector SelectEighthOperand(Action<TableEntry> define) {
				define(new TableEntry(leftKind, 7));
				return this;
			}
		}

		[Serializable]
		internal sealed partial class OperatorImplementations {
			/// <summary>
			/// Single instance whose methods back most OperatorTable delegates.
			/// </summary>
			public static readonly OperatorImplementations Instance = new OperatorImplementations();

			internal CssValue ReturnFirst(CssValue left, CssValue right) {
				return left;
			}

			internal bool ReturnTrue(CssValue left, CssValue right) {
				return true;
			}

			internal bool ReturnFalse(CssValue left, CssValue right) {
				return false;
			}

			internal CssValue ReturnLeft(CssValue left, CssValue right) {
				return left;
			}

			internal CssValue ReturnRight(CssValue left, CssValue right) {
				return right;
			}

			/// <summary>
			/// The result number is left op right under NumericValue arithmetic; the KeepLeft and
			/// KeepRight variants differ only in which kind is copied.
			/// </summary>
			internal CssValue AddKeepLeft(CssValue left, CssValue right) {
				return new CssValue(left.number + right.number, left.kind);
			}

			internal CssValue AddKeepRight(CssValue left, CssValue right) {
				return new CssValue(left.number + right.number, right.kind);
			}

			internal CssValue SubtractKeepLeft(CssValue left, CssValue right) {
				return new CssValue(left.number - right.number, left.kind);
			}

			internal CssValue SubtractKeepRight(CssValue left, CssValue right) {
				return new CssValue(left.number - right.number, right.kind);
			}

			internal CssValue MultiplyKeepLeft(CssValue left, CssValue right) {
				return new CssValue(left.number * right.number, left.kind);
			}

			internal CssValue MultiplyKeepRight(CssValue left, CssValue right) {
				return new CssValue(left.number * right.number, right.kind);
			}

			internal CssValue DivideKeepLeft(CssValue left, CssValue right) {
				return new CssValue(left.number / right.number, left.kind);
			}

			internal CssValue DivideKeepRight(CssValue left, CssValue right) {
				return new CssValue(left.number / right.number, right.kind);
			}

			/// <summary>
			/// Mixed payloads widen the int side to float; two ints compare as ints and two floats
			/// as floats, so the infinities order normally.
			/// </summary>
			internal bool Less(CssValue left, CssValue right) {
				if (left.number.isPercentage) {
					if (!right.number.isPercentage) {
						return left.number.fraction < right.number.integer;
					}
					return left.number.fraction < right.number.fraction;
				}
				if (right.number.isPercentage) {
					return left.number.integer < right.number.fraction;
				}
				return left.number.integer < right.number.integer;
			}

			internal bool Greater(CssValue left, CssValue right) {
				if (left.number.isPercentage) {
					if (!right.number.isPercentage) {
						return left.number.fraction > right.number.integer;
					}
					return left.number.fraction > right.number.fraction;
				}
				if (right.number.isPercentage) {
					return left.number.integer > right.number.fraction;
				}
				return left.number.integer > right.number.integer;
			}

			internal bool LessOrEqual(CssValue left, CssValue right) {
				if (left.number.isPercentage) {
					if (!right.number.isPercentage) {
						return left.number.fraction <= right.number.integer;
					}
					return left.number.fraction <= right.number.fraction;
				}
				if (right.number.isPercentage) {
					return left.number.integer <= right.number.fraction;
				}
				return left.number.integer <= right.number.integer;
			}

			internal bool GreaterOrEqual(CssValue left, CssValue right) {
				if (left.number.isPercentage) {
					if (!right.number.isPercentage) {
						return left.number.fraction >= right.number.integer;
					}
					return left.number.fraction >= right.number.fraction;
				}
				if (right.number.isPercentage) {
					return left.number.integer >= right.number.fraction;
				}
				return left.number.integer >= right.number.integer;
			}
		}

		/// <summary>
		/// One TableEntry serves one left kind and slot; each With call changes the right kind used
		/// by the next Set, so WithPercent().Set(a).WithNumber().Set(b) writes two cells. A Set
		/// with no preceding With targets right kind 0.
		/// </summary>
		internal sealed class TableEntry {
			private readonly int leftKind;
			private readonly int operatorIndex;
			private int rightKind;

			public TableEntry(int left, int operation) {
				leftKind = left;
				operatorIndex = operation;
			}

			public TableEntry WithZero() {
				rightKind = 0;
				return this;
			}

			public TableEntry WithInherit() {
				rightKind = 1;
				return this;
			}

			public TableEntry WithLength() {
				rightKind = 2;
				return this;
			}

			public TableEntry WithInteger() {
				rightKind = 3;
				return this;
			}

			public TableEntry WithPercent() {
				rightKind = 4;
				return this;
			}

			public TableEntry WithNumber() {
				rightKind = 5;
				return this;
			}

			public TableEntry WithInfinity() {
				rightKind = 6;
				return this;
			}

			public TableEntry WithOther() {
				rightKind = 7;
				return this;
			}

			/// <summary>
			/// The overload is picked by delegate type: CssValue-returning functions go to
			/// operations, bool-returning ones to comparisons, both at [slot, left, right]; a later
			/// Set to the same cell replaces the earlier one.
			/// </summary>
			public TableEntry Set(Func<CssValue, CssValue, CssValue> operation) {
				CssValue.operations[operatorIndex, leftKind, rightKind] = operation;
				return this;
			}

			public TableEntry Set(Func<CssValue, CssValue, bool> comparison) {
				CssValue.comparisons[operatorIndex, leftKind, rightKind] = comparison;
				return this;
			}
		}
	}

	/// <summary>
	/// Packed explicit layout: the flag sits at byte 0 and integer and fraction share bytes 1 to 4,
	/// so only the field named by isPercentage holds the real value; reading the other reinterprets
	/// the same bits.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1)]
	private struct NumericValue {
		[FieldOffset(0)]
		public readonly bool isPercentage;
		[FieldOffset(1)]
		public readonly int integer;
		[FieldOffset(1)]
		public readonly float fraction;

		/// <summary>
		/// Both overlapping fields must be assigned, and the order matters: the unused view is
		/// zeroed first and the real value written last, because the later write overwrites the
		/// shared bytes.
		/// </summary>
		public NumericValue(int value) {
			fraction = 0f;
			integer = value;
			isPercentage = false;
		}

		/// <summary>
		/// isPercentage is set for every float payload regardless of the owning kind;
		/// PositiveInfinity, for example, is float-backed.
		/// </summary>
		public NumericValue(float value) {
			integer = 0;
			fraction = value;
			isPercentage = true;
		}

		/// <summary>
		/// A float on either side makes the result float-backed; only int with int stays
		/// int-backed, so int 2 + float 0.5 gives float 2.5 while int 2 + int 3 gives int 5.
		/// </summary>
		public static NumericValue operator +(NumericValue left, NumericValue right) {
			if (left.isPercentage) {
				return new NumericValue(left.fraction + (right.isPercentage ? right.fraction : right.integer));
			}
			if (right.isPercentage) {
				return new NumericValue(left.integer + right.fraction);
			}
			return new NumericValue(left.integer + right.integer);
		}

		public static NumericValue operator -(NumericValue left, NumericValue right) {
			if (left.isPercentage) {
				return new NumericValue(left.fraction - (right.isPercentage ? right.fraction : right.integer));
			}
			if (right.isPercentage) {
				return new NumericValue(left.integer - right.fraction);
			}
			return new NumericValue(left.integer - right.integer);
		}

		public static NumericValue operator *(NumericValue left, NumericValue right) {
			if (left.isPercentage) {
				return new NumericValue(left.fraction * (right.isPercentage ? right.fraction : right.integer));
			}
			if (right.isPercentage) {
				return new NumericValue(left.integer * right.fraction);
			}
			return new NumericValue(left.integer * right.integer);
		}

		/// <summary>
		/// Always float-backed, even for two ints: int 7 / int 2 gives 3.5f. Float division by zero
		/// gives an infinity or NaN, never an exception.
		/// </summary>
		public static NumericValue operator /(NumericValue left, NumericValue right) {
			float dividend = left.isPercentage ? left.fraction : left.integer;
			return new NumericValue(dividend / (right.isPercentage ? right.fraction : right.integer));
		}

		/// <summary>
		/// Serves the division by 100 in the scaling rules: int 50 / 100 gives float 0.5.
		/// </summary>
		public static NumericValue operator /(NumericValue left, int right) {
			float dividend = left.isPercentage ? left.fraction : left.integer;
			return new NumericValue(dividend / right);
		}

		/// <summary>
		/// When only the other value is float-backed, this converts the integer to float before
		/// comparing.
		/// </summary>
		public bool ApproximatelyEquals(NumericValue other) {
			// Two int payloads compare exactly; every other pairing uses the 0.0001 absolute
			// tolerance.
			if (isPercentage) {
				return Math.Abs(fraction - (other.isPercentage ? other.fraction : other.integer)) < 0.0001f;
			}
			if (other.isPercentage) {
				return Math.Abs(integer - other.fraction) < 0.0001f;
			}
			return integer == other.integer;
		}

		/// <summary>
		/// Hashes whichever view holds the value.
		/// </summary>
		public override int GetHashCode() {
			if (!isPercentage) {
				return integer.GetHashCode();
			}
			return fraction.GetHashCode();
		}

		/// <summary>
		/// Int payloads use the default int formatting; float payloads format with
		/// Resources2.Culture.
		/// </summary>
		public override string ToString() {
			if (!isPercentage) {
				return integer.ToString();
			}
			return fraction.ToString(Resources2.Culture);
		}
	}
}
