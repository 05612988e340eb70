/*
 * Builds the results of spreadsheet functions that take a LAMBDA argument. These cover generating
 * an array from row and column counts, mapping a lambda over one or more arrays, applying a
 * one-parameter lambda along the rows or columns of a value, and folding elements into an
 * accumulator. Each builder first locates the lambda with FindLambdaCall, which also checks its
 * argument count, and returns an ErrorValue when the call does not fit. Single or stable results
 * are evaluated at once. Otherwise the result is wrapped in cursor and node classes that carry the
 * bound lambda context. Results are often also stored in the calling function's CalcCache: sof
 * holds the value, and sog holds the cursor.
 */
using System;
using System.Collections.Generic;

internal abstract partial class FunctionRewriter
{
	/// <summary>
	/// Shared state for per-element evaluators: the evaluation context, the lambda body and a
	/// result slot.
	/// </summary>
	private class BindingBase : FormulaCopy
	{
		protected readonly EvalContext3 context;

		protected readonly FormulaValue2 lambdaBody;

		protected FormulaValue2 result;

		internal BindingBase(EvalContext3 context, FormulaValue2 lambdaBody)
		{
			this.context = context;
			this.lambdaBody = lambdaBody;
		}
	}

	private sealed partial class ArrayLambdaNode : GridCursorBase
	{
		private readonly DualSlotNode lambdaContext;

		internal ArrayLambdaNode(int rows, int columns, DualSlotNode lambdaContext)
			: base(ValueKind6.vwm, ValueKind4.Function, rows, columns)
		{
			this.lambdaContext = lambdaContext;
		}

		private ArrayLambdaNode(ArrayLambdaNode source)
			: base(source)
		{
			lambdaContext = source.cabo();
		}
	}

	private sealed class ContextReference : BindingBase, ICursorSet, IRowCursor, FormulaCopy
	{
		internal ContextReference(EvalContext3 context, FormulaValue2 lambdaBody)
			: base(context, lambdaBody)
		{
		}
	}

	private sealed class IndexedLambda : RepeatCursorBase
	{
		private readonly DualSlotNode lambdaContext;

		private readonly int offset;

		private readonly int stride;

		/// <summary>
		/// Defaults to offset 0 and stride 1; the other constructors take both explicitly.
		/// </summary>
		internal IndexedLambda(int count, bool vertical, DualSlotNode lambdaContext)
			: base(ValueKind6.vwm, ValueKind4.Function, count, vertical)
		{
			this.lambdaContext = lambdaContext;
			offset = 0;
			stride = 1;
		}

		internal IndexedLambda(ValueKind6 kind, ValueKind4 valueKind, int count, bool vertical, DualSlotNode lambdaContext, int offset, int stride)
			: base(kind, valueKind, count, vertical)
		{
			this.lambdaContext = lambdaContext;
			this.offset = offset;
			this.stride = stride;
		}

		protected IndexedLambda(IndexedLambda source, int start, int offset, int count, int stride)
			: base(source, start, count)
		{
			// The copy rebuilds the lambda context through WithLocation at the source's own
			// location instead of reusing the source's reference.
			lambdaContext = (DualSlotNode)source.lambdaContext.WithLocation(source.lambdaContext.location);
			this.offset = offset;
			this.stride = stride;
		}
	}

	private sealed class ProjectionFunction : BindingBase, ArgumentEvaluator, FormulaCopy
	{
		internal ProjectionFunction(EvalContext3 context, FormulaValue2 lambdaBody)
			: base(context, lambdaBody)
		{
		}
	}

	/// <summary>
	/// Used by BuildAggregateFunction's default mode. firstValue and secondValue are set to the
	/// accumulator and the element before each Accept over a fresh copy of the body, and the two
	/// names say which references they belong to.
	/// </summary>
	private sealed class PairState : AbstractTokenHandler
	{
		private readonly NameRecord2 firstName;

		private readonly NameRecord2 secondName;

		internal FormulaValue2 firstValue;

		internal FormulaValue2 secondValue;

		private bool matched;

		internal PairState(NameRecord2 firstName, NameRecord2 secondName)
		{
			this.firstName = firstName;
			this.secondName = secondName;
		}
	}

	/// <summary>
	/// Visited once over the lambda body before a fold starts, with the accumulator and element
	/// names.
	/// </summary>
	private sealed class PairTracker : AbstractTokenHandler
	{
		private readonly NameRecord2 firstName;

		private readonly NameRecord2 secondName;

		private bool matched;

		internal PairTracker(NameRecord2 firstName, NameRecord2 secondName)
		{
			this.firstName = firstName;
			this.secondName = secondName;
		}
	}

	protected FunctionRewriter()
	{
	}

	/// <summary>
	/// neededParamCount counts every LAMBDA argument, body included, so LAMBDA(r, c, body) has 3. A
	/// name is handled in one of three ways: it is turned straight into a function from its text
	/// after the first seven characters, it gives null when NeedsRecalc is true, or it is resolved
	/// to its target, which must then be the LAMBDA itself.
	/// </summary>
	internal static FormulaFunction FindLambdaCall(FormulaValue2 argument, int neededParamCount, EvalContext3 ctx)
	{
		if (argument.nqj() == ValueKind4.Name)
		{
			NameReferenceExpression nameReference = (NameReferenceExpression)argument;
			if (nameReference.GetNameInfo().IsPrefixBKind() && FormulaValue.uvs(nameReference.GetNameInfo().text.Substring(7)) is FormulaValue token)
			{
				return new FormulaFunction(ValueKind6.vwm | ValueKind6.vwn, token);
			}
			if (nameReference.GetNameInfo().NeedsRecalc((EvalContext2)ctx))
			{
				return null;
			}
			argument = nameReference.ResolveTarget(ctx);
		}
		// Any other function, or a LAMBDA with a different argument count, gives null, which each
		// caller here turns into an error value.
		if (argument.nqj() == ValueKind4.Function && argument is FormulaFunction function && function.GetToken().uvr() == WorksheetFunctionCode.LAMBDA && function.ArgumentCount() == neededParamCount)
		{
			return function;
		}
		return null;
	}

	/// <summary>
	/// Lambda parameters must be names of the prefix-A kind; anything else yields null.
	/// </summary>
	internal static NameRecord2 GetLocalBinding(FormulaValue2 argument)
	{
		if (argument.nqj() != ValueKind4.Name)
		{
			return null;
		}
		NameRecord2 binding = ((NameReferenceExpression)argument).GetNameInfo();
		if (binding.IsPrefixAKind())
		{
			return binding;
		}
		return null;
	}

	/// <summary>
	/// Evaluates the argument as a cursor and returns its top-left value, or null when the cursor's
	/// moe() check fails.
	/// </summary>
	internal static FormulaValue2 ResolveLambdaTarget(EvalContext3 ctx, FormulaValue2 array)
	{
		Cursor2 cursor = array.nql(ctx, ArrayFormulaHelpers.bqoc(ValueKind6.vwm));
		if (!cursor.moe())
		{
			return null;
		}
		((ArgumentBase)cursor).moa(true);
		return cursor.loz(0, 0);
	}

	/// <summary>
	/// Both counts must convert to numbers of at least 1, otherwise the result is agsc. The lambda
	/// must have exactly three arguments, and its first two must be local names, which DualSlotNode
	/// binds to row and column.
	/// </summary>
	internal static FormulaValue2 BuildPairwiseFunction(FormulaValue2 MakeArrayRows, FormulaValue2 MakeArrayCols, FormulaValue2 lambdaFx, EvalContext3 ctx)
	{
		NumberValue number = MakeArrayRows.nqj(ctx, ConversionMode.Number);
		if (number == null)
		{
			return ErrorValue.agsc;
		}
		int num = number.aiuk();
		if (num < 1)
		{
			return ErrorValue.agsc;
		}
		number = MakeArrayCols.nqj(ctx, ConversionMode.Number);
		if (number == null)
		{
			return ErrorValue.agsc;
		}
		int num2 = number.aiuk();
		if (num2 < 1)
		{
			return ErrorValue.agsc;
		}
		FormulaFunction lambda = FindLambdaCall(lambdaFx, 3, ctx);
		if (lambda == null || lambda.ArgumentCount() != 3)
		{
			return ErrorValue.agsc;
		}
		NameRecord2 rowName = GetLocalBinding(lambda.GetArguments()[0]);
		if (rowName == null)
		{
			return ErrorValue.agsc;
		}
		NameRecord2 columnName = GetLocalBinding(lambda.GetArguments()[1]);
		if (columnName == null)
		{
			return ErrorValue.agsc;
		}
		DualSlotNode lambdacontext = new DualSlotNode(ctx, lambda.GetArguments()[2], rowName, columnName);
		// The shape picks the form: 1 by 1 evaluates once, a single row or column uses
		// IndexedLambda (horizontal when rows == 1, vertical when columns == 1), and anything
		// larger uses ArrayLambdaNode. When RecalculateStable() is true, one BindEndpoints result
		// is wrapped in an ArrayRange of the full size instead. For example, 1 row by 4 columns,
		// not stable, gives IndexedLambda(4, false).
		if (num == 1)
		{
			if (num2 == 1)
			{
				return lambdacontext.BindEndpoints(NumberValue.aiuh, NumberValue.aiuh);
			}
			if (lambdacontext.RecalculateStable())
			{
				return new ArrayRange(lambdacontext.BindEndpoints(NumberValue.aiuh, NumberValue.aiuh), 1, num2, ValueKind6.vwm, ValueKind4.Function, false);
			}
			lambdacontext.Contains(NumberValue.aiuh);
			return new ArrayWrapper(new IndexedLambda(num2, false, lambdacontext));
		}
		if (num2 == 1)
		{
			if (lambdacontext.RecalculateStable())
			{
				return new ArrayRange(lambdacontext.BindEndpoints(NumberValue.aiuh, NumberValue.aiuh), num, 1, ValueKind6.vwm, ValueKind4.Function, false);
			}
			lambdacontext.Remove(NumberValue.aiuh);
			return new ArrayWrapper(new IndexedLambda(num, true, lambdacontext));
		}
		if (lambdacontext.RecalculateStable())
		{
			return new ArrayRange(lambdacontext.BindEndpoints(NumberValue.aiuh, NumberValue.aiuh), num, num2, ValueKind6.vwm, ValueKind4.Function, false);
		}
		return new ArrayWrapper(new ArrayLambdaNode(num, num2, lambdacontext));
	}

	/// <summary>
	/// The first two arguments are counts and the third is the lambda. Which counts pass moe()
	/// decides the path: both lead to a single BuildPairwiseFunction, one leads to BuildProjection
	/// with that one first, and none leads to an element-wise combination through bqoc with a
	/// ContextReference evaluator.
	/// </summary>
	internal static Cursor2 BuildMappedFunction(EvalContext3 ctx, int flags, FormulaFunction lf)
	{
		FormulaValue2[] array = lf.GetArguments();
		Cursor2 rows = array[0].nql(ctx, ArrayFormulaHelpers.bqoc(flags, ValueKind6.vwm));
		Cursor2 columns = array[1].nql(ctx, ArrayFormulaHelpers.bqoc(flags, ValueKind6.vwm));
		if (rows.moe())
		{
			((ArgumentBase)rows).moa(true);
			if (columns.moe())
			{
				((ArgumentBase)columns).moa(true);
				FormulaValue2 value = BuildPairwiseFunction(rows.loz(0, 0), columns.loz(0, 0), array[2], ctx);
				// The single result is stored in the function's cache, which is created when
				// absent.
				if (lf.Cache() == null)
				{
					lf.SetCache(new CalcCache());
				}
				lf.Cache().sof = value;
				if (ArrayFormulaHelpers.bqoc(flags))
				{
					return new ArrayReference(value, ValueKind6.vwm, ValueKind4.Function, false);
				}
				return value.nql(ctx, flags);
			}
			return BuildProjection(rows, columns, ctx, flags, array[2]);
		}
		if (columns.moe())
		{
			return BuildProjection(columns, rows, ctx, flags, array[2]);
		}
		rows = ArrayFormulaHelpers.bqoc(ValueKind6.vwm, ValueKind4.Function, rows, columns, ctx, new ContextReference(ctx, array[2]));
		// When ctx.alwk is false and alwr.cblm() is true, only the top-left value is kept, wrapped
		// as a single reference; BuildProjection applies the same rule.
		if (!ctx.alwk && ctx.alwr.cblm())
		{
			return new ArrayReference(rows.loz(0, 0), ValueKind6.vwm, ValueKind4.Function, false);
		}
		return rows;
	}

	/// <summary>
	/// xResult is the argument that gave a single count, and its first value must be a number of at
	/// least 1. If it is not, agsc is returned either as one reference or broadcast over yResult's
	/// mob() by moc() size. Otherwise each element of yResult runs through a ProjectionFunction in
	/// a CachedCellView.
	/// </summary>
	private static Cursor2 BuildProjection(Cursor2 xResult, Cursor2 yResult, EvalContext3 ctx, int flags, FormulaValue2 lambdaFx)
	{
		NumberValue number = xResult.loz(0, 0).nqj(ctx, ConversionMode.Number);
		if (number == null || number.aiuk() < 1)
		{
			((ArgumentBase)yResult).moa(true);
			if ((ctx.alwj && !ctx.alwk && ctx.alwr.cblm()) || ArrayFormulaHelpers.bqoc(flags))
			{
				return new ArrayReference(ErrorValue.agsc, ValueKind6.vwm, ValueKind4.Function, false);
			}
			return new BroadcastArray(ErrorValue.agsc, ValueKind6.vwm, ValueKind4.Function, yResult.mob(), yResult.moc());
		}
		Cursor2 result = new CachedCellView(ValueKind6.vwm, ValueKind4.Function, yResult, new ProjectionFunction(ctx, lambdaFx), ctx);
		if (!ctx.alwk && ctx.alwr.cblm())
		{
			return new ArrayReference(result.loz(0, 0), ValueKind6.vwm, ValueKind4.Function, false);
		}
		return result;
	}

	private FormulaValue2 BuildSingleCell(EvalContext3 ctx, FormulaValue2 lambdaFx)
	{
		return BuildPairwiseFunction(NumberValue.aiuh, NumberValue.aiuh, lambdaFx, ctx);
	}

	/// <summary>
	/// The last argument is the lambda, and it must have as many arguments as the call. For
	/// example, f(a, b, LAMBDA(x, y, body)) has 3 arguments, and the LAMBDA needs 3: two names plus
	/// the body.
	/// </summary>
	internal static Cursor2 BuildSequenceFunction(EvalContext3 ctx, int flags, FormulaFunction lf)
	{
		FormulaValue2[] array = lf.GetArguments();
		FormulaFunction lambda = FindLambdaCall(array[array.Length - 1], array.Length, ctx);
		if (lambda == null)
		{
			if (lf.Cache() == null)
			{
				lf.SetCache(new CalcCache());
			}
			lf.Cache().sof = ErrorValue.agsc;
			return new ArrayReference(ErrorValue.agsc, ValueKind6.vwm, ValueKind4.Function, false);
		}
		FormulaValue2[] array2 = lambda.GetArguments();
		Cursor2 result;
		// With one array argument, a source that passes moe() is bound as a whole through isl and
		// evaluated once. Otherwise every element goes through a CachedCellView, using isl when
		// Cursor.Intersects(...) is true and ContextSnapshot when it is not.
		if (array.Length == 2)
		{
			Cursor2 source = array[0].nql(ctx, ArrayFormulaHelpers.bqoc(flags, ValueKind6.vwm));
			if (source.moe())
			{
				isl binder = new isl(ctx, array2[1].nqh(0), ((NameReferenceExpression)array2[0]).GetNameInfo());
				FormulaValue2 value = binder.bpsj(source.loz(0, 0));
				CalcCache cache = lf.Cache();
				if (cache != null)
				{
					// The value is first given the cache; sof is overwritten only when the value's
					// zix() is not that cache.
					value.nqj(cache);
					if ((object)value.zix() != cache)
					{
						cache.sof = value;
					}
				}
				result = new ArrayReference(value, lf.ResultClass(), ValueKind4.Function, false);
			}
			else
			{
				FormulaValue2[] array3 = array2;
				NameRecord2 binding = ((NameReferenceExpression)array3[0]).GetNameInfo();
				ArgumentEvaluator evaluator = (Cursor.Intersects(ctx, binding, array3[1], array[0]) ? ((ArgumentEvaluator)new isl(ctx, array3[1], binding)) : ((ArgumentEvaluator)new ContextSnapshot(ctx, array3[1], binding)));
				result = new CachedCellView(lf.ResultClass(), ValueKind4.Function, source, evaluator, ctx);
				CalcCache cache2 = lf.Cache();
				if (cache2 != null)
				{
					// With a cache, the view is replaced by pcu(ctx) and stored both wrapped, in
					// sof, and as a cursor, in sog.
					result = ((ArrayRangeView2)result).pcu(ctx);
					cache2.sof = ArrayWrapper.Create(result);
					cache2.sog = result;
				}
			}
		}
		else
		{
			// With several arrays, ArrayElementRemover takes one cursor per array slot. A null
			// from Build falls back to evaluating once with remover.GetResults(), using
			// DualSlotNode for two values and FlaggedCollection for more.
			ArrayElementRemover remover = new ArrayElementRemover(ctx, array2[array2.Length - 1], array2, array.Length - 1, true, Cursor.Intersects(ctx, array2, 0, array.Length - 1, array2[array.Length - 1], array, 0, array.Length - 1));
			for (int i = 0; i < array.Length - 1; i++)
			{
				remover.AddItem(i, array[i].nql(ctx, ArrayFormulaHelpers.bqoc(flags, ValueKind6.vwm)));
			}
			result = remover.Build();
			if (result == null)
			{
				FormulaValue2[] array4 = remover.GetResults();
				if (array4.Length == 2)
				{
					result = new ArrayReference(new DualSlotNode(ctx, array2[2].nqh(0), ((NameReferenceExpression)array2[0]).GetNameInfo(), ((NameReferenceExpression)array2[1]).GetNameInfo()).BindEndpoints(array4[0], array4[1]), lf.ResultClass(), ValueKind4.Function, false);
				}
				else
				{
					result = new ArrayReference(new FlaggedCollection(ctx, array2[array4.Length].nqh(0), array2, array4, 0, array4.Length).ResolveTarget(), lf.ResultClass(), ValueKind4.Function, false);
				}
			}
		}
		// Every element of the result is checked with nqj. The first one that fails replaces the
		// whole result with agse, which is also cached.
		result.lpd();
		while (result.lpe())
		{
			if (!result.pcp().nqj(ctx, ArrayFormulaHelpers.bqoc(flags, ValueKind6.vwm)))
			{
				if (lf.Cache() == null)
				{
					lf.SetCache(new CalcCache());
				}
				lf.Cache().sof = ErrorValue.agse;
				return new ArrayReference(ErrorValue.agse, lf.ResultClass(), ValueKind4.Function, false);
			}
		}
		return result;
	}

	/// <summary>
	/// Needs at least two arguments, otherwise agse, and a lambda with two arguments, one name plus
	/// the body, otherwise agsc.
	/// </summary>
	internal static Cursor2 BuildSearchFunction(EvalContext3 ctx, int flags, bool isVertical, FormulaFunction lf)
	{
		FormulaValue2[] array = lf.GetArguments();
		if (array.Length == 1)
		{
			return new ArrayReference(ErrorValue.agse, ValueKind6.vwm, ValueKind4.Function, false);
		}
		FormulaFunction lambda = FindLambdaCall(array[1], 2, ctx);
		if (lambda == null)
		{
			return new ArrayReference(ErrorValue.agsc, ValueKind6.vwm, ValueKind4.Function, false);
		}
		FormulaValue2 @value = ValueConverter2.ResolveAreaChain(array[0], ctx);
		bool flag;
		Cursor2 cursor;
		// flag decides whether the lambda is probed before use. For a reference it comes from the
		// area's wtq() or wtp(), and for other values from the cursor's mog() or mof(), chosen by
		// isVertical.
		if (@value.ajot())
		{
			cursor = null;
			CellRange area = ((ReferenceExpression)@value).GetArea();
			flag = (isVertical ? (!area.wtq()) : (!area.wtp()));
		}
		else
		{
			cursor = array[0].nql(ctx, ArrayFormulaHelpers.bqoc(flags, ValueKind6.vwm));
			flag = (isVertical ? (!cursor.mog()) : (!cursor.mof()));
		}
		bool flag2;
		// A lambda with no argument list is accepted only when its token's qqj() is 1. It then
		// gets a one-slot argument array and is evaluated directly (flag2 false) rather than
		// through a name binding.
		if (lambda.GetArguments() == null)
		{
			if (lambda.GetToken().uvs().qqj() != 1)
			{
				if (cursor != null)
				{
					((ArgumentBase)cursor).moa(true);
				}
				return new ArrayReference(ErrorValue.agsc, ValueKind6.vwm, ValueKind4.Function, false);
			}
			flag2 = false;
			lambda.SetArguments(new FormulaValue2[1], ctx);
		}
		else
		{
			flag2 = true;
		}
		if (flag)
		{
			// The probe is a reference array shaped 1 by 2 when vertical and 2 by 1 otherwise. If
			// the lambda's result on it fails nqj, the call returns agse. In the direct path the
			// probe is written into the lambda's only argument slot.
			ArrayRange probe = new ArrayRange(new ReferenceExpression(ValueKind6.vwn, CellRange.wst(0, 0)), isVertical ? 1 : 2, isVertical ? 2 : 1, ValueKind6.vwn, ValueKind4.Reference, false);
			FormulaValue2 check;
			if (flag2)
			{
				FormulaValue2[] array2 = lambda.GetArguments();
				isl binder = new isl(ctx, array2[1].nqh(0), ((NameReferenceExpression)array2[0]).GetNameInfo());
				check = binder.bpsj(probe);
			}
			else
			{
				lambda.GetArguments()[0] = probe;
				check = lambda;
			}
			if (!check.nqj(ctx, ArrayFormulaHelpers.bqoc(ValueKind6.vwm)))
			{
				if (cursor != null)
				{
					((ArgumentBase)cursor).moa(true);
				}
				return new ArrayReference(ErrorValue.agse, ValueKind6.vwm, ValueKind4.Function, false);
			}
		}
		FormulaValue2[] array3 = lambda.GetArguments();
		ArgumentEvaluator evaluator;
		if (flag2)
		{
			NameRecord2 binding = ((NameReferenceExpression)array3[0]).GetNameInfo();
			evaluator = (Cursor.Intersects(ctx, binding, array3[1], lf.GetArguments()[0]) ? ((ArgumentEvaluator)new isl(ctx, array3[1], binding)) : ((ArgumentEvaluator)new ContextSnapshot(ctx, array3[1], binding)));
		}
		else
		{
			evaluator = new ArrayBackedNode(ctx, lambda, lambda.GetArguments(), ctx.adrq, ctx.adrr, 0);
		}
		// References are walked with a CellRangeCursor over the area, and other values with a jgc
		// around the evaluated cursor, both along isVertical.
		if (@value.ajot())
		{
			cursor = new CellRangeCursor(((ReferenceExpression)@value).GetArea(), isVertical, false);
		}
		else
		{
			cursor = new jgc(cursor, ArrayFormulaHelpers.bqod(flags), ValueKind4.Array, isVertical, false);
		}
		cursor = new CachedCellView(lf.ResultClass(), ValueKind4.Function, cursor, evaluator, ctx);
		CalcCache cache = lf.Cache();
		if (cache != null)
		{
			cursor = ((ArrayRangeView2)cursor).pcu(ctx);
			cache.sof = ArrayWrapper.Create(cursor);
			cache.sog = cursor;
		}
		return cursor;
	}

	/// <summary>
	/// Folds the second argument's elements into an accumulator through a three-argument
	/// LAMBDA(acc, value, body). An initial value for which uzr() is true is dropped, so the first
	/// element becomes the accumulator without calling the body.
	/// </summary>
	internal static FormulaValue2 BuildAggregateFunction(FormulaFunction lf, EvalContext3 ctx)
	{
		FormulaValue2[] array = lf.GetArguments();
		FormulaFunction lambda = FindLambdaCall(array[array.Length - 1], array.Length, ctx);
		if (lambda == null || lambda.ArgumentCount() != 3)
		{
			if (lf.Cache() == null)
			{
				lf.SetCache(new CalcCache());
			}
			lf.Cache().sof = ErrorValue.agsc;
			return ErrorValue.agsc;
		}
		NameRecord2 accumulatorName = ((NameReferenceExpression)lambda.GetArguments()[0]).GetNameInfo();
		NameRecord2 valueName = ((NameReferenceExpression)lambda.GetArguments()[1]).GetNameInfo();
		FormulaValue2 body = lambda.GetArguments()[2];
		new PairTracker(accumulatorName, valueName).Accept(body);
		int num = 0;
		FormulaValue2 emptyValue = null;
		FormulaValue2 accumulator = array[0];
		if (accumulator.uzr())
		{
			accumulator = null;
		}
		// ctx.alwj is forced on for the fold and restored before returning.
		bool flag = ctx.alwj;
		ctx.alwj = true;
		Cursor2 cursor = array[1].nql(ctx, ArrayFormulaHelpers.bqoc(ValueKind6.vwm));
		bool flag2;
		bool flag3;
		PairState pairState;
		// There are three evaluation modes. flag2 applies when the body is a function whose token
		// reports vwn; it sets the names' alze and calls ziu. flag3 applies when any of mob(),
		// moc() or mod() exceeds 50; it evaluates the body as an array. Otherwise PairState works
		// on a fresh copy of the body, taking Current() when Accept succeeds.
		if (body.nqj() == ValueKind4.Function && ((IIndexAccess)((FormulaFunction)body).GetToken().uvs()).Get() == ValueKind6.vwn)
		{
			flag2 = true;
			flag3 = false;
			pairState = null;
		}
		else if (cursor.mob() > 50 || cursor.moc() > 50 || cursor.mod() > 50)
		{
			flag2 = false;
			flag3 = true;
			pairState = null;
		}
		else
		{
			flag2 = false;
			flag3 = false;
			pairState = new PairState(accumulatorName, valueName);
		}
		cursor.lpd();
		while (cursor.lpe())
		{
			// lpa() is the position of the current element, and num is the next expected position;
			// skipped positions are folded with emptyValue first. For example, elements at 0 and 3
			// give folds for 0, empty, empty and 3, and num ends at 4.
			int num2 = cursor.lpa();
			if (num < num2)
			{
				if (emptyValue == null)
				{
					// emptyValue is computed once from pcs(), only when a gap is first met.
					emptyValue = cursor.pcs().nql(ctx);
				}
				do
				{
					if (accumulator == null)
					{
						accumulator = emptyValue;
					}
					else if (flag2)
					{
						accumulatorName.alze = accumulator;
						valueName.alze = emptyValue;
						accumulator = body.ziu(ctx);
					}
					else if (flag3)
					{
						accumulatorName.alze = accumulator;
						valueName.alze = emptyValue;
						accumulator = ArrayWrapper.Create(body.nql(ctx, ArrayFormulaHelpers.bqoc(ValueKind6.vwm)));
					}
					else
					{
						pairState.firstValue = accumulator;
						pairState.secondValue = emptyValue;
						accumulator = body.nqh(0);
						if (pairState.Accept(accumulator))
						{
							accumulator = pairState.Current();
						}
					}
					num++;
				}
				while (num != num2);
			}
			if (accumulator == null)
			{
				accumulator = cursor.pcp();
			}
			else if (flag2)
			{
				accumulatorName.alze = accumulator;
				valueName.alze = cursor.pcp();
				accumulator = body.ziu(ctx);
			}
			else if (flag3)
			{
				accumulatorName.alze = accumulator;
				valueName.alze = cursor.pcp();
				accumulator = ArrayWrapper.Create(body.nql(ctx, ArrayFormulaHelpers.bqoc(ValueKind6.vwm)));
			}
			else
			{
				pairState.firstValue = accumulator;
				pairState.secondValue = cursor.pcp();
				accumulator = body.nqh(0);
				if (pairState.Accept(accumulator))
				{
					accumulator = pairState.Current();
				}
			}
			num++;
		}
		// Positions after the last visited element, up to mod(), are folded with emptyValue too.
		// For example, mod() = 6 after num = 4 adds two folds. The loop counts down, but every
		// step uses the same value.
		if (num < cursor.mod())
		{
			if (emptyValue == null)
			{
				emptyValue = cursor.pcs().nql(ctx);
			}
			for (int num3 = cursor.mod() - 1; num3 >= num; num3--)
			{
				if (accumulator == null)
				{
					accumulator = emptyValue;
				}
				else if (flag2)
				{
					accumulatorName.alze = accumulator;
					valueName.alze = emptyValue;
					accumulator = body.ziu(ctx);
				}
				else if (flag3)
				{
					accumulatorName.alze = accumulator;
					valueName.alze = emptyValue;
					accumulator = ArrayWrapper.Create(body.nql(ctx, ArrayFormulaHelpers.bqoc(ValueKind6.vwm)));
				}
				else
				{
					pairState.firstValue = accumulator;
					pairState.secondValue = emptyValue;
					accumulator = body.nqh(0);
					if (pairState.Accept(accumulator))
					{
						accumulator = pairState.Current();
					}
				}
			}
		}
		ctx.alwj = flag;
		return accumulator;
	}
}
