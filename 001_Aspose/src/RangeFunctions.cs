/*
 * Evaluates spreadsheet lookup functions from argument arrays: searching the first column or row
 * of a table, returning 1-based positions, and returning values taken from a parallel result line.
 * Each entry point first resolves and checks its arguments. It then builds a CellAccumulator
 * criteria with StreamCipherFactory2 and runs one of the private search helpers over a Cursor2.
 * These helpers share one encoding: -2 means GetOperand gave no cursor, -1 means no match, and
 * BinarySearch returns a 1-based hit or a negated insertion point. Array-valued keys are handed to
 * LookupCall or ValueCall wrappers driven by a SearchStrategy. Cursors get IsReversed(true) once
 * they are no longer read.
 */
using System;
using System.Text;

internal sealed partial class RangeFunctions
{
	/// <summary>
	/// The private constructor stops code outside the class from creating instances, so the members
	/// are reached only as statics.
	/// </summary>
	private RangeFunctions()
	{
	}

	/// <summary>
	/// Searches column 0 (vertical) or row 0 of args[1] for args[0] and returns the element at the
	/// 1-based index in args[2], taken from the matched row or column. An optional args[3] chooses
	/// between sorted (binary) and unsorted (linear) search. Errors are checked in a fixed order:
	/// the key and table first, then whether a match was found, and only then the index.
	/// </summary>
	internal static FormulaValue2 LookupValue(FormulaValue2[] args, EvalContext3 context, bool vertical)
	{
		FormulaValue2 lookup = args[0];
		lookup = lookup.nql(context);
		if (lookup.nqn())
		{
			return lookup;
		}
		// String keys longer than 255 characters are rejected with agsc before the table is looked
		// at.
		if (lookup.nql() && ((StringValue2)lookup).bzic().Length > 255)
		{
			return ErrorValue.agsc;
		}
		// A key for which nqk() holds is replaced by NumberValue.aiug, so it is searched like an
		// ordinary number.
		if (lookup.nqk())
		{
			lookup = NumberValue.aiug;
		}
		FormulaValue2 table = args[1];
		if (table.uzr())
		{
			return ErrorValue.agrx;
		}
		if (table.nqn())
		{
			return table;
		}
		if ((int)table.nqj() == 0 && table.ngp() == (ValueKind6)32)
		{
			return ErrorValue.agrx;
		}
		// The area chain is resolved only when context.alwj is false; otherwise the table argument
		// is kept as it came in.
		if (!context.alwj)
		{
			table = ValueConverter2.ResolveAreaChain(table, context);
		}
		if (table.nqn())
		{
			return table;
		}
		if (table.ngp() == (ValueKind6)64 && table.nqh(context) != (ValueKind6)96)
		{
			return ErrorValue.agrx;
		}
		bool sorted = true;
		// String keys turn sorted search off when context.adrp.cjah() holds, even before the
		// optional fourth argument is read.
		if (lookup.nql() && context.adrp.cjah())
		{
			sorted = false;
		}
		int index = 0;
		ErrorValue indexError = null;
		ErrorValue sortedError = null;
		bool outOfRange = false;
		// The index argument is checked here, but its errors are only stored: most of them are
		// returned later, and which one wins depends on whether a match exists.
		FormulaValue2 indexArg = ValueConverter2.ResolveReferenceChain(args[2], context);
		if (indexArg.nqn())
		{
			indexError = (ErrorValue)indexArg;
		}
		else
		{
			// When a reference index evaluates to agrx it is turned into agsb and outOfRange is
			// set. That error is then reported only after a match is found; if nothing matches,
			// agrx is returned instead.
			if (indexArg.ajot())
			{
				indexArg = indexArg.nql(context);
				if (indexArg == ErrorValue.agrx)
				{
					indexArg = ErrorValue.agsb;
					outOfRange = true;
				}
			}
			else
			{
				indexArg = indexArg.nql(context);
			}
			if (indexArg.nqn())
			{
				indexError = (ErrorValue)indexArg;
			}
			else
			{
				NumberValue number = indexArg.nqj(context, (ConversionMode)15);
				if (number == null)
				{
					indexError = ErrorValue.agsc;
				}
				else
				{
					// Converts the 1-based index to 0-based, so 1 becomes 0 and 3 becomes 2; 0 or
					// a negative value ends up below zero and gives agsc after a match.
					index = number.aiuk() - 1;
				}
			}
		}
		// The fourth argument goes through CollectBooleans into a one-slot FlagSet2; a false value
		// turns sorted search off. A conversion error is kept in sortedError and returned after
		// the index errors.
		if (args.Length > 3)
		{
			FlagSet2 on = FlagSet2.ajss(1);
			sortedError = ValueConverter2.CollectBooleans(args, context, 3, on);
			if (sortedError == null && !on[0])
			{
				sorted = false;
			}
		}
		CellAccumulator criteria = null;
		// Fast path for unsorted search over a reference: FindInReference scans the first column
		// or row, shifted with OffsetColumns or OffsetRows by {0}. A result of -2 means no operand
		// cursor was available, so control falls through to the cursor path below, which reuses
		// this criteria.
		if (!sorted && table.ajot())
		{
			if (!outOfRange && indexError != null)
			{
				return indexError;
			}
			ReferenceExpression reference = (ReferenceExpression)table;
			criteria = new StreamCipherFactory2(2).CreateFromValue(11, lookup, context);
			int matched;
			if ((matched = RangeFunctions.FindInReference((ReferenceExpression)(vertical ? reference.OffsetColumns(new int[]
			{
				0
			}, context, ArrayFormulaHelpers.bqoc((ValueKind6)64)) : reference.OffsetRows(new int[]
			{
				0
			}, context, ArrayFormulaHelpers.bqoc((ValueKind6)64))), criteria, context, false)) != -2)
			{
				if (matched < 0)
				{
					return ErrorValue.agrx;
				}
				if (outOfRange)
				{
					return ErrorValue.agsb;
				}
				if (index < 0)
				{
					return ErrorValue.agsc;
				}
				if (vertical)
				{
					if (index < reference.GetArea().wtr())
					{
						// For vertical lookup the offset is {row, column} = {matched, index}; the
						// index must stay below GetArea().wtr().
						return reference.Offset(new int[]
						{
							matched,
							index
						}, context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
					}
					return ErrorValue.agsb;
				}
				if (index < reference.GetArea().wts())
				{
					// The horizontal case swaps the offset to {index, matched}, and the bound is
					// wts().
					return reference.Offset(new int[]
					{
						index,
						matched
					}, context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
				}
				return ErrorValue.agsb;
			}
		}
		// General path: the table is read through a Cursor2. A scalar cursor for which bqoc holds
		// returns its single element directly. A scalar that came from a table with ngp() equal to
		// (ValueKind6)64 gives agrx.
		Cursor2 values = table.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
		if (values.IsScalar())
		{
			if (ArrayFormulaHelpers.bqoc(values))
			{
				((ArgumentBase)values).IsReversed(true);
				return values.GetElement(0, 0);
			}
			if (table.ngp() == (ValueKind6)64)
			{
				((ArgumentBase)values).IsReversed(true);
				return ErrorValue.agrx;
			}
		}
		if (!outOfRange && indexError != null)
		{
			return indexError;
		}
		if (sortedError != null)
		{
			return sortedError;
		}
		// Only the first column (vertical) or first row is searched; the index then picks the
		// column or row that the result is read from.
		Cursor2 line = vertical ? values.Column(0) : values.Row(0);
		int position;
		if (sorted)
		{
			// Sorted search asks BinarySearch for the last equal entry. A hit p (1-based) becomes
			// p-1. A miss -k becomes k-1, the last entry on the lower side; for example -3 gives
			// position 2. A result of 0 means every entry compared high, so it becomes -1, which
			// means not found.
			criteria = new StreamCipherFactory2(0).CreateFromValue(11, lookup, context);
			if ((position = RangeFunctions.BinarySearch(criteria, line, context, true, true, true)) < 0)
			{
				position = -position - 1;
			}
			else if (position == 0)
			{
				position = -1;
			}
			else
			{
				position--;
			}
		}
		else
		{
			// Unsorted search uses a StreamCipherFactory2(2) criteria with FindExact; the criteria
			// built for the fast path is kept if there is one.
			if (criteria == null)
			{
				criteria = new StreamCipherFactory2(2).CreateFromValue(11, lookup, context);
			}
			position = RangeFunctions.FindExact(criteria, line, context);
		}
		((ArgumentBase)values).IsReversed(true);
		((ArgumentBase)line).IsReversed(true);
		// Not-found is checked before outOfRange and the index sign, so a missing key wins over a
		// bad index.
		if (position < 0)
		{
			return ErrorValue.agrx;
		}
		if (outOfRange)
		{
			return ErrorValue.agsb;
		}
		if (index < 0)
		{
			return ErrorValue.agsc;
		}
		if (vertical)
		{
			// The result is read from the matched row at the 0-based column index, bounded by the
			// cursor's Columns() rather than the area.
			if (index < values.Columns())
			{
				return values.GetElement(position, index);
			}
			return ErrorValue.agsb;
		}
		else
		{
			if (index < values.Rows())
			{
				return values.GetElement(index, position);
			}
			return ErrorValue.agsb;
		}
	}

	/// <summary>
	/// Returns the 1-based position of args[0] inside the one-line range args[1]. An optional
	/// args[2] sets the match type: positive gives 1 (ascending, binary), zero gives 0 (exact,
	/// linear), and negative gives -1 (descending scan).
	/// </summary>
	internal static FormulaValue2 MatchPosition(FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 lookup = args[0].nql(context);
		if (lookup.nqn())
		{
			return lookup;
		}
		if (lookup.nql() && ((StringValue2)lookup).bzic().Length > 255)
		{
			return ErrorValue.agsc;
		}
		if (lookup.nqk())
		{
			lookup = NumberValue.aiug;
		}
		FormulaValue2 source = args[1];
		if (source.nqn())
		{
			return source;
		}
		// A range for which zja() or nqk() holds, or one of kind 0 whose ngp() is (ValueKind6)32,
		// cannot be searched and gives agrx.
		if (source.zja() || source.nqk() || ((int)source.nqj() == 0 && source.ngp() == (ValueKind6)32))
		{
			return ErrorValue.agrx;
		}
		Cursor2 values = source.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
		// A cursor for which bqoc holds stands for a single value; its first element is returned.
		// agrx is returned instead when the source is a reference or its ngp() is (ValueKind6)96.
		if (ArrayFormulaHelpers.bqoc(values))
		{
			((ArgumentBase)values).IsReversed(true);
			if (source.ajot() || source.ngp() == (ValueKind6)96)
			{
				return ErrorValue.agrx;
			}
			FormulaValue2 first = values.GetElement(0, 0);
			// When the first element is agsc from an ajou() source whose ngp() is 32, the chain of
			// ForwardingExpression wrappers is followed. Code 16 anywhere gives agrx, code 21 goes
			// one level deeper, and any other code or a non-ajou() inner value gives agsc.
			if (first == ErrorValue.agsc && source.ajou() && source.ngp() == (ValueKind6)32)
			{
				int code = source.ngo();
				if (code == 16)
				{
					return ErrorValue.agrx;
				}
				if (code != 21)
				{
					return ErrorValue.agsc;
				}
				do
				{
					source = ((ForwardingExpression)source).GetInner();
					if (!source.ajou())
					{
						return ErrorValue.agsc;
					}
					code = source.ngo();
					if (code == 16)
					{
						return ErrorValue.agrx;
					}
				}
				while (code == 21);
				return ErrorValue.agsc;
			}
			// SafeResolveReference is applied here only so that a source resolving to a reference
			// is reported as agrx instead of returning the element.
			source = ValueConverter2.SafeResolveReference(source, context);
			if (source.ajot())
			{
				return ErrorValue.agrx;
			}
			return first;
		}
		// Outside the context.alwj mode, a cursor with Layout() equal to (ValueKind6)64 needs
		// source.nqm(context) to hold, or the result is agrx.
		if (!context.alwj && values.Layout() == (ValueKind6)64)
		{
			if (!source.nqm(context))
			{
				return ErrorValue.agrx;
			}
		}
		if (values.Order() == ValueKind4.Reference)
		{
			source = ValueConverter2.ResolveReferenceChain(source, context);
		}
		// The match type defaults to 1. Only the sign of the number is used, so 0.5 gives 1, -3
		// gives -1 and 0 gives 0. A conversion error sets -2, and the vector path later returns
		// that error.
		int matchType = 1;
		ErrorValue typeError = null;
		if (args.Length > 2)
		{
			double[] numbers = new double[1];
			typeError = ValueConverter2.CollectNumbers(args, context, 2, numbers, (ConversionMode)15);
			if (typeError != null)
			{
				matchType = -2;
			}
			else if (numbers[0] > 0.0)
			{
				matchType = 1;
			}
			else if (numbers[0] < 0.0)
			{
				matchType = -1;
			}
			else
			{
				matchType = 0;
			}
		}
		CellAccumulator criteria = null;
		// For exact match over a reference whose area satisfies wtp() or wtq(), FindInReference
		// can answer without a cursor walk. Its 0-based hit is returned as hit+1; -2 falls back to
		// the cursor path.
		if (matchType == 0 && source.ajot())
		{
			ReferenceExpression reference = (ReferenceExpression)source;
			if (!reference.GetArea().wtp() && !reference.GetArea().wtq())
			{
				return ErrorValue.agrx;
			}
			criteria = new StreamCipherFactory2(2).CreateFromValue(11, lookup, context);
			int found;
			if ((found = RangeFunctions.FindInReference(reference, criteria, context, false)) != -2)
			{
				if (found < 0)
				{
					return ErrorValue.agrx;
				}
				return new NumberValue(found + 1);
			}
		}
		// A single-cell range is compared directly. The kinds must agree. Exact or equal gives
		// NumberValue.aiuh. For match type 1 a negative comparison also matches; for -1 a positive
		// one does. Anything else gives agrx.
		if (values.IsScalar())
		{
			((ArgumentBase)values).IsReversed(true);
			if (ArrayFormulaHelpers.bqoc(values))
			{
				return values.GetElement(0, 0);
			}
			if (source.ngp() == (ValueKind6)64)
			{
				return ErrorValue.agrx;
			}
			FormulaValue2 single = values.GetElement(0, 0).nql(context);
			if (single.nqn())
			{
				return single;
			}
			if (single.nqj() != lookup.nqj())
			{
				return ErrorValue.agrx;
			}
			if (matchType != 0)
			{
				criteria = new StreamCipherFactory2(0).CreateFromValue(11, lookup, context);
			}
			else if (criteria == null)
			{
				criteria = new StreamCipherFactory2(2).CreateFromValue(11, lookup, context);
			}
			int comparison;
			if ((comparison = criteria.rxh(single)) == 0 || (matchType != 0 && comparison < 0 != matchType < 0))
			{
				return NumberValue.aiuh;
			}
			return ErrorValue.agrx;
		}
		else
		{
			// Only a single row or column can be searched; a two-dimensional cursor gives agrx.
			if (!values.IsColumnVector() && !values.IsRowVector())
			{
				((ArgumentBase)values).IsReversed(true);
				return ErrorValue.agrx;
			}
			int position;
			if (matchType == -2)
			{
				return typeError;
			}
			if (matchType == 0)
			{
				if (criteria == null)
				{
					criteria = new StreamCipherFactory2(2).CreateFromValue(11, lookup, context);
				}
				position = RangeFunctions.FindExact(criteria, values, context);
			}
			else
			{
				// Inexact types use a StreamCipherFactory2(0) criteria. Type -1 scans for a
				// descending order with FindInDescending. Type 1 uses BinarySearch, whose result
				// is mapped exactly as in LookupValue.
				criteria = new StreamCipherFactory2(0).CreateFromValue(11, lookup, context);
				if (matchType < 0)
				{
					position = RangeFunctions.FindInDescending(criteria, values, context);
				}
				else if ((position = RangeFunctions.BinarySearch(criteria, values, context, true, true, true)) < 0)
				{
					position = -position - 1;
				}
				else if (position == 0)
				{
					position = -1;
				}
				else
				{
					position--;
				}
			}
			((ArgumentBase)values).IsReversed(true);
			if (position < 0)
			{
				return ErrorValue.agrx;
			}
			return new NumberValue(position + 1);
		}
	}

	/// <summary>
	/// Searches a lookup vector with BinarySearch and returns the value at the same position from a
	/// result vector. The result vector is either args[2] or, when there are only two arguments,
	/// the last row or column of args[1].
	/// </summary>
	internal static FormulaValue2 ApproximateMatch(FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 lookup = args[0].nql(context);
		if (lookup.nqn())
		{
			return lookup;
		}
		if (lookup.nql() && ((StringValue2)lookup).bzic().Length > 255)
		{
			return ErrorValue.agsc;
		}
		if (lookup.nqk())
		{
			lookup = NumberValue.aiug;
		}
		FormulaValue2 lookupVector = args[1];
		if (lookupVector.nqk())
		{
			return ErrorValue.agrx;
		}
		if ((int)lookupVector.nqj() == 0 && lookupVector.ngp() == (ValueKind6)32)
		{
			return ErrorValue.agrx;
		}
		FormulaValue2 resultVector = null;
		// TrimLookupVector cuts a reference down to its first line. With only two arguments it
		// also reports the last line in lastLine[0]. When args[1] is not a reference, lastLine[0]
		// stays null, and the result is later read from the last column or row of the cursor.
		if (args.Length > 2)
		{
			lookupVector = RangeFunctions.TrimLookupVector(lookupVector, null, context);
		}
		else
		{
			FormulaValue2[] lastLine = new FormulaValue2[1];
			lookupVector = RangeFunctions.TrimLookupVector(lookupVector, lastLine, context);
			resultVector = lastLine[0];
		}
		if (lookupVector.nqn())
		{
			return lookupVector;
		}
		Cursor2 values = lookupVector.nql(context.alwx(), ArrayFormulaHelpers.bqoc((ValueKind6)64));
		if (ArrayFormulaHelpers.bqoc(values))
		{
			((ArgumentBase)values).IsReversed(true);
			return values.GetElement(0, 0);
		}
		int rowCount = values.Rows();
		int columnCount = values.Columns();
		bool byRows;
		int length;
		// Orientation comes from the shape: a range with no more columns than rows is searched
		// down column 0, and a wider one along row 0. For example, 5x2 gives byRows with length 5,
		// 1x4 gives columns with length 4, and a square range goes by rows.
		if (columnCount <= rowCount)
		{
			byRows = true;
			length = rowCount;
		}
		else
		{
			byRows = false;
			length = columnCount;
		}
		bool resultByRows = byRows;
		if (args.Length > 2)
		{
			// With an explicit result vector, length is reset to -1 and then taken from that
			// vector, so the bound check below uses the result's size.
			length = -1;
			resultVector = args[2];
			if (resultVector.nqk())
			{
				return ErrorValue.agsc;
			}
			if (resultVector.nqh(context) == (ValueKind6)32)
			{
				FormulaValue2 calculated = resultVector.ziu(context);
				if (calculated.ajot())
				{
					resultVector = calculated;
					// A reference result with more than one unit in both wts() and wtr() is
					// two-dimensional and gives agrx. A result shorter than the lookup line is
					// stretched from its start to the lookup length. For example, a length-3
					// result against a length-5 lookup grows to 5.
					CellRange area = ((ReferenceExpression)resultVector).GetArea();
					length = area.wts();
					if (length > 1)
					{
						if (area.wtr() > 1)
						{
							((ArgumentBase)values).IsReversed(true);
							return ErrorValue.agrx;
						}
						resultByRows = true;
						if (length < (byRows ? rowCount : columnCount))
						{
							length = (byRows ? rowCount : columnCount);
							area = area.wsw(area.wtb(), area.wtc(), area.wtb() + length - 1, area.wth());
							resultVector = new ReferenceExpression(resultVector.ngp(), area);
						}
					}
					else
					{
						length = area.wtr();
						resultByRows = false;
						if (area.wtr() < (byRows ? rowCount : columnCount))
						{
							length = (byRows ? rowCount : columnCount);
							// When stretching along the other direction, the end is clipped with
							// Math.Min against context.alwv.abaz().
							area = area.wsw(area.wtb(), area.wtc(), area.wtg(), Math.Min(context.alwv.abaz(), area.wtc() + length - 1));
							resultVector = new ReferenceExpression(resultVector.ngp(), area);
						}
					}
				}
			}
			if (length < 0)
			{
				// A result that is not a reference takes its extent from the long returned by nqn,
				// split with ajor and ajos. If both parts exceed one, the result is
				// two-dimensional and gives agrx.
				long size = resultVector.nqn(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
				length = ExpressionBase2.ajor(size);
				if (length > 1)
				{
					if (ExpressionBase2.ajos(size) > 1)
					{
						((ArgumentBase)values).IsReversed(true);
						return ErrorValue.agrx;
					}
					resultByRows = true;
				}
				else
				{
					resultByRows = false;
					length = ExpressionBase2.ajos(size);
				}
			}
		}
		// The lookup criteria here comes from StreamCipherFactory2(4). A BinarySearch result of 0
		// means no entry qualifies. A hit p becomes p-1 and a miss -k becomes k-1; for example -3
		// gives position 2.
		int position = RangeFunctions.BinarySearch(new StreamCipherFactory2(4).CreateFromValue(11, lookup, context), byRows ? values.Column(0) : values.Row(0), context, true, true, true);
		((ArgumentBase)values).IsReversed(true);
		if (position == 0)
		{
			return ErrorValue.agrx;
		}
		if (position < 0)
		{
			position = -position - 1;
		}
		else
		{
			position--;
		}
		// The position must also fit the result vector, so a result shorter than the match
		// position gives agrx.
		if (position >= length)
		{
			return ErrorValue.agrx;
		}
		FormulaValue2 result;
		if (resultVector != null)
		{
			if (resultByRows)
			{
				int[] validators = new int[]
				{
					position,
					0
				};
				result = resultVector.nqj(validators, context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			}
			else
			{
				int[] validators = new int[]
				{
					0,
					position
				};
				result = resultVector.nqj(validators, context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			}
		}
		else if (byRows)
		{
			result = values.GetElement(position, columnCount - 1);
		}
		else
		{
			result = values.GetElement(rowCount - 1, position);
		}
		return result;
	}

	/// <summary>
	/// Looks up one key or an array of keys in a search line and returns the matching part of a
	/// return range. It takes an optional not-found value (args[3]), match mode (args[4]) and
	/// search mode (args[5]). When keepReference survives the checks, a single key yields an offset
	/// reference into the return range instead of a value.
	/// </summary>
	internal static FormulaValue2 OffsetLookup(FormulaValue2[] args, EvalContext3 context, bool keepReference)
	{
		FormulaValue2 current = args[0];
		Cursor2 lookupValues = current.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
		// A scalar key, or any key when context.alwk is false, takes the single-value path.
		// Otherwise keepReference is cleared, because array keys produce array results through
		// LookupCall.
		if (lookupValues.IsScalar() || !context.alwk)
		{
			if (ArrayFormulaHelpers.bqoc(lookupValues))
			{
				((ArgumentBase)lookupValues).IsReversed(true);
				return lookupValues.GetElement(0, 0);
			}
			if (keepReference && current.ngp() == (ValueKind6)96)
			{
				keepReference = false;
			}
			current = lookupValues.GetElement(0, 0);
			if (current.nqn())
			{
				return current;
			}
			// A first element is re-evaluated and wrapped again, keeping the original layout,
			// order and contiguity, unless it satisfies zja() and the cursor is scalar.
			if (!current.zja() || !lookupValues.IsScalar())
			{
				current = current.nql(context);
				if (current.nqn())
				{
					return current;
				}
				lookupValues = new ArrayReference(current, lookupValues.Layout(), lookupValues.Order(), lookupValues.IsContiguous());
			}
		}
		else
		{
			keepReference = false;
		}
		current = ValueConverter2.ResolveAreaChain(args[1], context);
		if (current.nqn())
		{
			return RangeFunctions.Broadcast(lookupValues, current, context);
		}
		Cursor2 searchValues;
		ReferenceExpression searchReference;
		int length;
		bool byRows;
		// For a reference search range, more than one unit in wts() means searching by rows, and
		// then the area must satisfy wtq(). Otherwise length becomes -1 and the call fails below.
		// A single-unit range is searched along its wtr() extent.
		if (current.ajot())
		{
			searchReference = (ReferenceExpression)current;
			searchValues = null;
			length = searchReference.GetArea().wts();
			if (length > 1)
			{
				if (!searchReference.GetArea().wtq())
				{
					length = -1;
				}
				byRows = true;
			}
			else
			{
				length = searchReference.GetArea().wtr();
				byRows = false;
			}
		}
		else
		{
			searchReference = null;
			searchValues = current.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			if (RangeFunctions.IsSingleError(searchValues))
			{
				((ArgumentBase)searchValues).IsReversed(true);
				return RangeFunctions.Broadcast(lookupValues, searchValues.GetElement(0, 0), context);
			}
			// For a cursor, more than one row means searching by rows and needs IsRowVector();
			// otherwise the search runs along the columns.
			length = searchValues.Rows();
			if (length > 1)
			{
				if (!searchValues.IsRowVector())
				{
					length = -1;
				}
				byRows = true;
			}
			else
			{
				length = searchValues.Columns();
				byRows = false;
			}
		}
		current = args[2];
		ReferenceExpression returnReference = null;
		// keepReference also needs args[2] to resolve to a reference; any other value clears it,
		// and values are returned instead.
		if (keepReference)
		{
			current = ValueConverter2.ResolveAreaChain(args[2], context);
			if (current.ajot())
			{
				returnReference = (ReferenceExpression)current;
			}
			else
			{
				keepReference = false;
			}
		}
		Cursor2 returnValues = current.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
		if (RangeFunctions.IsSingleError(returnValues))
		{
			if (searchValues != null)
			{
				((ArgumentBase)searchValues).IsReversed(true);
			}
			((ArgumentBase)returnValues).IsReversed(true);
			return RangeFunctions.Broadcast(lookupValues, returnValues.GetElement(0, 0), context);
		}
		// The return range must match the search line's length along the search direction. For
		// example, 5 search rows against 4 return rows gives agsc for every key.
		if (length < 0 || (byRows && returnValues.Rows() != length) || (!byRows && returnValues.Columns() != length))
		{
			if (searchValues != null)
			{
				((ArgumentBase)searchValues).IsReversed(true);
			}
			((ArgumentBase)returnValues).IsReversed(true);
			return RangeFunctions.Broadcast(lookupValues, ErrorValue.agsc, context);
		}
		FormulaValue2 notFound = ErrorValue.agrx;
		int matchMode = 0;
		int searchMode = 1;
		if (args.Length > 3)
		{
			current = args[3];
			if (!current.nqk())
			{
				// The not-found value replaces agrx for misses. A non-scalar value of reference
				// order is refused and gives agsc; otherwise its first element is used.
				Cursor2 notFoundValues = current.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
				if (!notFoundValues.IsScalar() && notFoundValues.Order() == ValueKind4.Reference)
				{
					notFound = ErrorValue.agsc;
				}
				else
				{
					notFound = notFoundValues.GetElement(0, 0);
				}
				((ArgumentBase)notFoundValues).IsReversed(true);
			}
			if (args.Length > 4)
			{
				current = args[4];
				if (!current.nqk())
				{
					current = current.nql(context);
					if (!current.nqn())
					{
						NumberValue number = current.nqj(context, (ConversionMode)15);
						if (number == null)
						{
							current = ErrorValue.agsc;
						}
						else
						{
							double value = number.aiuj();
							if (DoubleFormatter.stu(value))
							{
								matchMode = 0;
							}
							else
							{
								// The cast truncates toward zero, and the decrement for negative
								// non-integers turns this into floor. So -0.5 gives -1 and 2.7
								// gives 2. When DoubleFormatter.stu holds, the mode is 0. Only -1
								// to 2 are accepted.
								matchMode = (int)value;
								if (value < 0.0 && (double)matchMode > value)
								{
									matchMode--;
								}
							}
							if (matchMode < -1 || matchMode > 2)
							{
								current = ErrorValue.agsc;
							}
						}
					}
					// A bad match mode gives that error as a scalar result, or as an ArrayRange of
					// it shaped like the key array.
					if (current.nqn())
					{
						((ArgumentBase)lookupValues).IsReversed(true);
						if (searchValues != null)
						{
							((ArgumentBase)searchValues).IsReversed(true);
						}
						((ArgumentBase)returnValues).IsReversed(true);
						if (lookupValues.IsScalar())
						{
							return current;
						}
						return new ArrayRange(current, lookupValues.Rows(), lookupValues.Columns(), (ValueKind6)96, ValueKind4.Function, false);
					}
				}
				if (args.Length > 5)
				{
					current = args[5];
					if (!current.nqk())
					{
						current = current.nql(context);
						if (!current.nqn())
						{
							NumberValue number = current.nqj(context, (ConversionMode)15);
							if (number == null)
							{
								current = ErrorValue.agsc;
							}
							else
							{
								double value = number.aiuj();
								if (DoubleFormatter.stu(value))
								{
									searchMode = 0;
								}
								else
								{
									// The search mode is floored the same way. It must be -2, -1,
									// 1 or 2; 0 and values beyond ±2 give agsc.
									searchMode = (int)value;
									if (value < 0.0 && (double)searchMode > value)
									{
										searchMode--;
									}
								}
								if (searchMode > 2 || searchMode < -2 || searchMode == 0)
								{
									current = ErrorValue.agsc;
								}
							}
						}
						if (current.nqn())
						{
							((ArgumentBase)lookupValues).IsReversed(true);
							if (searchValues != null)
							{
								((ArgumentBase)searchValues).IsReversed(true);
							}
							((ArgumentBase)returnValues).IsReversed(true);
							if (lookupValues.IsScalar())
							{
								return current;
							}
							return new ArrayRange(current, lookupValues.Rows(), lookupValues.Columns(), (ValueKind6)96, ValueKind4.Function, false);
						}
						// Search modes ±2 need a cursor, so a reference search range is read
						// through GetReference here. That makes the IndexedSearch branch below be
						// chosen.
						if (searchMode != 1 && searchMode != -1 && searchValues == null)
						{
							searchValues = searchReference.GetReference(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
						}
					}
				}
			}
		}
		RangeFunctions.SearchStrategy strategy;
		if (searchValues != null)
		{
			strategy = new RangeFunctions.IndexedSearch(context, matchMode, searchMode, searchValues);
		}
		else
		{
			// Without a cursor, ArraySearch searches the reference itself. Its reverse flag is set
			// only for search mode -1.
			strategy = new RangeFunctions.ArraySearch(context, matchMode, searchMode == -1, searchReference, keepReference || lookupValues.IsScalar());
		}
		if (keepReference || lookupValues.IsScalar())
		{
			FormulaValue2 key = lookupValues.GetElement(0, 0).nql(context);
			((ArgumentBase)lookupValues).IsReversed(true);
			((ArgumentBase)returnValues).IsReversed(true);
			// When nqk() holds for the key, the strategy's aqqt() is used instead of FindPosition.
			// Reset is called after the single search.
			int position = key.nqk() ? strategy.aqqt() : strategy.FindPosition(key);
			strategy.Reset();
			if (position < 0)
			{
				return notFound;
			}
			if (keepReference)
			{
				int[] offsets = new int[]
				{
					position
				};
				if (byRows)
				{
					// The 0-based position becomes a one-element offset along the search direction
					// of the return reference.
					return returnReference.OffsetRows(offsets, context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
				}
				return returnReference.OffsetColumns(offsets, context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			}
			else if (byRows)
			{
				if (returnValues.IsRowVector())
				{
					// A return range that is itself a single line gives one element. Otherwise the
					// matching slice across the return range is wrapped in an ArrayWrapper.
					return returnValues.ElementAt(position);
				}
				return new ArrayWrapper(returnValues.RowRangeWith(position, 0, returnValues.Columns(), (ValueKind6)96, ValueKind4.Function));
			}
			else
			{
				if (returnValues.IsColumnVector())
				{
					return returnValues.ElementAt(position);
				}
				return new ArrayWrapper(returnValues.ColumnRangeWith(position, 0, returnValues.Rows(), (ValueKind6)96, ValueKind4.Function));
			}
		}
		else
		{
			// For array keys, a two-dimensional return range is narrowed to its first slice before
			// LookupCall pairs each key with the strategy.
			if (byRows)
			{
				if (!returnValues.IsRowVector())
				{
					returnValues = returnValues.ColumnRangeWith(0, 0, returnValues.Rows(), (ValueKind6)96, ValueKind4.Function);
				}
			}
			else if (!returnValues.IsColumnVector())
			{
				returnValues = returnValues.RowRangeWith(0, 0, returnValues.Columns(), (ValueKind6)96, ValueKind4.Function);
			}
			return ArrayWrapper.Create(new RangeFunctions.LookupCall(lookupValues, returnValues, notFound, strategy));
		}
	}

	/// <summary>
	/// Returns the 1-based position of each key in a one-line search range. It uses the same match
	/// and search modes as OffsetLookup, but has no return range or not-found argument, so misses
	/// give agrx.
	/// </summary>
	internal static FormulaValue2 MatchRange(FormulaValue2[] args, EvalContext3 context)
	{
		FormulaValue2 current = args[0];
		Cursor2 lookupValues = current.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
		if (lookupValues.IsScalar())
		{
			((ArgumentBase)lookupValues).IsReversed(true);
			current = lookupValues.GetElement(0, 0);
			FormulaValue2 resolved = current.nql(context);
			if (resolved.nqn())
			{
				return resolved;
			}
			// When evaluating the scalar key changes it, the key cursor is rebuilt around the
			// evaluated value, so later reads see it.
			if (resolved != current)
			{
				lookupValues = new ArrayReference(resolved, (ValueKind6)64, ValueKind4.Function, false);
			}
		}
		current = ValueConverter2.ResolveAreaChain(args[1], context);
		if (current.nqn())
		{
			return RangeFunctions.Broadcast(lookupValues, current, context);
		}
		ReferenceExpression searchReference;
		Cursor2 searchValues;
		if (current.ajot())
		{
			searchReference = (ReferenceExpression)current;
			searchValues = null;
			// A reference range must satisfy wtp() or wtq(). Otherwise each key gets agsc.
			if (!searchReference.GetArea().wtp() && !searchReference.GetArea().wtq())
			{
				if (lookupValues.IsScalar())
				{
					return ErrorValue.agsc;
				}
				return new ArrayRange(ErrorValue.agsc, lookupValues.Rows(), lookupValues.Columns(), (ValueKind6)96, ValueKind4.Function, false);
			}
		}
		else
		{
			searchReference = null;
			searchValues = current.nql(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
			// A scalar search cursor whose Order() is Error is returned directly; a
			// two-dimensional cursor gives agsc.
			if (searchValues.IsScalar() && searchValues.Order() == ValueKind4.Error)
			{
				((ArgumentBase)searchValues).IsReversed(true);
				return searchValues.GetElement(0, 0);
			}
			if (!searchValues.IsColumnVector() && !searchValues.IsRowVector())
			{
				((ArgumentBase)searchValues).IsReversed(true);
				return ErrorValue.agsc;
			}
		}
		int matchMode = 0;
		int searchMode = 1;
		if (args.Length > 2)
		{
			current = args[2];
			if (!current.nqk())
			{
				current = current.nql(context);
				if (!current.nqn())
				{
					NumberValue number = current.nqj(context, (ConversionMode)15);
					if (number == null)
					{
						current = ErrorValue.agsc;
					}
					else
					{
						double value = number.aiuj();
						if (DoubleFormatter.stu(value))
						{
							matchMode = 0;
						}
						else
						{
							matchMode = (int)value;
							if (value < 0.0 && (double)matchMode > value)
							{
								matchMode--;
							}
						}
						if (matchMode < -1 || matchMode > 2)
						{
							current = ErrorValue.agsc;
						}
					}
				}
				if (current.nqn())
				{
					if (searchValues != null)
					{
						((ArgumentBase)searchValues).IsReversed(true);
					}
					return RangeFunctions.Broadcast(lookupValues, current, context);
				}
			}
			if (args.Length > 3)
			{
				current = args[3];
				if (!current.nqk())
				{
					current = current.nql(context);
					if (!current.nqn())
					{
						NumberValue number = current.nqj(context, (ConversionMode)15);
						if (number == null)
						{
							current = ErrorValue.agsc;
						}
						else
						{
							double value = number.aiuj();
							if (DoubleFormatter.stu(value))
							{
								searchMode = 0;
							}
							else
							{
								searchMode = (int)value;
								if (value < 0.0 && (double)searchMode > value)
								{
									searchMode--;
								}
							}
							if (searchMode > 2 || searchMode < -2 || searchMode == 0)
							{
								current = ErrorValue.agsc;
							}
						}
					}
					if (current.nqn())
					{
						if (searchValues != null)
						{
							((ArgumentBase)searchValues).IsReversed(true);
						}
						return RangeFunctions.Broadcast(lookupValues, current, context);
					}
					if (searchMode != 1 && searchMode != -1 && searchValues == null)
					{
						searchValues = searchReference.GetReference(context, ArrayFormulaHelpers.bqoc((ValueKind6)64));
					}
				}
			}
		}
		RangeFunctions.SearchStrategy strategy;
		if (searchValues != null)
		{
			strategy = new RangeFunctions.IndexedSearch(context, matchMode, searchMode, searchValues);
		}
		else
		{
			strategy = new RangeFunctions.ArraySearch(context, matchMode, searchMode == -1, searchReference, lookupValues.IsScalar());
		}
		if (lookupValues.IsScalar())
		{
			FormulaValue2 key = lookupValues.GetElement(0, 0).nql(context);
			((ArgumentBase)lookupValues).IsReversed(true);
			// As in OffsetLookup, a key for which nqk() holds goes to aqqt() instead of
			// FindPosition. The 0-based result is converted to a 1-based number.
			int position = key.nqk() ? strategy.aqqt() : strategy.FindPosition(key);
			if (searchValues != null)
			{
				((ArgumentBase)searchValues).IsReversed(true);
			}
			if (position < 0)
			{
				return ErrorValue.agrx;
			}
			return ValueConverter2.ToNumberFromInt(position + 1);
		}
		else
		{
			// Array keys get a LookupCall with no return range and agrx as the fallback.
			RangeFunctions.LookupCall call = new RangeFunctions.LookupCall(lookupValues, null, ErrorValue.agrx, strategy);
			return ArrayWrapper.Create(call);
		}
	}

	/// <summary>
	/// Finds the first element of a reference's operand cursor. The cursor comes from GetOperand
	/// with the criteria, with flag 16 for forward and 32 for backward. The walk compares only the
	/// kind from criteria.rxf() with each element's kind. It returns a 0-based index, -1 if none is
	/// found, or -2 when GetOperand returns null.
	/// </summary>
	private static int FindInReference(ReferenceExpression reference, CellAccumulator criteria, EvalContext3 context, bool backward)
	{
		Cursor2 values = reference.GetOperand(context, criteria, 1 | (backward ? 32 : 16));
		if (values == null)
		{
			return -2;
		}
		values.Reset();
		// When ZeroElement() has the criteria's kind, any index the cursor skips counts as a hit.
		// gap counts the indexes seen so far, so the first LinearIndex() above gap reveals a
		// skipped index at gap. For example, stored indexes 0, 1, 4 return 2.
		if (criteria.rxf() == values.ZeroElement().nqj())
		{
			if (!values.MoveNext())
			{
				((ArgumentBase)values).IsReversed(true);
				return 0;
			}
			int gap = 0;
			do
			{
				if (gap < values.LinearIndex() || criteria.rxf() == values.CurrentElement().nqj())
				{
					((ArgumentBase)values).IsReversed(true);
					return gap;
				}
				gap++;
			}
			while (values.MoveNext());
			((ArgumentBase)values).IsReversed(true);
			// After the last stored entry, any remaining index below Count() is a skipped one at
			// gap.
			if (gap >= values.Count())
			{
				return -1;
			}
			return gap;
		}
		while (values.MoveNext())
		{
			if (criteria.rxf() == values.CurrentElement().nqj())
			{
				((ArgumentBase)values).IsReversed(true);
				return values.LinearIndex();
			}
		}
		((ArgumentBase)values).IsReversed(true);
		return -1;
	}

	/// <summary>
	/// Works like FindInReference, but uses GetOperand flags 64 or 128 instead of 16 or 32. When
	/// reversed is set, it walks the AsColumnMajor cursor and maps each index i back to
	/// Count()-i-1. For example, Count() 10 and i 2 give 7.
	/// </summary>
	private static int FindInReversedReference(ReferenceExpression reference, CellAccumulator criteria, EvalContext3 context, bool ascending, bool reversed)
	{
		Cursor2 values = reference.GetOperand(context, criteria, 1 | (ascending ? 64 : 128));
		if (values == null)
		{
			return -2;
		}
		if (reversed)
		{
			values = values.AsColumnMajor();
		}
		values.Reset();
		if (criteria.rxf() == values.ZeroElement().nqj())
		{
			if (!values.MoveNext())
			{
				((ArgumentBase)values).IsReversed(true);
				return 0;
			}
			int gap = 0;
			do
			{
				if (gap < values.LinearIndex() || criteria.rxf() == values.CurrentElement().nqj())
				{
					((ArgumentBase)values).IsReversed(true);
					if (!reversed)
					{
						return gap;
					}
					return values.Count() - gap - 1;
				}
				gap++;
			}
			while (values.MoveNext());
			((ArgumentBase)values).IsReversed(true);
			if (gap >= values.Count())
			{
				return -1;
			}
			if (!reversed)
			{
				return gap;
			}
			return values.Count() - gap - 1;
		}
		while (values.MoveNext())
		{
			if (criteria.rxf() == values.CurrentElement().nqj())
			{
				((ArgumentBase)values).IsReversed(true);
				if (!reversed)
				{
					return values.LinearIndex();
				}
				return values.Count() - values.LinearIndex() - 1;
			}
		}
		((ArgumentBase)values).IsReversed(true);
		return -1;
	}

	/// <summary>
	/// Builds a string key from the flags, the lookup text and the range text, separated by '\0'.
	/// Bit 1 marks exact and bit 2 marks mode 1, and the byte is appended as decimal, so both flags
	/// give "3".
	/// </summary>
	private static string BuildCacheKey(bool exact, int mode, FormulaValue2 lookup, FormulaValue2 range, EvalContext3 context)
	{
		byte flags = 0;
		if (exact)
		{
			flags |= 1;
		}
		if (mode == 1)
		{
			flags |= 2;
		}
		StringBuilder key = new StringBuilder(32);
		key.Append(flags);
		key.Append('\0');
		lookup.nqj(key, context.alxa());
		key.Append('\0');
		// The NumberFormatter.aped text of context.alwt and '!' prefix the range text, unless the
		// range is a reference whose area satisfies wsx().
		if (!range.ajot() || !((ReferenceExpression)range).GetArea().wsx())
		{
			key.Append(NumberFormatter.aped(context.alwt));
			key.Append('!');
		}
		range.nqj(key, context.alxa());
		return key.ToString();
	}

	/// <summary>
	/// Cuts a lookup vector down to the line that is searched. References go to FirstLine. Names
	/// are expanded with ziu and checked again. Functions whose token result kind is (ValueKind6)32
	/// are calculated and checked again, but only when context.alwj is false. Any other value is
	/// returned unchanged.
	/// </summary>
	private static FormulaValue2 TrimLookupVector(FormulaValue2 vector, FormulaValue2[] lastLine, EvalContext3 context)
	{
		ValueKind4 kind;
		switch (kind = vector.nqj())
		{
		case ValueKind4.Reference:
			return RangeFunctions.FirstLine((ReferenceExpression)vector, lastLine);
		case ValueKind4.Function:
		{
			FormulaFunction function = (FormulaFunction)vector;
			if (!context.alwj && ((IIndexAccess)function.GetToken().uvs()).Get() == (ValueKind6)32)
			{
				return RangeFunctions.TrimLookupVector(function.Calculate(context), lastLine, context);
			}
			break;
		}
		case ValueKind4.Name:
			return RangeFunctions.TrimLookupVector(vector.ziu(context), lastLine, context);
		}
		return vector;
	}

	/// <summary>
	/// Returns the first line of a reference area along its longer direction, and optionally puts
	/// the matching last line in lastLine[0]. When wtr() exceeds wts() and wts() is 1, the
	/// reference is already one line and is returned unchanged, leaving lastLine untouched.
	/// </summary>
	private static ReferenceExpression FirstLine(ReferenceExpression reference, FormulaValue2[] lastLine)
	{
		CellRange area = reference.GetArea();
		if (area.wtr() > area.wts())
		{
			if (area.wts() == 1)
			{
				return reference;
			}
			// The first line runs from wtc() to wth() at row wtb(). The last line does the same at
			// wtg().
			int row = area.wtb();
			CellRange line = area.wsw(row, area.wtc(), row, area.wth());
			ReferenceExpression result = new ReferenceExpression(reference.GetKind(), line);
			if (lastLine != null)
			{
				row = area.wtg();
				line = area.wsw(row, area.wtc(), row, area.wth());
				lastLine[0] = new ReferenceExpression(reference.GetKind(), line);
			}
			return result;
		}
		else
		{
			// Otherwise, a reference whose area satisfies wtq() is returned as is. A wider one
			// yields the wtc() column and, as its last line, the wth() column, both spanning wtb()
			// to wtg().
			if (area.wtq())
			{
				return reference;
			}
			int column = area.wtc();
			CellRange line = area.wsw(area.wtb(), column, area.wtg(), column);
			ReferenceExpression result = new ReferenceExpression(reference.GetKind(), line);
			if (lastLine != null)
			{
				column = area.wth();
				line = area.wsw(area.wtb(), column, area.wtg(), column);
				lastLine[0] = new ReferenceExpression(reference.GetKind(), line);
			}
			return result;
		}
	}

	/// <summary>
	/// Follows names and calculated functions whose token result kind is (ValueKind6)32 until
	/// another kind of value is reached. Unlike TrimLookupVector, it skips IF functions and ignores
	/// context.alwj.
	/// </summary>
	private static FormulaValue2 UnwrapFunction(FormulaValue2 value, EvalContext3 context)
	{
		switch (value.nqj())
		{
		case ValueKind4.Function:
		{
			FormulaFunction function = (FormulaFunction)value;
			if (((IIndexAccess)function.GetToken().uvs()).Get() == (ValueKind6)32 && function.GetToken().uvr() != WorksheetFunctionCode.IF)
			{
				return RangeFunctions.UnwrapFunction(function.Calculate(context), context);
			}
			break;
		}
		case ValueKind4.Name:
			return RangeFunctions.UnwrapFunction(value.ziu(context), context);
		}
		return value;
	}

	/// <summary>
	/// Returns the 0-based index of the first element whose kind matches and for which criteria.rxg
	/// holds, or -1. Indexes the cursor does not yield are treated as holding ZeroElement(), which
	/// is evaluated once.
	/// </summary>
	private static int FindExact(CellAccumulator criteria, Cursor2 values, EvalContext3 context)
	{
		ValueKind4 kind = criteria.rxf();
		FormulaValue2 item = values.ZeroElement().nql(context);
		values.Reset();
		// If ZeroElement() matches, the first skipped index is the answer. A LinearIndex() above
		// the running count gap marks one. For example, stored 0, 1, 3 return 2 unless 0 or 1
		// matches first.
		if (item.nqj() == kind && criteria.rxg(item))
		{
			int count = values.Count();
			int gap = 0;
			while (values.MoveNext())
			{
				int index;
				if ((index = values.LinearIndex()) > gap)
				{
					return gap;
				}
				gap++;
				item = values.CurrentElement().nql(context);
				if (item.nqj() == kind && criteria.rxg(item))
				{
					return index;
				}
			}
			if (gap < count)
			{
				return gap;
			}
			return -1;
		}
		while (values.MoveNext())
		{
			item = values.CurrentElement().nql(context);
			if (item.nqj() == kind && criteria.rxg(item))
			{
				return values.LinearIndex();
			}
		}
		return -1;
	}

	/// <summary>
	/// Scans a range expected to be in descending order. It returns the index of an equal element,
	/// or the last index whose comparison was positive once a negative comparison stops the scan,
	/// or -1 if none qualifies.
	/// </summary>
	private static int FindInDescending(CellAccumulator criteria, Cursor2 values, EvalContext3 context)
	{
		int last = -1;
		ValueKind4 kind = criteria.rxf();
		FormulaValue2 item = values.ZeroElement().nql(context);
		values.Reset();
		// When ZeroElement() has the key's kind, its comparison is computed once and applied to
		// each skipped run. An equal zero returns the first skipped index. A negative one stops at
		// last. A positive one moves last to the end of the skipped run.
		if (item.nqj() == kind)
		{
			int zeroComparison = criteria.rxh(item);
			int gap = 0;
			while (values.MoveNext())
			{
				int index;
				if ((index = values.LinearIndex()) > gap)
				{
					if (zeroComparison == 0)
					{
						return gap;
					}
					if (zeroComparison < 0)
					{
						return last;
					}
					last = index - 1;
					gap = index + 1;
				}
				else
				{
					gap++;
				}
				item = values.CurrentElement().nql(context);
				if (item.nqj() == kind)
				{
					int comparison = criteria.rxh(item);
					if (comparison == 0)
					{
						return index;
					}
					if (comparison < 0)
					{
						return last;
					}
					last = values.LinearIndex();
				}
			}
			// A trailing skipped run is handled the same way. An equal zero returns its start; a
			// positive zero makes the final index Count()-1 the answer.
			if (gap < values.Count())
			{
				if (zeroComparison == 0)
				{
					return gap;
				}
				if (zeroComparison > 0)
				{
					last = values.Count() - 1;
				}
			}
			return last;
		}
		while (values.MoveNext())
		{
			item = values.CurrentElement().nql(context);
			if (item.nqj() == kind)
			{
				int comparison = criteria.rxh(item);
				if (comparison == 0)
				{
					return values.LinearIndex();
				}
				if (comparison < 0)
				{
					return last;
				}
				last = values.LinearIndex();
			}
		}
		return last;
	}

	/// <summary>
	/// Binary search over a sparse cursor; ascending sets the expected order. It returns a 1-based
	/// index on an equal hit (the last equal one when findLast is set). Otherwise it returns
	/// -insertion, where insertion is one past the nearest element on the side chosen by
	/// nextLarger, and 0 when there is none.
	/// </summary>
	private static int BinarySearch(CellAccumulator criteria, Cursor2 values, EvalContext3 context, bool ascending, bool nextLarger, bool findLast)
	{
		ValueKind4 kind = criteria.rxf();
		values.Reset();
		FormulaValue2 item;
		int comparison;
		// With no stored entries every element equals ZeroElement(). A kind mismatch gives 0.
		// Equality gives Count() with findLast, otherwise the 1-based middle, for example (4>>1)+1
		// = 3 for Count() 5. Otherwise the result is -1 or -Count(), naming the first or last
		// element.
		if (!values.MoveNext())
		{
			if ((item = values.ZeroElement().nql(context)).nqj() != kind)
			{
				return 0;
			}
			if ((comparison = criteria.rxh(item)) == 0)
			{
				if (!findLast)
				{
					return (values.Count() - 1 >> 1) + 1;
				}
				return values.Count();
			}
			else
			{
				if (comparison < 0 == nextLarger)
				{
					if (nextLarger != ascending)
					{
						return -1;
					}
					return -values.Count();
				}
				return 0;
			}
		}
		else
		{
			int low = 0;
			int high = values.Count() - 1;
			int insertion = 0;
			int middle = low + high >> 1;
			while (low <= high)
			{
				// HasIndex positions the cursor at middle or the next stored entry. A missing
				// entry or one past high shrinks the window to the lower half.
				if (!values.HasIndex(middle))
				{
					high = middle - 1;
					middle = (low + high) / 2;
				}
				else
				{
					int index = values.LinearIndex();
					if (index > high)
					{
						high = middle - 1;
						middle = (low + high) / 2;
					}
					else
					{
						item = values.CurrentElement().nql(context);
						// An element of another kind is skipped by moving forward to the next
						// same-kind entry within high. If there is none, the lower half is
						// searched instead.
						if (item.nqj() != kind)
						{
							bool skip = true;
							if (index < high)
							{
								while (values.MoveNext())
								{
									index = values.LinearIndex();
									if (index > high)
									{
										break;
									}
									item = values.CurrentElement().nql(context);
									if (item.nqj() == kind)
									{
										skip = false;
										break;
									}
								}
							}
							if (skip)
							{
								high = middle - 1;
								middle = (low + high) / 2;
								continue;
							}
						}
						if ((comparison = criteria.rxh(item)) == 0)
						{
							if (!findLast)
							{
								return index + 1;
							}
							// FindLastEqual continues from the current cursor position, so it must
							// run before the cursor is moved elsewhere. The larger of the two
							// indexes is made 1-based.
							return Math.Max(index, RangeFunctions.FindLastEqual(criteria, values, index + 1, context)) + 1;
						}
						else if (comparison < 0 == ascending)
						{
							// Trace for ascending with nextLarger and comparisons (-, -, +) at
							// indexes 0 to 2. Middle 1 is negative, so insertion is 2 and low is
							// 2. Middle 2 is positive, so high is 1 and the loop ends. The result
							// is -2, which callers turn into index 1.
							if (nextLarger == ascending)
							{
								insertion = index + 1;
							}
							low = index + 1;
							middle = (low + high) / 2;
						}
						else
						{
							if (nextLarger != ascending)
							{
								insertion = index + 1;
							}
							// When the found entry lies beyond middle, the next middle is taken
							// between low and that entry, but never above the new high.
							if (index > middle)
							{
								high = middle - 1;
								middle = (low + index) / 2;
								if (middle > high)
								{
									middle = (low + high) / 2;
								}
							}
							else
							{
								high = middle - 1;
								middle = (low + high) / 2;
							}
						}
					}
				}
			}
			return -insertion;
		}
	}

	/// <summary>
	/// Continues the current cursor from start and returns the last index in the unbroken run of
	/// equal elements, or -1. Skipped indexes extend the run only when ZeroElement() is equal too.
	/// </summary>
	private static int FindLastEqual(CellAccumulator criteria, Cursor2 values, int start, EvalContext3 context)
	{
		FormulaValue2 item = values.ZeroElement().nql(context);
		ValueKind4 kind = criteria.rxf();
		bool zeroMatches = item.nqj() == kind && criteria.rxg(item);
		int last = -1;
		while (values.MoveNext())
		{
			int index;
			if ((index = values.LinearIndex()) > start)
			{
				if (zeroMatches)
				{
					last = index - 1;
				}
				else
				{
					return last;
				}
				start = index + 1;
			}
			else
			{
				start++;
			}
			item = values.CurrentElement().nql(context);
			if (item.nqj() != kind || !criteria.rxg(item))
			{
				return last;
			}
			last = index;
		}
		// If ZeroElement() is equal and skipped indexes remain after the last stored entry, the
		// run reaches Count()-1.
		if (zeroMatches && start < values.Count())
		{
			return values.Count() - 1;
		}
		return last;
	}

	/// <summary>
	/// True only for a scalar cursor for which bqoc holds and whose Layout() is (ValueKind6)64.
	/// Callers pass its single element on to Broadcast.
	/// </summary>
	private static bool IsSingleError(Cursor2 values)
	{
		return values.IsScalar() && ArrayFormulaHelpers.bqoc(values) && values.Layout() == (ValueKind6)64;
	}

	/// <summary>
	/// For a scalar key the value is returned alone. Otherwise it is paired with the key cursor in
	/// a ValueCall, so the result keeps an array form.
	/// </summary>
	private static FormulaValue2 Broadcast(Cursor2 values, FormulaValue2 value, EvalContext3 context)
	{
		if (values.IsScalar())
		{
			((ArgumentBase)values).IsReversed(true);
			return value;
		}
		return new ArrayWrapper(new RangeFunctions.ValueCall(values, value, context));
	}

	/// <summary>
	/// Linear search for an equal element or the closest element on one side: larger selects
	/// positive comparisons. An equal hit returns index+1. Otherwise it returns -bestIndex-1, which
	/// is 0 when no candidate exists, because bestIndex starts at -1.
	/// </summary>
	private static int FindNearest(CellAccumulator criteria, Cursor2 values, EvalContext3 context, bool larger)
	{
		ValueKind4 kind = criteria.rxf();
		FormulaValue2 best = null;
		int bestIndex = -1;
		values.Reset();
		FormulaValue2 zero = values.ZeroElement();
		FormulaValue2 item;
		int comparison;
		if (zero.nqj() == kind)
		{
			bool inGap = true;
			int zeroComparison = criteria.rxh(zero);
			// Skipped indexes are considered only when ZeroElement() is equal or lies on the
			// wanted side. The first skipped index stands for all of them, either as an immediate
			// equal hit or as a candidate ranked with rxf against the current best.
			if (zeroComparison == 0 || zeroComparison > 0 == larger)
			{
				int count = values.Count();
				int gap = 0;
				while (values.MoveNext())
				{
					int index = values.LinearIndex();
					if (inGap)
					{
						if (index > gap)
						{
							if (zeroComparison == 0)
							{
								return gap + 1;
							}
							inGap = false;
							if (bestIndex < 0 || criteria.rxf(zero, best) < 0 == larger)
							{
								bestIndex = gap;
								best = zero;
							}
						}
						else
						{
							gap++;
						}
					}
					item = values.CurrentElement().nql(context);
					if (item.nqj() == kind)
					{
						comparison = criteria.rxh(item);
						if (comparison == 0)
						{
							return index + 1;
						}
						if (comparison > 0 == larger && (bestIndex < 0 || criteria.rxf(item, best) < 0 == larger))
						{
							bestIndex = index;
							best = item;
						}
					}
				}
				// A trailing gap after contiguous stored entries is handled like the gaps in the
				// loop: gap+1 for an exact match, otherwise a candidate at gap.
				if (inGap && gap < count)
				{
					if (zeroComparison == 0)
					{
						return gap + 1;
					}
					if (bestIndex < 0 || criteria.rxf(zero, best) < 0 == larger)
					{
						bestIndex = gap;
						best = zero;
					}
				}
			}
		}
		else
		{
			while (values.MoveNext())
			{
				item = values.CurrentElement().nql(context);
				if (item.nqj() == kind)
				{
					comparison = criteria.rxh(item);
					if (comparison == 0)
					{
						return values.LinearIndex() + 1;
					}
					if (comparison > 0 == larger)
					{
						if (best == null || criteria.rxf(item, best) < 0 == larger)
						{
							bestIndex = values.LinearIndex();
							best = item;
						}
					}
				}
			}
		}
		return -bestIndex - 1;
	}

	/// <summary>
	/// Maps a match mode and search mode to a helper and returns a 0-based index, or a value below
	/// zero when nothing is found. Modes ±2 use BinarySearch, with ascending taken from the sign
	/// and findLast set for -2. Modes ±1 scan linearly.
	/// </summary>
	private static int Search(CellAccumulator criteria, Cursor2 values, int matchMode, int searchMode, EvalContext3 context)
	{
		switch (matchMode)
		{
		case 0:
			switch (searchMode)
			{
			case -2:
			case 2:
				// Exact binary search: a hit p becomes p-1, and a miss -k becomes -k-1, which is
				// always below zero.
				return RangeFunctions.BinarySearch(criteria, values, context, searchMode == 2, true, !(searchMode == 2)) - 1;
			case -1:
			{
				int position = RangeFunctions.FindExact(criteria, values, context);
				if (position < 0)
				{
					return -1;
				}
				// Search mode -1 works on a cursor whose indexes are counted from the end, as
				// IndexedSearch sets up. So a hit i maps back to Count()-i-1, for example i 1 with
				// Count() 5 gives 3.
				return values.Count() - position - 1;
			}
			case 0:
				break;
			case 1:
				return RangeFunctions.FindExact(criteria, values, context);
			default:
				return -1;
			}
			break;
		case 1:
		case -1:
			switch (searchMode)
			{
			case -2:
			case 2:
			{
				// Inexact binary search passes nextLarger only for match mode -1. The result 0
				// means nothing qualifies, a hit p gives p-1, and a miss -k gives the neighbour
				// k-1.
				int position = RangeFunctions.BinarySearch(criteria, values, context, searchMode == 2, matchMode == -1, !(searchMode == 2));
				if (position == 0)
				{
					return -1;
				}
				if (position >= 0)
				{
					return position - 1;
				}
				return -position - 1;
			}
			case -1:
			{
				// In reversed order, a hit p (1-based) maps to Count()-p, and a candidate -b-1
				// maps to Count()-b-1. With Count() 5, p=2 and b=1 both give 3.
				int position = RangeFunctions.FindNearest(criteria, values, context, matchMode == 1);
				if (position == 0)
				{
					return -1;
				}
				if (position < 0)
				{
					return values.Count() + position;
				}
				return values.Count() - position;
			}
			case 0:
				break;
			case 1:
			{
				int position = RangeFunctions.FindNearest(criteria, values, context, matchMode == 1);
				if (position == 0)
				{
					return -1;
				}
				if (position >= 0)
				{
					return position - 1;
				}
				return -position - 1;
			}
			default:
				return -1;
			}
			break;
		case 2:
			// Match mode 2 runs FindExact directly for a string criteria whose ambs().nlq() holds;
			// otherwise it is treated as match mode 0. SearchStrategy builds its criteria with
			// StreamCipherFactory2(2) for this mode.
			if (criteria.rxf() == ValueKind4.String && ((CellCriteria)criteria).ambs().nlq())
			{
				return RangeFunctions.FindExact(criteria, values, context);
			}
			return RangeFunctions.Search(criteria, values, 0, searchMode, context);
		}
		return -1;
	}

	/// <summary>
	/// Pairs a key cursor with a return range (null for position-only results), a fallback value
	/// for misses, and the SearchStrategy shared by all the keys.
	/// </summary>
	private sealed class LookupCall : ForwardingWrapper2
	{
		internal LookupCall(Cursor2 source, Cursor2 range, FormulaValue2 fallback, RangeFunctions.SearchStrategy strategy) : base(source, (ValueKind6)64, ValueKind4.Function)
		{
			this.Range = range;
			this.Fallback = fallback;
			this.Strategy = strategy;
		}

		/// <summary>
		/// The copy keeps Range, Fallback, Strategy and cachedKey. It keeps cachedValue when
		/// keepCache is set, or when both wrappers expose a OneElement() and nqj holds between
		/// them; lastValue always starts empty.
		/// </summary>
		protected LookupCall(RangeFunctions.LookupCall other, Cursor2 inner, bool keepCache) : base(inner)
		{
			this.Range = other.Range;
			this.Fallback = other.Fallback;
			this.Strategy = other.Strategy;
			if ((keepCache || (other.cachedValue != null && inner.OneElement() != null && other.wrapped.OneElement() != null && inner.OneElement().nqj(other.wrapped.OneElement()))))
			{
				this.cachedValue = other.cachedValue;
			}
			this.cachedKey = other.cachedKey;
		}

		protected readonly RangeFunctions.SearchStrategy Strategy;

		protected readonly Cursor2 Range;

		protected readonly FormulaValue2 Fallback;

		private FormulaValue2 cachedValue;

		private FormulaValue2 cachedKey;

		private FormulaValue2 lastValue;
	}

	private sealed partial class IndexedSearch : RangeFunctions.SearchStrategy
	{
		/// <summary>
		/// With sortOrder -1 the values are read through AsColumnMajor. The index mapping in Search
		/// and FindInReversedReference treats positions in that cursor as counted from the end.
		/// </summary>
		public IndexedSearch(EvalContext3 context, int mode, int sortOrder, Cursor2 values) : base(context, mode)
		{
			this.values = ((sortOrder == -1) ? values.AsColumnMajor() : values);
			this.SortOrder = sortOrder;
		}

		private readonly Cursor2 values;

		protected readonly int SortOrder;
	}

	private abstract partial class SearchStrategy
	{
		public SearchStrategy(EvalContext3 context, int mode)
		{
			this.Context = context;
			this.Mode = mode;
			// The criteria factory mode follows the match mode: 2 for match mode 2, and 0
			// otherwise, matching the factories used for exact and inexact search above.
			this.Builder = new StreamCipherFactory2((mode == 2) ? 2 : 0);
		}

		protected abstract Cursor2 CreateRange();

		public abstract int FindPosition(FormulaValue2 value);

		public abstract void Reset();

		internal readonly EvalContext3 Context;

		protected readonly ArrayBuilderBase Builder;

		protected readonly int Mode;
	}

	private sealed partial class ArraySearch : RangeFunctions.SearchStrategy
	{
		/// <summary>
		/// Builds the GetOperand flags used for searching the reference. Flag 1 is always set and
		/// flag 2 marks a single key. Match modes 1 and -1 add 64 or 128. Other modes add 32 or 16,
		/// depending on reverse, the same values FindInReference and FindInReversedReference pass.
		/// </summary>
		public ArraySearch(EvalContext3 context, int mode, bool reverse, ReferenceExpression reference, bool scalar) : base(context, mode)
		{
			this.reference = reference;
			this.reverse = reverse;
			int flags = 1;
			if (scalar)
			{
				flags |= 2;
			}
			if (mode == 1)
			{
				flags |= 64;
			}
			else if (mode == -1)
			{
				flags |= 128;
			}
			else if (reverse)
			{
				flags |= 32;
			}
			else
			{
				flags |= 16;
			}
			this.operandFlags = flags;
		}

		private readonly ReferenceExpression reference;

		private readonly int operandFlags;

		private readonly bool reverse;

		/// <summary>
		/// cursor starts unset and firstPass starts true; both are changed only by members not
		/// declared in this part of the class.
		/// </summary>
		private Cursor2 cursor;

		private bool firstPass = true;
	}

	private sealed class ValueCall : ForwardingWrapper2
	{
		/// <summary>
		/// Pairs the key cursor with one value to repeat for it; currentValue and cachedValue start
		/// empty.
		/// </summary>
		internal ValueCall(Cursor2 source, FormulaValue2 value, EvalContext3 context) : base(source, (ValueKind6)64, ValueKind4.Function)
		{
			this.value = value;
			this.context = context;
		}

		private readonly FormulaValue2 value;

		private readonly EvalContext3 context;

		private FormulaValue2 currentValue;

		private FormulaValue2 cachedValue;
	}
}
