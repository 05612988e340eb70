/*
 * Decides whether a formula function-call node yields one value, one row or one column, so callers
 * can choose how to wrap its result. Each of the three methods checks in the same order: a value
 * already held in _cachedResult, then the node from CustomCalcForWrapper, then calls without
 * parameters (treated as single), then a per-function branch on _value.Index, and finally a
 * generic test of every parameter. In array-wrap mode (read from options through
 * RangeDataWrapperUtil) most branches return true at once. INDIRECT, CHOOSEROWS, CHOOSECOLS and IF
 * may work out a result node and store it in _cachedResult. Once that is stored, any later shape
 * query on this node goes straight to that node. SUBTOTAL clears relInfo.IsDynamicArray while it
 * tests its later parameters and sets it back before it returns.
 */
#pragma warning disable 1591
#pragma warning disable 419
namespace Aspose.Cells.FormulaModel
{
	using Aspose.Cells;
	using Aspose.Cells.Model.Formula.FormulaCalculator;
	using Aspose.Cells.Model.Formula.Lambda;
	using System.Linq;
	internal partial class FormulaCalcNodeFunction : FormulaCalcNodeAbstract
	{
		/// <summary>
		/// Asks whether the whole result is one value. Both the row test and the column test live
		/// in the sibling methods, and this one reuses them for ROW and COLUMN.
		/// </summary>
		public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
		{
			// A stored result outranks everything below it, including the function-specific logic.
			if (_cachedResult != null && _cachedResult.CalculatedValue != null)
			{
				return _cachedResult.CalculatedValue.IsSingle(relInfo, options);
			}
			// When CustomCalcForWrapper gives a node, that node's answer replaces the rest of this
			// method.
			IFormulaCalcNode fNode = CustomCalcForWrapper(relInfo);
			if (fNode != null)
			{
				return fNode.IsSingle(relInfo, options);
			}
			// A null or empty parameter array counts as single. This check also keeps every later
			// _arrParams[0] access in bounds.
			if (_arrParams == null || _arrParams.Length < 1)
			{
				return true;
			}
			switch (_value.Index)
			{
			case FunctionIndex.LAMBDA:
			case FunctionIndex.SINGLE:
				return true;
			// ROW gives one row number per row of its reference, so it is single only when its
			// argument spans one row. The argument is tested in Value wrap mode.
			case FunctionIndex.ROW:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return _arrParams[0].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
			case FunctionIndex.COLUMN:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return _arrParams[0].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
			// Transposing does not change the element count, so the result is single exactly when
			// the argument is. Here options is passed unchanged.
			case FunctionIndex.TRANSPOSE:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return _arrParams[0].IsSingle(relInfo, options);
			// INDIRECT in array-wrap mode answers true only outside a legacy array formula, or
			// inside a dynamic array. Otherwise the reference text and the optional second
			// argument must both be single in Value mode before anything is evaluated. A
			// multi-valued argument gives false.
			case FunctionIndex.INDIRECT:
				if (((!relInfo.IsArrayFormula) || relInfo.IsDynamicArray) && RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (_arrParams[0].IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)) && (_arrParams.Length < 2 || _arrParams[1].IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value))))
				{
					// This is reached in array-wrap mode only for a legacy, non-dynamic array
					// formula whose arguments are single. That case still answers true, without
					// evaluating.
					if (RangeDataWrapperUtil.IsArrayWrapMode(options))
					{
						return true;
					}
					// INDIRECT is evaluated here, and its result is stored. The shape of the
					// resolved reference decides the answer, and later queries reuse that result.
					IFormulaCalcNode calculatedValue = CalcFuncWithDefaultParams.CalcINDIRECT(_arrParams, relInfo, _retMode);
					if (_cachedResult == null)
					{
						_cachedResult = new FormulaNodeValuesCache();
					}
					_cachedResult.CalculatedValue = calculatedValue;
					return calculatedValue.IsSingle(relInfo, options);
				}
				return false;
			// The function number (param 0) is tested in Value mode. The ranges (params 1 and
			// later) are tested in Array mode, from last to first, and any multi-valued range
			// makes the call non-single.
			case FunctionIndex.SUBTOTAL:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (!_arrParams[0].IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)))
				{
					return false;
				}
				// The dynamic-array flag is turned off while the ranges are tested and set back on
				// both exits, so the caller's relInfo comes back unchanged. Any new return inside
				// this loop must also set it back.
				if (relInfo.IsDynamicArray)
				{
					relInfo.IsDynamicArray = false;
					for (int k = _arrParams.Length - 1; k > 0; k--)
					{
						if (!_arrParams[k].IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)))
						{
							relInfo.IsDynamicArray = true;
							return false;
						}
					}
					relInfo.IsDynamicArray = true;
				}
				else
				{
					for (int j = _arrParams.Length - 1; j > 0; j--)
					{
						if (!_arrParams[j].IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)))
						{
							return false;
						}
					}
				}
				return true;
			// SCAN depends on its array argument (param 1) only when four things hold: the mode is
			// not array-wrap, the last parameter resolves to a lambda, an initial value is found,
			// and param 0 is single. If any of them fails, the answer is true.
			case FunctionIndex.SCAN:
				if (!RangeDataWrapperUtil.IsArrayWrapMode(options) && GetLambdaFunction(_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo) != null && GetInitValueOfScan(relInfo) != null && _arrParams[0].IsSingle(relInfo, options))
				{
					return _arrParams[1].IsSingle(relInfo, options);
				}
				return true;
			// MAP, BYROW and BYCOL read their shape flags from a wrapper built by GetWrapperForMAP
			// or GetWrapperForBYROWCOL.
			case FunctionIndex.MAP:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return GetWrapperForMAP(relInfo, options).Single;
			case FunctionIndex.BYROW:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return GetWrapperForBYROWCOL(relInfo, options, isByRow: true).Single;
			case FunctionIndex.BYCOL:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return GetWrapperForBYROWCOL(relInfo, options, isByRow: false).Single;
			// MAKEARRAY needs both the row count (param 0) and the column count (param 1) to be
			// single-row. It is then single only when rows are at most 1 and columns are exactly
			// 1. For example, (1,1) gives true, (2,1) stops at IntValue > 1, and (1,3) gives
			// false. A count that does not convert to a number gives true.
			case FunctionIndex.MAKEARRAY:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (!_arrParams[0].IsSingleRow(relInfo, options) || !_arrParams[1].IsSingleRow(relInfo, options))
				{
					return false;
				}
				FormulaCalcNodeDouble d2 = _arrParams[0].ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
				if (d2 == null)
				{
					return true;
				}
				if (d2.IntValue > 1)
				{
					return false;
				}
				d2 = _arrParams[1].ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
				if (d2 != null)
				{
					return d2.IntValue == 1;
				}
				return true;
			// With exactly one index (two parameters) over a single-column source, CHOOSEROWS
			// picks one cell, so no evaluation is needed. Any other call is evaluated by
			// CalcCHOOSEARRAY, and the result is stored and asked.
			case FunctionIndex.CHOOSEROWS:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (_arrParams.Length == 2 && _arrParams[0].IsSingleColumn(relInfo, options))
				{
					return true;
				}
				IFormulaCalcNode arrayResult2 = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isChooseRows: true);
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = arrayResult2;
				return arrayResult2.IsSingle(relInfo, options);
			// This mirrors CHOOSEROWS: one index over a single-row source picks one cell.
			case FunctionIndex.CHOOSECOLS:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (_arrParams.Length == 2 && _arrParams[0].IsSingleRow(relInfo, options))
				{
					return true;
				}
				IFormulaCalcNode arrayResult = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isChooseRows: false);
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = arrayResult;
				return arrayResult.IsSingle(relInfo, options);
			// IF answers true in array-wrap mode, and also at the root array wrapper when the wrap
			// mode is not Value. Otherwise a multi-valued condition makes it non-single. A single
			// condition is evaluated, and the branch it picks is stored.
			case FunctionIndex.IF:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
				{
					return true;
				}
				if (!_arrParams[0].IsSingle(relInfo, options))
				{
					return false;
				}
				// The chosen node works like this: an error from the condition is kept as is, and
				// a condition that cannot convert to boolean becomes #VALUE!. True picks param 1,
				// and false picks param 2, or the literal FALSE when there is no third parameter.
				// So IF(0, A1:A3) stores FalseInstance and reports single.
				IFormulaCalcNode result = _arrParams[0].GetSingleValue(relInfo);
				if (!result.IsErrorNode)
				{
					result = result.ToBooleanValue(relInfo);
					result = ((result == null) ? ((IFormulaCalcNode)FormulaNodeError.ValueInstance) : ((FormulaNodeBoolean)result).BooleanValue ? _arrParams[1] : ((_arrParams.Length > 2) ? _arrParams[2] : ((IFormulaCalcNode)FormulaNodeBoolean.FalseInstance)));
				}
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = result;
				return result.IsSingle(relInfo, options);
			}
			// This is the generic path for functions without their own case.
			if (RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return true;
			}
			// Each parameter is tested from last to first, in the wrap mode the function declares
			// for its position. Any non-single parameter makes the call non-single.
			for (int i = _arrParams.Length - 1; i > -1; i--)
			{
				if (!_arrParams[i].IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(i))))
				{
					return false;
				}
			}
			// A function whose declared return mode is not Value cannot be judged from its
			// parameters alone, so it is calculated and the shape of its result is used. The cache
			// object is created before Calculate runs.
			if (!(_value.ParamProperties.ReturnRefMode == RefMode.Value))
			{
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				return Calculate(relInfo).IsSingle(relInfo, options);
			}
			// A value-returning function whose parameters are all single counts as single.
			return true;
		}

		/// <summary>
		/// Asks whether the result spans one row. The order of checks is the same as in IsSingle,
		/// but ROW, COLUMN, TRANSPOSE, BYROW and BYCOL trade places, because the question is now
		/// about one axis.
		/// </summary>
		public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
		{
			if (_cachedResult != null && _cachedResult.CalculatedValue != null)
			{
				return _cachedResult.CalculatedValue.IsSingleRow(relInfo, options);
			}
			IFormulaCalcNode fNode = CustomCalcForWrapper(relInfo);
			if (fNode != null)
			{
				return fNode.IsSingleRow(relInfo, options);
			}
			if (_arrParams == null || _arrParams.Length < 1)
			{
				return true;
			}
			switch (_value.Index)
			{
			// COLUMN gives at most one row of column numbers, so its result is always a single
			// row.
			case FunctionIndex.COLUMN:
			case FunctionIndex.LAMBDA:
			case FunctionIndex.SINGLE:
				return true;
			case FunctionIndex.ROW:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return _arrParams[0].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
			// Transposing swaps the axes, so one row out needs one column in.
			case FunctionIndex.TRANSPOSE:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return _arrParams[0].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
			case FunctionIndex.INDIRECT:
				if (((!relInfo.IsArrayFormula) || relInfo.IsDynamicArray) && RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				// The INDIRECT arguments are tested per row here. After evaluation, the resolved
				// reference is stored and asked the same per-row question.
				if (_arrParams[0].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)) && (_arrParams.Length < 2 || _arrParams[1].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value))))
				{
					if (RangeDataWrapperUtil.IsArrayWrapMode(options))
					{
						return true;
					}
					IFormulaCalcNode calculatedValue2 = CalcFuncWithDefaultParams.CalcINDIRECT(_arrParams, relInfo, _retMode);
					if (_cachedResult == null)
					{
						_cachedResult = new FormulaNodeValuesCache();
					}
					_cachedResult.CalculatedValue = calculatedValue2;
					return calculatedValue2.IsSingleRow(relInfo, options);
				}
				return false;
			case FunctionIndex.SUBTOTAL:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (!_arrParams[0].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)))
				{
					return false;
				}
				// This is the same guarded change of the dynamic-array flag as in IsSingle. Both
				// exits set it back on.
				if (relInfo.IsDynamicArray)
				{
					relInfo.IsDynamicArray = false;
					for (int j = _arrParams.Length - 1; j > 0; j--)
					{
						if (!_arrParams[j].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)))
						{
							relInfo.IsDynamicArray = true;
							return false;
						}
					}
					relInfo.IsDynamicArray = true;
				}
				else
				{
					for (int i = _arrParams.Length - 1; i > 0; i--)
					{
						if (!_arrParams[i].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)))
						{
							return false;
						}
					}
				}
				return true;
			// Param 0 must still be fully single, not just single-row. The array argument is then
			// tested in Value mode.
			case FunctionIndex.SCAN:
				if (!RangeDataWrapperUtil.IsArrayWrapMode(options) && GetLambdaFunction(_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo) != null && GetInitValueOfScan(relInfo) != null && _arrParams[0].IsSingle(relInfo, options))
				{
					return _arrParams[1].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
				}
				return true;
			case FunctionIndex.MAP:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return GetWrapperForMAP(relInfo, options).SingleRow;
			case FunctionIndex.BYROW:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return GetWrapperForBYROWCOL(relInfo, options, isByRow: true).SingleRow;
			// BYCOL gives one value per column, which always forms a single row.
			case FunctionIndex.BYCOL:
				return true;
			// Only the row count matters here. A count that does not convert, or a count of 1,
			// gives true, so MAKEARRAY(1,5,...) is one row and MAKEARRAY(3,1,...) is not.
			case FunctionIndex.MAKEARRAY:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (!_arrParams[0].IsSingleRow(relInfo, options) || !_arrParams[1].IsSingleRow(relInfo, options))
				{
					return false;
				}
				FormulaCalcNodeDouble d = _arrParams[0].ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
				return d == null || d.IntValue == 1;
			case FunctionIndex.CHOOSEROWS:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				// CHOOSEROWS with a single index returns one row, whatever the source shape.
				if (_arrParams.Length == 2)
				{
					return true;
				}
				IFormulaCalcNode arrayResult3 = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isChooseRows: true);
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = arrayResult3;
				return arrayResult3.IsSingleRow(relInfo, options);
			case FunctionIndex.CHOOSECOLS:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				// CHOOSECOLS keeps the source's rows, so a single-row source is enough, however
				// many column indexes are passed.
				if (_arrParams[0].IsSingleRow(relInfo, options))
				{
					return true;
				}
				IFormulaCalcNode arrayResult2 = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isChooseRows: false);
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = arrayResult2;
				return arrayResult2.IsSingleRow(relInfo, options);
			case FunctionIndex.IF:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
				{
					return true;
				}
				// A condition that spans more than one row fails at once. A one-row but
				// multi-valued condition is applied element by element, so param 1, and param 2
				// when present, must also be single rows. A single condition instead picks and
				// stores one branch, as in IsSingle.
				if (!_arrParams[0].IsSingleRow(relInfo, options))
				{
					return false;
				}
				if (!_arrParams[0].IsSingle(relInfo, options))
				{
					if (_arrParams[1].IsSingleRow(relInfo, options))
					{
						if (_arrParams.Length >= 3)
						{
							return _arrParams[2].IsSingleRow(relInfo, options);
						}
						return true;
					}
					return false;
				}
				IFormulaCalcNode result = _arrParams[0].GetSingleValue(relInfo);
				if (!result.IsErrorNode)
				{
					result = result.ToBooleanValue(relInfo);
					result = ((result == null) ? ((IFormulaCalcNode)FormulaNodeError.ValueInstance) : ((FormulaNodeBoolean)result).BooleanValue ? _arrParams[1] : ((_arrParams.Length > 2) ? _arrParams[2] : ((IFormulaCalcNode)FormulaNodeBoolean.FalseInstance)));
				}
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = result;
				return result.IsSingleRow(relInfo, options);
			}
			if (RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return true;
			}
			// This is the generic per-row test of the parameters, followed by calculation for
			// functions whose return mode is not Value.
			for (int i = _arrParams.Length - 1; i > -1; i--)
			{
				if (!_arrParams[i].IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(i))))
				{
					return false;
				}
			}
			if (!(_value.ParamProperties.ReturnRefMode == RefMode.Value))
			{
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				return Calculate(relInfo).IsSingleRow(relInfo, options);
			}
			return true;
		}

		/// <summary>
		/// Asks whether the result spans one column. It mirrors IsSingleRow with the axes swapped:
		/// ROW and BYROW are always true, COLUMN and BYCOL test their arguments, and MAKEARRAY
		/// reads its column count.
		/// </summary>
		public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
		{
			if (_cachedResult != null && _cachedResult.CalculatedValue != null)
			{
				return _cachedResult.CalculatedValue.IsSingleColumn(relInfo, options);
			}
			IFormulaCalcNode fNode = CustomCalcForWrapper(relInfo);
			if (fNode != null)
			{
				return fNode.IsSingleColumn(relInfo, options);
			}
			if (_arrParams == null || _arrParams.Length < 1)
			{
				return true;
			}
			switch (_value.Index)
			{
			case FunctionIndex.ROW:
			case FunctionIndex.LAMBDA:
			case FunctionIndex.SINGLE:
				return true;
			case FunctionIndex.COLUMN:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return _arrParams[0].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
			case FunctionIndex.TRANSPOSE:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				// Here TRANSPOSE passes options unchanged, while IsSingleRow tests the argument in
				// Value wrap mode.
				return _arrParams[0].IsSingleRow(relInfo, options);
			case FunctionIndex.INDIRECT:
				if (((!relInfo.IsArrayFormula) || relInfo.IsDynamicArray) && RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				// The INDIRECT arguments must each span one column before INDIRECT is evaluated
				// and its result stored.
				if (_arrParams[0].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)) && (_arrParams.Length < 2 || _arrParams[1].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value))))
				{
					if (RangeDataWrapperUtil.IsArrayWrapMode(options))
					{
						return true;
					}
					IFormulaCalcNode calculatedValue2 = CalcFuncWithDefaultParams.CalcINDIRECT(_arrParams, relInfo, _retMode);
					if (_cachedResult == null)
					{
						_cachedResult = new FormulaNodeValuesCache();
					}
					_cachedResult.CalculatedValue = calculatedValue2;
					return calculatedValue2.IsSingleColumn(relInfo, options);
				}
				return false;
			case FunctionIndex.SUBTOTAL:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (!_arrParams[0].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)))
				{
					return false;
				}
				// Here too the dynamic-array flag is cleared during the range tests and set back
				// on both exits.
				if (relInfo.IsDynamicArray)
				{
					relInfo.IsDynamicArray = false;
					for (int j = _arrParams.Length - 1; j > 0; j--)
					{
						if (!_arrParams[j].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)))
						{
							relInfo.IsDynamicArray = true;
							return false;
						}
					}
					relInfo.IsDynamicArray = true;
				}
				else
				{
					for (int i = _arrParams.Length - 1; i > 0; i--)
					{
						if (!_arrParams[i].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array)))
						{
							return false;
						}
					}
				}
				return true;
			case FunctionIndex.SCAN:
				// SCAN's array argument decides the answer only under the same four conditions as
				// in IsSingle.
				if (!RangeDataWrapperUtil.IsArrayWrapMode(options) && GetLambdaFunction(_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo) != null && GetInitValueOfScan(relInfo) != null && _arrParams[0].IsSingle(relInfo, options))
				{
					return _arrParams[1].IsSingleColumn(relInfo, options);
				}
				return true;
			case FunctionIndex.MAP:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return GetWrapperForMAP(relInfo, options).SingleColumn;
			case FunctionIndex.BYROW:
				// BYROW gives one value per row, which always forms a single column.
				return true;
			case FunctionIndex.BYCOL:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				return GetWrapperForBYROWCOL(relInfo, options, isByRow: false).SingleColumn;
			case FunctionIndex.MAKEARRAY:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if (!_arrParams[0].IsSingleColumn(relInfo, options) || !_arrParams[1].IsSingleColumn(relInfo, options))
				{
					return false;
				}
				// The column count decides: MAKEARRAY(5,1,...) gives true, and MAKEARRAY(1,2,...)
				// gives false. A column count that does not convert also gives true.
				FormulaCalcNodeDouble d = _arrParams[1].ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
				return d == null || d.IntValue == 1;
			case FunctionIndex.CHOOSEROWS:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				// CHOOSEROWS keeps the source's columns, so a single-column source is enough,
				// however many row indexes are passed.
				if (_arrParams[0].IsSingleColumn(relInfo, options))
				{
					return true;
				}
				IFormulaCalcNode arrayResult2 = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isChooseRows: true);
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = arrayResult2;
				return arrayResult2.IsSingleColumn(relInfo, options);
			case FunctionIndex.CHOOSECOLS:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				// CHOOSECOLS with exactly one index returns one column.
				if (_arrParams.Length == 2)
				{
					return true;
				}
				IFormulaCalcNode arrayResult = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, isChooseRows: false);
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = arrayResult;
				return arrayResult.IsSingleColumn(relInfo, options);
			case FunctionIndex.IF:
				if (RangeDataWrapperUtil.IsArrayWrapMode(options) || (relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.GetWrapMode(options) != RefMode.Value))
				{
					return true;
				}
				if (!_arrParams[0].IsSingleColumn(relInfo, options))
				{
					return false;
				}
				// A multi-valued condition that spans one column requires both branches to be
				// single columns as well. A single condition picks and stores one branch.
				if (!_arrParams[0].IsSingle(relInfo, options))
				{
					if (_arrParams[1].IsSingleColumn(relInfo, options))
					{
						if (_arrParams.Length >= 3)
						{
							return _arrParams[2].IsSingleColumn(relInfo, options);
						}
						return true;
					}
					return false;
				}
				IFormulaCalcNode result = _arrParams[0].GetSingleValue(relInfo);
				if (!result.IsErrorNode)
				{
					result = result.ToBooleanValue(relInfo);
					result = ((result == null) ? ((IFormulaCalcNode)FormulaNodeError.ValueInstance) : ((FormulaNodeBoolean)result).BooleanValue ? _arrParams[1] : ((_arrParams.Length > 2) ? _arrParams[2] : ((IFormulaCalcNode)FormulaNodeBoolean.FalseInstance)));
				}
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				_cachedResult.CalculatedValue = result;
				return result.IsSingleColumn(relInfo, options);
			}
			if (RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return true;
			}
			// This is the generic per-column test. A function whose return mode is not Value is
			// calculated and its result's column shape is used.
			for (int i = _arrParams.Length - 1; i > -1; i--)
			{
				if (!_arrParams[i].IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(i))))
				{
					return false;
				}
			}
			if (!(_value.ParamProperties.ReturnRefMode == RefMode.Value))
			{
				if (_cachedResult == null)
				{
					_cachedResult = new FormulaNodeValuesCache();
				}
				return Calculate(relInfo).IsSingleColumn(relInfo, options);
			}
			return true;
		}
	}
}
