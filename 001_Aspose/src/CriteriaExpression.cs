/*
 * Implements comparison-style operators for formula evaluation, together with the criterion
 * objects used to match cell values against a condition. For scalar evaluation, ResolveOperand
 * computes both operands and turns them into a sign-style comparison, using the CompareValues
 * overload chosen by the right operand's kind. The subclass's Accepts then decides true or false.
 * In array mode, CompileFormula and CompileWithValue build cursors instead: a single-valued side
 * is handed to a reference's GetOperand as a CellAccumulator from CreateCriterion, or else the
 * code falls back to cached or element-wise combination. Several nested criterion classes reuse
 * the same CompareValues rules, with a loose-comparison bit in their Flags taken from the context.
 */
using System;
using Aspose.Cells;

internal abstract partial class CriteriaExpression : ReferenceOperator, IStepper, ArrayBuilderBase
{
	public abstract bool Accepts(int comparison);

	public abstract IStepper Next();

	protected CriteriaExpression()
	{
	}

	/// <summary>
	/// Builds a copy with the operands swapped: the object returned by Next() is cast to
	/// CriteriaExpression and given this expression's right operand as its left and its left
	/// operand as its right.
	/// </summary>
	internal CriteriaExpression CloneReversed()
	{
		CriteriaExpression clone = (CriteriaExpression)this.Next();
		clone.leftOperand = this.rightOperand;
		clone.rightOperand = this.leftOperand;
		return clone;
	}

	/// <summary>
	/// Default state queries for subclasses; at this level Ready, IsOpen and IsEmpty all report
	/// false.
	/// </summary>
	public virtual bool Ready()
	{
		return false;
	}

	public virtual bool IsOpen()
	{
		return false;
	}

	public virtual bool IsEmpty()
	{
		return false;
	}

	public override bool IsVolatile2()
	{
		return true;
	}

	/// <summary>
	/// Factory methods; each returns a fresh instance of one nested subclass.
	/// </summary>
	public static CriteriaExpression MakeNone()
	{
		return new CriteriaExpression.NoneCriteria();
	}

	public static CriteriaExpression MakeAny()
	{
		return new CriteriaExpression.AnyCriteria();
	}

	public static CriteriaExpression MakeBlank()
	{
		return new CriteriaExpression.BlankCriteria();
	}

	public static CriteriaExpression MakeDate()
	{
		return new CriteriaExpression.DateCriteria();
	}

	public static CriteriaExpression MakeReference()
	{
		return new CriteriaExpression.ReferenceCriteria();
	}

	public static CriteriaExpression MakeError()
	{
		return new CriteriaExpression.ErrorCriteria();
	}

	/// <summary>
	/// The left operand is evaluated first, and its error is returned before the right operand is
	/// evaluated; an error on the right is returned in the same way. The two remaining values are
	/// reduced to an integer comparison whose sign goes to Accepts, which picks the shared
	/// TrueInstance or FalseInstance.
	/// </summary>
	protected override FormulaValue2 ResolveOperand(EvalContext3 context)
	{
		FormulaValue2 left = this.leftOperand.GetTarget(context);
		if (left.IsError())
		{
			return left;
		}
		FormulaValue2 right = this.rightOperand.GetTarget(context);
		if (right.IsError())
		{
			return right;
		}
		int comparison;
		// When both sides are the same object the result is 0 without looking at the kind.
		if (left == right)
		{
			comparison = 0;
		}
		else
		{
			// The right operand's kind picks the CompareValues overload, and the left value is
			// measured against it; for example, a null left value against a right number 0 gives
			// 0, while two numbers go through NumberBase.Compare.
			ValueKind4 kind = right.GetValueKind();
			switch (kind)
			{
			case ValueKind4.Double:
				comparison = CriteriaExpression.CompareValues(left, ((NumberValue)right).GetValue(), context.UsesLooseComparison());
				break;
			case ValueKind4.String:
				comparison = CriteriaExpression.CompareValues(left, (StringValue2)right, context);
				break;
			case ValueKind4.Boolean:
				comparison = CriteriaExpression.CompareValues(left, ((BoolValue)right).IsTrue(), context.UsesLooseComparison());
				break;
			case ValueKind4.Null:
				comparison = CriteriaExpression.CompareValues(left, context.UsesLooseComparison());
				break;
			// Any other right-hand kind is traced when tracing is enabled and treated as -1.
			default:
				if (context.Settings.Options.Diagnostics.IsTracing)
				{
					context.Trace(StringTable.GetString(-301438585) + right.GetValueKind().ToString());
				}
				comparison = -1;
				break;
			}
		}
		if (!this.Accepts(comparison))
		{
			return BoolValue.FalseInstance;
		}
		return BoolValue.TrueInstance;
	}

	/// <summary>
	/// Compilation is left to the base class in scalar mode, when arrays are not allowed, or when
	/// the flags mark a scalar context. Otherwise the flags are switched to array kind and the left
	/// operand is compiled first, because its shape decides which of the strategies below is used.
	/// </summary>
	public override Cursor2 CompileFormula(EvalContext3 context, int flags)
	{
		if (context.IsScalarMode || !context.AllowsArrays || ArrayFormulaHelpers.IsScalarContext(flags))
		{
			return base.CompileFormula(context, flags);
		}
		flags = ArrayFormulaHelpers.WithKind(flags, ValueKind6.Array);
		Cursor2 left = this.leftOperand.CompileFormula(context, flags);
		if (left.Order() == ValueKind4.Reference)
		{
			// A left operand that compiled to a reference is resolved to the area it names before
			// a strategy is chosen.
			FormulaValue2 area = ValueConverter2.ResolveAreaChain(this.leftOperand, context);
			if (area.IsError())
			{
				// An error area is not compared but repeated over the right operand's range size.
				// When CountRange returns exactly 4294967297 the result is a single
				// ArrayReference; any other count is split by RowsOf and ColumnsOf into the
				// broadcast dimensions.
				long size = this.rightOperand.CountRange(context, flags);
				if (size == 4294967297L)
				{
					return new ArrayReference(area, ValueKind6.Array, ValueKind4.Operator, false);
				}
				return new BroadcastArray(area, ValueKind6.Array, ValueKind4.Operator, ExpressionBase2.RowsOf(size), ExpressionBase2.ColumnsOf(size));
			}
			else if (area.IsCellReference())
			{
				// A single cell whose value is fixed at this point is read once and compiled as a
				// known left value.
				if (area.IsStaticAt(context, flags))
				{
					return this.CompileWithValue(area.GetTarget(context), context, flags);
				}
				// For a scalar right side, the reference is given a criterion built from this
				// operator's code (PeekByte) and the right value, so it can produce the result
				// itself. If GetOperand returns null, each cell of the area is instead compared
				// lazily through a DeferredOperand.
				Cursor2 right = this.rightOperand.CompileFormula(context, flags);
				if (right.IsScalar())
				{
					((ArgumentBase)right).IsReversed(true);
					FormulaValue2 value = right.GetElement(0, 0).GetTarget(context);
					right = ((ReferenceExpression)area).GetOperand(context, this.CreateCriterion(this.PeekByte(), value.GetTarget(context), context), 5);
					if (right != null)
					{
						return right;
					}
					return new CachedCellView(ValueKind6.Array, ValueKind4.Operator, area.CompileFormula(context, flags), new DeferredOperand(context, this, context.Row, context.Column, value), context);
				}
				// Two multi-valued sides are combined element by element, with BinaryEvaluator
				// applying this operator to each pair.
				return ArrayFormulaHelpers.Combine(ValueKind6.Array, ValueKind4.Operator, area.CompileFormula(context, flags), right, context, new BinaryEvaluator(context, this, context.Row, context.Column));
			}
		}
		// A scalar left side reduces the work to comparing one known value against the right side.
		if (left.IsScalar())
		{
			((ArgumentBase)left).IsReversed(true);
			return this.CompileWithValue(left.GetElement(0, 0).GetTarget(context), context, flags);
		}
		Cursor2 other = this.rightOperand.CompileFormula(context, flags);
		// A broadcastable right side has its first element repeated over the left side's row and
		// column counts.
		if (ArrayFormulaHelpers.IsBroadcastable(other))
		{
			((ArgumentBase)other).IsReversed(true);
			return new BroadcastArray(other.GetElement(0, 0), ValueKind6.Array, ValueKind4.Operator, left.Rows(), left.Columns());
		}
		// A scalar right side is kept as one value and compared against each left element through
		// a CachedCellView.
		if (other.IsScalar())
		{
			((ArgumentBase)other).IsReversed(true);
			return new CachedCellView(ValueKind6.Array, ValueKind4.Operator, left, new DeferredOperand(context, this, context.Row, context.Column, other.GetElement(0, 0)), context);
		}
		return ArrayFormulaHelpers.Combine(ValueKind6.Array, ValueKind4.Operator, left, other, context, new BinaryEvaluator(context, this, context.Row, context.Column));
	}

	/// <summary>
	/// Compiles this operator when the left side is the single known value. A right operand that is
	/// a reference is first resolved to its area, so an error area, an error value or a fixed
	/// single cell can be answered without per-cell evaluation.
	/// </summary>
	private Cursor2 CompileWithValue(FormulaValue2 value, EvalContext3 context, int flags)
	{
		Cursor2 right = this.rightOperand.CompileFormula(context, flags);
		if (right.Order() == ValueKind4.Reference)
		{
			FormulaValue2 area = ValueConverter2.ResolveAreaChain(this.rightOperand, context);
			if (area.IsError())
			{
				return new ArrayReference(area, ValueKind6.Array, ValueKind4.Operator, false);
			}
			// An error left value is broadcast over the area's size, using the same CountRange
			// rule as in CompileFormula.
			if (value.IsError())
			{
				long size = area.CountRange(context, flags);
				if (size == 4294967297L)
				{
					return new ArrayReference(value, ValueKind6.Array, ValueKind4.Operator, false);
				}
				return new BroadcastArray(value, ValueKind6.Array, ValueKind4.Operator, ExpressionBase2.RowsOf(size), ExpressionBase2.ColumnsOf(size));
			}
			else if (area.IsCellReference())
			{
				// A fixed cell gives a constant result from the two known values. Otherwise the
				// reference is offered a criterion from CreateCriterion, passed through Next() and
				// cast to CellAccumulator; a null answer falls through to the general paths below.
				if (area.IsStaticAt(context, flags))
				{
					return this.BuildConstantResult(value, area);
				}
				Cursor2 operand = ((ReferenceExpression)area).GetOperand(context, (CellAccumulator)this.CreateCriterion(this.PeekByte(), value.GetTarget(context), context).Next(), 5);
				if (operand != null)
				{
					return operand;
				}
			}
		}
		// When both sides are single values the result is constant; otherwise each right element
		// is paired with the fixed left value through CellStyleState inside a CachedCellView.
		if (right.IsScalar())
		{
			((ArgumentBase)right).IsReversed(true);
			return this.BuildConstantResult(value, right.GetElement(0, 0));
		}
		return new CachedCellView(ValueKind6.Array, ValueKind4.Operator, right, new CellStyleState(context, this, context.Row, context.Column, value), context);
	}

	/// <summary>
	/// Makes an operand-free copy via CloneEmpty, plugs in the two fixed values, applies flags 0
	/// and wraps the copy in an ArrayReference.
	/// </summary>
	private Cursor2 BuildConstantResult(FormulaValue2 left, FormulaValue2 right)
	{
		CriteriaExpression expression = (CriteriaExpression)this.CloneEmpty();
		expression.leftOperand = left;
		expression.rightOperand = right;
		expression.ApplyFlags(0);
		return new ArrayReference(expression, ValueKind6.Array, ValueKind4.Operator, false);
	}

	/// <summary>
	/// Each overload wraps one criterion value and this operator's code into the matching criterion
	/// class, with the loose flag taken from UsesLooseComparison; the text variants pass null
	/// settings.
	/// </summary>
	public CellAccumulator CreateCriterion(byte op, double number, EvalContext3 context)
	{
		return new CriteriaExpression.NumberCriteria(op, number, context.UsesLooseComparison());
	}

	public CellAccumulator CreateCriterion(byte op, StringValue2 text, EvalContext3 context)
	{
		return new CriteriaExpression.TextCriteria(op, text, null, context.UsesLooseComparison());
	}

	public CellAccumulator CreateCriterion(byte op, string text, EvalContext3 context)
	{
		return new CriteriaExpression.TextCriteria(op, text, null, context.UsesLooseComparison());
	}

	public CellAccumulator CreateCriterion(byte op, bool flag, EvalContext3 context)
	{
		return new CriteriaExpression.FlagCriteria(op, flag, context.UsesLooseComparison());
	}

	public CellAccumulator CreateCriterion(byte op, ErrorValue error, EvalContext3 context)
	{
		// Error criteria are represented by DateValue, which takes no loose flag.
		return new DateValue(op, error);
	}

	public CellAccumulator CreateCriterion(byte op, EvalContext3 context)
	{
		return new CriteriaExpression.BoolCriteria(op, context.UsesLooseComparison());
	}

	/// <summary>
	/// Dispatches on the runtime kind of the value to the same classes as the typed overloads; a
	/// kind outside the five listed yields null.
	/// </summary>
	public CellAccumulator CreateCriterion(byte op, FormulaValue2 value, EvalContext3 context)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.Double:
			return new CriteriaExpression.NumberCriteria(op, ((NumberValue)value).GetValue(), context.UsesLooseComparison());
		case ValueKind4.String:
			return new CriteriaExpression.TextCriteria(op, (StringValue2)value, null, context.UsesLooseComparison());
		case ValueKind4.Boolean:
			return new CriteriaExpression.FlagCriteria(op, ((BoolValue)value).IsTrue(), context.UsesLooseComparison());
		case ValueKind4.Error:
			return new DateValue(op, (ErrorValue)value);
		case ValueKind4.Null:
			return new CriteriaExpression.BoolCriteria(op, context.UsesLooseComparison());
		default:
			return null;
		}
	}

	/// <summary>
	/// Orders a value against a boolean criterion, returning -1, 0 or 1 for Accepts. Booleans sort
	/// FALSE below TRUE, so true against false gives 1 and false against true gives -1. Null
	/// behaves as FALSE, and errors always give 1. Text and numbers only rank in loose mode: text
	/// then equals FALSE and sits below TRUE, and a number goes through CompareWithOne for TRUE or
	/// CompareWithZero for FALSE. In strict mode both give -1.
	/// </summary>
	internal static int CompareValues(FormulaValue2 value, bool criterion, bool loose)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.String:
			if (loose)
			{
				if (criterion)
				{
					return -1;
				}
				return 0;
			}
			return -1;
		case ValueKind4.Double:
			if (loose)
			{
				if (criterion)
				{
					return ((NumberValue)value).CompareWithOne();
				}
				return ((NumberValue)value).CompareWithZero();
			}
			return -1;
		case ValueKind4.Boolean:
			if (((BoolValue)value).IsTrue())
			{
				if (!criterion)
				{
					return 1;
				}
				return 0;
			}
			if (!criterion)
			{
				return 0;
			}
			return -1;
		case ValueKind4.Null:
			if (!criterion)
			{
				return 0;
			}
			return -1;
		case ValueKind4.Error:
			return 1;
		}
		// Unlisted kinds are logged when logging is enabled and count as -1.
		if (ExceptionFormatter.ShouldLog())
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301438519) + value.GetValueKind().ToString());
		}
		return -1;
	}

	/// <summary>
	/// Equality form of the boolean comparison: true only for a boolean equal to the criterion, for
	/// null against FALSE, or in loose mode for text against FALSE or a number exactly 0.0 for
	/// FALSE and 1.0 for TRUE. Errors never match.
	/// </summary>
	internal static bool CompareValues(FormulaValue2 value, bool criterion, EvalContext3 context)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.String:
			return context.UsesLooseComparison() && !criterion;
		case ValueKind4.Boolean:
			return ((BoolValue)value).IsTrue() == criterion;
		case ValueKind4.Double:
			return context.UsesLooseComparison() && ((NumberValue)value).GetValue() == ((!criterion) ? 0.0 : 1.0);
		case ValueKind4.Null:
			return !criterion;
		case ValueKind4.Error:
			return false;
		}
		if (context.Settings.Options.Diagnostics.IsTracing)
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301438701) + value.GetValueKind().ToString());
		}
		return false;
	}

	/// <summary>
	/// Orders a value against a number. Numbers use NumberBase.Compare. Null counts as zero:
	/// against -3 it gives 1, against 0 it gives 0 and against 5 it gives -1. In loose mode text is
	/// ranked the same way as null, and a boolean becomes 1.0 or 0.0 before NumberBase.Compare; in
	/// strict mode both text and booleans give 1.
	/// </summary>
	internal static int CompareValues(FormulaValue2 value, double number, bool loose)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.Boolean:
			if (loose)
			{
				return NumberBase.Compare(((BoolValue)value).IsTrue() ? 1.0 : 0.0, number);
			}
			return 1;
		case ValueKind4.String:
			if (loose)
			{
				if (DoubleFormatter.IsZero(number))
				{
					return 0;
				}
				if (number < 0.0)
				{
					return 1;
				}
				return -1;
			}
			return 1;
		case ValueKind4.Double:
			return NumberBase.Compare(((NumberValue)value).GetValue(), number);
		case ValueKind4.Null:
			if (DoubleFormatter.IsZero(number))
			{
				return 0;
			}
			if (number < 0.0)
			{
				return 1;
			}
			return -1;
		}
		if (ExceptionFormatter.ShouldLog())
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301438612) + value.GetValueKind().ToString());
		}
		return -1;
	}

	/// <summary>
	/// Equality form of the number comparison. Numbers use DoubleMath.AlmostEqual and null matches
	/// a zero number. In loose mode, booleans match 1 or zero, and text matches only when the
	/// number lies strictly between -double.Epsilon and double.Epsilon, which leaves just zero
	/// because Epsilon is the smallest positive double.
	/// </summary>
	internal static bool CompareValues(FormulaValue2 value, double number, EvalContext3 context)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.Boolean:
			return context.UsesLooseComparison() && (((BoolValue)value).IsTrue() ? DoubleMath.AlmostEqual(1.0, number) : DoubleFormatter.IsZero(number));
		case ValueKind4.String:
			return context.UsesLooseComparison() && number < double.Epsilon && number > -double.Epsilon;
		case ValueKind4.Double:
			return DoubleMath.AlmostEqual(((NumberValue)value).GetValue(), number);
		case ValueKind4.Null:
			return DoubleFormatter.IsZero(number);
		case ValueKind4.Error:
			return false;
		}
		if (context.Settings.Options.Diagnostics.IsTracing)
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301437257) + value.GetValueKind().ToString());
		}
		return false;
	}

	/// <summary>
	/// Orders a value against an empty criterion; the bool argument carries the loose bit from
	/// BoolCriteria. Null and empty text give 0, as does any text in loose mode, while non-empty
	/// text in strict mode gives 1. Numbers use CompareWithZero, TRUE gives 1 and FALSE gives 0.
	/// Errors and other unlisted kinds are logged when enabled and give 1.
	/// </summary>
	internal static int CompareValues(FormulaValue2 value, bool criterion)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.String:
			if (!(((StringValue2)value).IsEmpty() || criterion))
			{
				return 1;
			}
			return 0;
		case ValueKind4.Double:
			return ((NumberValue)value).CompareWithZero();
		case ValueKind4.Boolean:
			if (((BoolValue)value).IsTrue())
			{
				return 1;
			}
			return 0;
		case ValueKind4.Null:
			return 0;
		}
		if (ExceptionFormatter.ShouldLog())
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301437311) + value.GetValueKind().ToString());
		}
		return 1;
	}

	/// <summary>
	/// Equality against an empty criterion: null, empty text, FALSE and a zero number match, and in
	/// loose mode any text matches; errors never match.
	/// </summary>
	internal static bool CompareValues(FormulaValue2 value, EvalContext3 context)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.String:
			return ((StringValue2)value).IsEmpty() || context.UsesLooseComparison();
		case ValueKind4.Boolean:
			return !((BoolValue)value).IsTrue();
		case ValueKind4.Double:
			return ((NumberValue)value).IsZero();
		case ValueKind4.Null:
			return true;
		case ValueKind4.Error:
			return false;
		}
		if (context.Settings.Options.Diagnostics.IsTracing)
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301437226) + value.GetValueKind().ToString());
		}
		return false;
	}

	/// <summary>
	/// Orders a value against a text criterion. Two strings compare by sort keys when both have
	/// one, and through the settings' TextComparer otherwise. In strict mode booleans rank above
	/// text (1) and numbers below it (-1); loose mode turns TRUE into 1 and FALSE into 0 and
	/// compares a number with zero. Null equals empty text, or any text in loose mode, and ranks -1
	/// otherwise.
	/// </summary>
	internal static int CompareValues(FormulaValue2 value, StringValue2 text, EvalContext3 context)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.Boolean:
			if (context.UsesLooseComparison())
			{
				if (((BoolValue)value).IsTrue())
				{
					return 1;
				}
				return 0;
			}
			return 1;
		case ValueKind4.Double:
			if (context.UsesLooseComparison())
			{
				return ((NumberValue)value).CompareWithZero();
			}
			return -1;
		case ValueKind4.String:
			if (((StringValue2)value).GetSortKey() != null && text.GetSortKey() != null)
			{
				return ((StringValue2)value).GetSortKey().CompareTo(text.GetSortKey());
			}
			return context.Settings.TextComparer.Compare(((StringValue2)value).GetText(), text.GetText(), true);
		case ValueKind4.Null:
			if (!text.IsEmpty() && !context.UsesLooseComparison())
			{
				return -1;
			}
			return 0;
		}
		if (context.Settings.Options.Diagnostics.IsTracing)
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301438532) + value.GetValueKind().ToString());
		}
		return -1;
	}

	/// <summary>
	/// Equality against a plain string: strings match when TextComparer returns 0; null matches the
	/// empty string, or anything in loose mode; in loose mode FALSE and numbers for which
	/// MatchesEmptyText holds also match.
	/// </summary>
	internal static bool CompareValues(FormulaValue2 value, string text, EvalContext3 context)
	{
		ValueKind4 kind = value.GetValueKind();
		switch (kind)
		{
		case ValueKind4.Boolean:
			return context.UsesLooseComparison() && !((BoolValue)value).IsTrue();
		case ValueKind4.Double:
			return context.UsesLooseComparison() && ((NumberValue)value).MatchesEmptyText();
		case ValueKind4.String:
			return context.Settings.TextComparer.Compare(text, ((StringValue2)value).GetText(), true) == 0;
		case ValueKind4.Null:
			return !(text != string.Empty) || context.UsesLooseComparison();
		case ValueKind4.Error:
			return false;
		}
		if (context.Settings.Options.Diagnostics.IsTracing)
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301438532) + value.GetValueKind().ToString());
		}
		return false;
	}

	/// <summary>
	/// Equality test against any criterion value: the same object always matches, and otherwise the
	/// criterion's kind picks one of the equality overloads. Two strings use sort keys when both
	/// have one and TextComparer otherwise, while a non-string value against text goes through the
	/// string overload. An error criterion never matches a different object.
	/// </summary>
	public static bool CompareValues(FormulaValue2 value, FormulaValue2 criterion, EvalContext3 context)
	{
		if (value == criterion)
		{
			return true;
		}
		ValueKind4 kind = criterion.GetValueKind();
		switch (kind)
		{
		case ValueKind4.Boolean:
			return CriteriaExpression.CompareValues(value, ((BoolValue)criterion).IsTrue(), context);
		case ValueKind4.Double:
			return CriteriaExpression.CompareValues(value, ((NumberValue)criterion).GetValue(), context);
		case ValueKind4.String:
		{
			if (value.IsString())
			{
				StringValue2 left = (StringValue2)value;
				StringValue2 right = (StringValue2)criterion;
				if (left.GetSortKey() != null && right.GetSortKey() != null)
				{
					return left.GetSortKey().CompareTo(right.GetSortKey()) == 0;
				}
				return context.Settings.TextComparer.Compare(left.GetText(), right.GetText(), true) == 0;
			}
			string text = ((StringValue2)criterion).GetText();
			return CriteriaExpression.CompareValues(value, text, context);
		}
		case ValueKind4.Null:
			return CriteriaExpression.CompareValues(value, context);
		case ValueKind4.Error:
			return false;
		}
		if (context.Settings.Options.Diagnostics.IsTracing)
		{
			ExceptionFormatter.LogMessage(StringTable.GetString(-301437406) + criterion.GetValueKind().ToString());
		}
		return false;
	}

	private sealed partial class NoneCriteria : CriteriaExpression
	{
		public NoneCriteria()
		{
		}
	}

	/// <summary>
	/// Criterion built for a null criterion value. Loose mode is stored as bit 16 in Flags (loose ?
	/// 16 : 0), and most members below branch on that bit.
	/// </summary>
	private sealed class BoolCriteria : BoolCriterionBase
	{
		internal BoolCriteria(byte op, bool loose) : base(op, loose ? 16 : 0)
		{
		}

		private BoolCriteria(byte op, CriteriaExpression.BoolCriteria source) : base(op, source)
		{
		}

		internal override CellAccumulator CloneWithFlags(byte op)
		{
			return new CriteriaExpression.BoolCriteria(op, this);
		}

		/// <summary>
		/// In strict mode the answer depends only on whether the operator code is 12 (negated for
		/// MatchesNotEqual); in loose mode it is what Accepts gives for a comparison of 0.
		/// </summary>
		public override bool MatchesEqual()
		{
			if ((this.Flags & 16) == 0)
			{
				return this.GetOperator() == 12;
			}
			return this.Accepts(0);
		}

		public override bool MatchesNotEqual()
		{
			if ((this.Flags & 16) == 0)
			{
				return this.GetOperator() != 12;
			}
			return !this.Accepts(0);
		}

		/// <summary>
		/// Returns a one-element array holding the empty string for strict criteria with operator
		/// code 11 or 10, and null otherwise; ZeroTextValues does the same for codes 14 or 13.
		/// </summary>
		public override string[] EmptyTextValues()
		{
			if ((this.Flags & 16) == 0)
			{
				byte op = this.GetOperator();
				if (op == 11 || op == 10)
				{
					return new string[]
					{
						string.Empty
					};
				}
			}
			return null;
		}

		public override string[] ZeroTextValues()
		{
			if ((this.Flags & 16) == 0)
			{
				byte op = this.GetOperator();
				if (op == 14 || op == 13)
				{
					return new string[]
					{
						string.Empty
					};
				}
			}
			return null;
		}

		/// <summary>
		/// new double[1] is an array holding a single 0.0; it is returned for operator code 11 here
		/// and for code 14 in ZeroNumericValues, whatever the loose bit.
		/// </summary>
		public override double[] OneNumericValues()
		{
			if (this.GetOperator() == 11)
			{
				return new double[1];
			}
			return null;
		}

		public override double[] ZeroNumericValues()
		{
			if (this.GetOperator() == 14)
			{
				return new double[1];
			}
			return null;
		}

		/// <summary>
		/// Converts the raw cell value with ConvertTextAwareValue and then runs the same comparison
		/// as EvaluateOperand.
		/// </summary>
		public override bool EvaluateObject(ValueKind5 kind, object value)
		{
			return this.Accepts(CriteriaExpression.CompareValues(ValueConverter2.ConvertTextAwareValue(kind, value), (this.Flags & 16) != 0));
		}

		public override bool EvaluateOperand(FormulaValue2 value)
		{
			return this.Accepts(CriteriaExpression.CompareValues(value, (this.Flags & 16) != 0));
		}
	}

	private sealed partial class ReferenceCriteria : CriteriaExpression
	{
		public ReferenceCriteria()
		{
		}
	}

	private sealed partial class BlankCriteria : CriteriaExpression
	{
		public BlankCriteria()
		{
		}
	}

	/// <summary>
	/// Criterion for a text value; loose mode sets bit 16 (1 &lt;&lt; 4) in Flags.
	/// </summary>
	private sealed class TextCriteria : CellCriteria
	{
		internal TextCriteria(byte op, string text, GlobalizationSettings settings, bool loose) : base(op, text, 0, settings, (loose ? 1 : 0) << 4)
		{
		}

		internal TextCriteria(byte op, StringValue2 text, GlobalizationSettings settings, bool loose) : base(op, text, 0, settings, (loose ? 1 : 0) << 4)
		{
		}

		private TextCriteria(byte op, CriteriaExpression.TextCriteria source) : base(op, source)
		{
		}

		internal override CellAccumulator CloneWithFlags(byte op)
		{
			return new CriteriaExpression.TextCriteria(op, this);
		}

		/// <summary>
		/// Only strict criteria can answer true here, and then only if Accepts(-1) holds (or fails,
		/// for MatchesNotGreater).
		/// </summary>
		public override bool MatchesGreater()
		{
			return (this.Flags & 16) == 0 && this.Accepts(-1);
		}

		public override bool MatchesNotGreater()
		{
			return (this.Flags & 16) == 0 && !this.Accepts(-1);
		}

		/// <summary>
		/// In loose mode, operator code 11 here and code 14 in ZeroNumericValues each yield a
		/// single 0.0.
		/// </summary>
		public override double[] OneNumericValues()
		{
			if ((this.Flags & 16) != 0 && this.GetOperator() == 11)
			{
				return new double[1];
			}
			return null;
		}

		public override double[] ZeroNumericValues()
		{
			if ((this.Flags & 16) != 0 && this.GetOperator() == 14)
			{
				return new double[1];
			}
			return null;
		}

		public override bool EvaluateObject(ValueKind5 kind, object value)
		{
			return this.EvaluateOperand(ValueConverter2.ConvertTextAwareValue(kind, value));
		}

		/// <summary>
		/// Follows the same ranking as CompareValues with a StringValue2: strict booleans rank 1
		/// and numbers -1, while loose booleans become 1 or 0 and numbers are compared with zero.
		/// Strings are matched by MatchesText. Null equals an empty pattern, or any pattern in
		/// loose mode, and ranks -1 otherwise. Unlisted kinds are logged and rejected without
		/// calling Accepts.
		/// </summary>
		public override bool EvaluateOperand(FormulaValue2 value)
		{
			ValueKind4 kind = value.GetValueKind();
			switch (kind)
			{
			case ValueKind4.Boolean:
				if ((this.Flags & 16) != 0)
				{
					if (((BoolValue)value).IsTrue())
					{
						return this.Accepts(1);
					}
					return this.Accepts(0);
				}
				return this.Accepts(1);
			case ValueKind4.Double:
				if ((this.Flags & 16) != 0)
				{
					return this.Accepts(((NumberValue)value).CompareWithZero());
				}
				return this.Accepts(-1);
			case ValueKind4.String:
				return this.MatchesText(value);
			case ValueKind4.Null:
				if (this.Pattern.Length < 1 || (this.Flags & 16) != 0)
				{
					return this.Accepts(0);
				}
				return this.Accepts(-1);
			}
			if (ExceptionFormatter.ShouldLog())
			{
				ExceptionFormatter.LogMessage(StringTable.GetString(-301438532) + value.GetValueKind().ToString());
			}
			return false;
		}
	}

	private sealed partial class DateCriteria : CriteriaExpression
	{
		public DateCriteria()
		{
		}
	}

	private sealed partial class AnyCriteria : CriteriaExpression
	{
		public AnyCriteria()
		{
		}
	}

	/// <summary>
	/// Criterion for a numeric value; loose mode sets bit 4096 (1 &lt;&lt; 12) in Flags.
	/// </summary>
	private sealed class NumberCriteria : NumberBase
	{
		internal NumberCriteria(byte op, double number, bool loose) : base(op, number, (loose ? 1 : 0) << 12)
		{
		}

		private NumberCriteria(byte op, CriteriaExpression.NumberCriteria source) : base(op, source)
		{
		}

		internal override CellAccumulator CloneWithFlags(byte op)
		{
			return new CriteriaExpression.NumberCriteria(op, this);
		}

		/// <summary>
		/// Gives the Accepts result that text gets against this number in CompareValues(value,
		/// number, loose): 1 in strict mode, and in loose mode 0 when IsZeroValue holds, 1 for a
		/// negative number and -1 for a positive one. For example, a loose criterion for -2 calls
		/// Accepts(1). MatchesNotEqual returns the negation.
		/// </summary>
		public override bool MatchesEqual()
		{
			if ((this.Flags & 4096) == 0)
			{
				return this.Accepts(1);
			}
			if (this.IsZeroValue())
			{
				return this.Accepts(0);
			}
			if (this.Number < 0.0)
			{
				return this.Accepts(1);
			}
			return this.Accepts(-1);
		}

		public override bool MatchesNotEqual()
		{
			if ((this.Flags & 4096) == 0)
			{
				return !this.Accepts(1);
			}
			if (this.IsZeroValue())
			{
				return !this.Accepts(0);
			}
			if (this.Number < 0.0)
			{
				return !this.Accepts(1);
			}
			return !this.Accepts(-1);
		}

		/// <summary>
		/// Both evaluation paths compare through CompareValues(value, Number, loose), with raw
		/// objects first converted by ConvertTextAwareValue.
		/// </summary>
		public override bool EvaluateObject(ValueKind5 kind, object value)
		{
			return this.Accepts(CriteriaExpression.CompareValues(ValueConverter2.ConvertTextAwareValue(kind, value), this.Number, (this.Flags & 4096) != 0));
		}

		public override bool EvaluateOperand(FormulaValue2 value)
		{
			return this.Accepts(CriteriaExpression.CompareValues(value, this.Number, (this.Flags & 4096) != 0));
		}
	}

	private sealed partial class ErrorCriteria : CriteriaExpression
	{
		public ErrorCriteria()
		{
		}
	}

	/// <summary>
	/// Criterion for a boolean value; loose mode sets bit 16 in the flags passed to BooleanType.
	/// </summary>
	private sealed class FlagCriteria : BooleanType
	{
		internal FlagCriteria(byte op, bool flag, bool loose) : base(op, flag, (loose ? 1 : 0) << 4)
		{
		}

		private FlagCriteria(byte op, CriteriaExpression.FlagCriteria source) : base(op, source)
		{
		}
	}
}
