/*
 * Splits the result of a built-in function call into single columns, rows or items, and builds the
 * range data wrappers that let array-producing functions be evaluated item by item. The int[]
 * arguments work both ways: on entry the first slot carries the index being asked for, and on
 * return each method writes back the size the split produced, or 1 when the node was kept whole.
 * The default splitters push the request into every parameter, keep the largest size reported, and
 * rebuild this function over the split parameters. _cachedResult is shared state: several paths
 * create it and store a computed node or wrapper in it, so a later GetColumn on the same node
 * returns that result directly.
 */
using System;
using Aspose.Cells.TELTAVAN;
using Aspose.Cells.Services.FormulaCalc;
using Aspose.Cells.Design;
using Aspose.Cells.FormulaModel.Function;
using Aspose.Cells.Formula.Model.Wrapper;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// 表示预定义函数节点。
	/// </summary>
	internal partial class FormulaCalcNodeFunction : FormulaCalcNodeAbstract
	{
		/// <summary>
		/// Returns the node for the column whose index is in columnInfo[0] and writes the resulting
		/// size back into columnInfo[0]. Functions that produce whole arrays (OFFSET, INDIRECT,
		/// SCAN, MAP, BYCOL, CHOOSEROWS, CHOOSECOLS) are evaluated to a wrapper and cut. Other
		/// functions keep this node with a size of 1, or split their parameters through
		/// GetColumnByDefault.
		/// </summary>
		public override IFormulaCalcNode GetColumn(int[] columnInfo, FormulaCalcRelInfo relInfo, int options)
		{
			// A value stored earlier, for example by the CHOOSEROWS and CHOOSECOLS branches below,
			// is split directly, so the function is not evaluated again.
			if(_cachedResult != null && _cachedResult.CalculatedValue != null)
			{
			    return _cachedResult.CalculatedValue.GetColumn(columnInfo, relInfo, options);
			}

			// When CustomCalcForWrapper yields a node, that node answers the column request in
			// place of this function.
			var node = CustomCalcForWrapper(relInfo);

			if(node != null) { return node.GetColumn(columnInfo, relInfo, options);}
			
			// 如果函数没有参数，就不需要考虑是否在引用公式区域内，直接返回函数本身的通用性即可。
			if(_arrParams == null || _arrParams.Length < 1)
			{
				 // A size of 1 tells the caller that the node was not split and holds for every
				 // column.
				 columnInfo[0] = 1;
				 return this;
			}

			// Each case either keeps this node whole, which is always paired with columnInfo[0] =
			// 1, or returns a narrower node along with the size it found.
			switch(_value.Index)
			{
				// These functions are never split by column; the whole node is returned for any
				// column index.
				case FunctionIndex.ROW:
				case FunctionIndex.SINGLE:
                case FunctionIndex.LAMBDA:
                    columnInfo[0] = 1;
					 return this;
				case FunctionIndex.COLUMN:
					// In array wrap mode the node is kept whole, so the caller wraps it as a
					// single item.
					if(RangeDataWrapperUtil.IsArrayWrapMode(options))
					{
						 columnInfo[0] = 1;
						 return this;
					}
					 // The first parameter is split in Reference mode, so it stays a reference
					 // that COLUMN can read.
					 IFormulaCalcNode node5 = _arrParams[0].GetColumn(columnInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Reference));
					// If the parameter did not change or reports only one column, splitting would
					// give the same node, so this node is reused.
					if(node5 == _arrParams[0] || columnInfo[0] == 1)
					{
						 return this;
					}
					else
					{
						 // A new COLUMN node is built over the split parameter; columnInfo[0]
						 // keeps the size the parameter reported.
						 return new FormulaCalcNodeFunction(_retMode, _value, new IFormulaCalcNode[] { node5});
					}
				case FunctionIndex.TRANSPOSE:
					if(RangeDataWrapperUtil.IsArrayWrapMode(options))
					{
						 columnInfo[0] = 1;
						 return this;
					}
					 // A column of the transposed result is a row of the argument, so the same
					 // index array is passed to GetRow and its answer is returned as it is.
					 IFormulaCalcNode rowNode = _arrParams[0].GetRow(columnInfo, relInfo, options);
					return rowNode;
				case FunctionIndex.OFFSET:
				case FunctionIndex.INDIRECT:
					 IRangeDataWrapperFormulaNode rangeDataWrapper = this.GetRangeDataWrapper(relInfo, options);
					 // The requested index is read before columnInfo[0] is overwritten with the
					 // wrapper's column count.
					 int num = columnInfo[0];
					columnInfo[0] = rangeDataWrapper.ColumnCount;
					 // Example: with index 2 on entry and a result three columns wide, the node
					 // for column 2 is returned and columnInfo[0] becomes 3.
					 IFormulaCalcNode result = FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapper.GetSingleColumn(num));
					return result;
				case FunctionIndex.SUBTOTAL:
					if(RangeDataWrapperUtil.IsArrayWrapMode(options))
					{
						 columnInfo[0] = 1;
						 return this;
					}

					// The dynamic-array flag is cleared only while SUBTOTAL's parameters are
					// split, then set back to its earlier value before returning.
					bool isDynamicArray = relInfo.IsDynamicArray;
                    if (!isDynamicArray)
                        return GetColumnByDefault(columnInfo, relInfo, options);
                    relInfo.IsDynamicArray = false;
					IFormulaCalcNode result2 = GetColumnByDefault(columnInfo, relInfo, options);
					relInfo.IsDynamicArray = isDynamicArray;
					return result2;
				case FunctionIndex.SCAN:
                    // SCAN is not split, and gives #VALUE! with a size of 1, when any of these
                    // holds: array wrap mode, no lambda in the last parameter, no initial value,
                    // or a first parameter that is not single.
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options) 
                        || GetLambdaFunction(_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo) == null
                        || GetInitValueOfScan(relInfo) == null
                        || !_arrParams[0].IsSingle(relInfo, options))
                    {
                        columnInfo[0] = 1;
                        return FormulaNodeError.ValueInstance;
                    }

					var rangeDataWrapper2 = this.GetRangeDataWrapper(relInfo, options);

					// As with OFFSET, the column index is used before columnInfo[0] is replaced by
					// the column count of the evaluated SCAN result.
					IFormulaCalcNode result3 = FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapper2.GetSingleColumn(columnInfo[0]));

					columnInfo[0] = rangeDataWrapper2.ColumnCount;

					return result3;
				case FunctionIndex.MAP:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        columnInfo[0] = 1;
                        return this;
                    }

                    // GetWrapperForMAP may return a single #VALUE! wrapper; in that case
                    // GetSingleColumn works on it and the reported count comes from that wrapper.
                    IRangeDataWrapperFormulaNode rangeDataWrapper3 = GetWrapperForMAP(relInfo, options);

					IFormulaCalcNode result4 = FormulaCalcNodeArrayWrapper.ToCalcNode(rangeDataWrapper3.GetSingleColumn(columnInfo[0]));

                    columnInfo[0] = rangeDataWrapper3.ColumnCount;

                    return result4;
				case FunctionIndex.BYROW:
					// BYROW is never split by column here; it keeps the whole node and reports a
					// size of 1.
					columnInfo[0] = 1;
					return this;
				case FunctionIndex.BYCOL:
					if(RangeDataWrapperUtil.IsArrayWrapMode(options))
					{
						 columnInfo[0] = 1;
						 return this;
					}
					
					// false selects the column direction, so each source column is passed to the
					// lambda as one item.
					IRangeDataWrapperFormulaNode wrapper = GetWrapperForBYROWCOL(relInfo, options, false);

					IFormulaCalcNode result5 = FormulaCalcNodeArrayWrapper.ToCalcNode(wrapper.GetSingleColumn(columnInfo[0]));

					columnInfo[0] = wrapper.ColumnCount;
					
					return result5;
                case FunctionIndex.CHOOSEROWS:
                    // A single-column source, or array wrap mode, keeps the node whole, because
                    // choosing rows cannot make it wider than one column.
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options)
                        || _arrParams[0].IsSingleColumn(relInfo, options))
                    {
                        columnInfo[0] = 1;
                        return this;
                    }
                    // CHOOSEROWS is evaluated in full (true asks for rows) and stored in the
                    // cache. Later GetColumn calls on this node then take the cached path at the
                    // top of the method.
                    var node6 = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, true);
                    if (_cachedResult == null)
                    {
                        _cachedResult = new FormulaNodeValuesCache();
                    }
                    _cachedResult.CalculatedValue = node6;
                    return node6.GetColumn(columnInfo, relInfo, options);
                case FunctionIndex.CHOOSECOLS:
                    if (RangeDataWrapperUtil.IsArrayWrapMode(options)
                        || _arrParams.Length == 2
                        || _arrParams[0].IsSingleColumn(relInfo, options))
                    {
                        columnInfo[0] = 1;
                        return this;
                    }
                    // false asks CalcCHOOSEARRAY for columns; the result is cached in the same way
                    // as in the CHOOSEROWS branch.
                    var node7 = CalcFuncWithMatrix.CalcCHOOSEARRAY(_arrParams, relInfo, false);
                    if (_cachedResult == null)
                    {
                        _cachedResult = new FormulaNodeValuesCache();
                    }
                    _cachedResult.CalculatedValue = node7;
                    return node7.GetColumn(columnInfo, relInfo, options);
				case FunctionIndex.IF:
					// 为了增强以下代码段的兼容性，数组模式和数组包装模式都返回自己。
					if(RangeDataWrapperUtil.IsArrayWrapMode(options) 
						|| (relInfo.IsArrayRootWrapper && !(RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Value)))
					{
						columnInfo[0] = 1;
						return this;
					}

					// A condition that is an array chooses per cell, so every parameter is split
					// column by column through the default path.
					if(!_arrParams[0].IsSingle(relInfo, options))
					{
						return GetColumnByDefault(columnInfo, relInfo, options);
					}

					// A condition that cannot be turned into a boolean makes the whole IF give
					// #VALUE! with a size of 1.
					IFormulaCalcNode conditionNode = _arrParams[0].ToBooleanValue(relInfo);
					if(conditionNode == null)
					{
						columnInfo[0] = 1;
						return FormulaNodeError.ValueInstance;
					}

					// The cast depends on ToBooleanValue returning a FormulaNodeBoolean whenever
					// it does not return null.
					if(((FormulaNodeBoolean)conditionNode).BooleanValue)
					{
						return _arrParams[1].GetColumn(columnInfo, relInfo, options);
					}
					else
					{
						// With no else branch, a false condition gives the FALSE constant with a
						// size of 1, as in IF(cond, x).
						if(_arrParams.Length < 3)
						{
							columnInfo[0] = 1;
							return FormulaNodeBoolean.FalseInstance;
						}
					}

					// Only the chosen branch is split, so the branch not taken is never evaluated.
					return _arrParams[2].GetColumn(columnInfo, relInfo, options);
				default:
                    // Any other function is either kept whole in array wrap mode or split
                    // parameter by parameter.
                    if(RangeDataWrapperUtil.IsArrayWrapMode(options))
				    {
					    columnInfo[0] = 1;
					    return this;
				    }
				    else
				    {
					    return GetColumnByDefault(columnInfo, relInfo, options);
				    }
			}
		}

		/// <summary>
		/// Builds the wrapper for one parameter, using the wrap mode that the function's
		/// ParamProperties give for that parameter index, not the caller's mode.
		/// </summary>
		private IRangeDataWrapperFormulaNode GetParamWrapper(int index, FormulaCalcRelInfo relInfo, int options)
		{
            return _arrParams[index].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(index)));
        }


        /// <summary>
        /// Splits every parameter at the item given by rangeInfo, where slot 0 is the column and
        /// slot 1 is the row. It keeps the largest size reported in each dimension, and rebuilds or
        /// evaluates the function over the split parameters.
        /// </summary>
        private IFormulaCalcNode GetItemByDefault(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
		{
			// With one parameter, the size that parameter reports is passed straight back to the
			// caller.
			if(_arrParams.Length == 1)
			{
				IFormulaCalcNode node0 = _arrParams[0].GetItem(rangeInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(0)));

				if(node0 == _arrParams[0]) return this;

				return new FormulaCalcNodeFunction(_retMode, _value, new IFormulaCalcNode[] {node0});
			}

			// 计算最大可能的边界
			int colCount = rangeInfo[0];
			int rowCount = rangeInfo[1];

			int maxColumn = 1;
			int maxRow = 1;

			IFormulaCalcNode[] newParameters = null;

			// Each parameter call may overwrite rangeInfo. The entry values are saved above and
			// restored after every call, so each parameter sees the same request.
			for(int i = _arrParams.Length - 1; i > -1; i--)
			{
				IFormulaCalcNode subNode = _arrParams[i].GetItem(rangeInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(i)));

				// An unchanged parameter holds for every item, so its reported size is ignored.
				if(subNode == _arrParams[i])
				{
					rangeInfo[0] = colCount;
					rangeInfo[1] = rowCount;
				}
				else
				{
					if(maxColumn < rangeInfo[0])
					{
						maxColumn = rangeInfo[0];
					}

					if(maxRow < rangeInfo[1])
					{
						maxRow = rangeInfo[1];
					}

					rangeInfo[0] = colCount;
					rangeInfo[1] = rowCount;

					// The parameter array is copied only when the first changed parameter is
					// found, so newParameters stays null while nothing changes.
					if(newParameters == null)
					{
						newParameters = new IFormulaCalcNode[_arrParams.Length];
						Array.Copy(_arrParams, 0, newParameters, 0, newParameters.Length);
					}

					newParameters[i] = subNode;
				}
			}


			// Example: if parameters report sizes (1,1) and (3,2), the maximum is (3,2). A rebuilt
			// node over the split parameters is returned with rangeInfo set to 3 and 2. A size
			// above 1 comes only from a changed parameter, so newParameters is not null here.
			if(maxColumn > 1 || maxRow > 1)
			{
				rangeInfo[0] = maxColumn;
				rangeInfo[1] = maxRow;

				return new FormulaCalcNodeFunction(_retMode,_value, newParameters);
			}

			// A function returning a value keeps its unevaluated form and reports a size of 1 in
			// both dimensions.
			if(_value.ParamProperties.ReturnRefMode == RefMode.Value)
			{
				rangeInfo[0] = maxColumn;
				rangeInfo[1] = maxRow;

				return newParameters == null ? this : new FormulaCalcNodeFunction(_retMode, _value, newParameters);
			}
			else // 引用类函数需要计算，并且可缓存结果
			{
				IFormulaCalcNode node;

				// A function returning a reference is evaluated and its result is split. When no
				// parameter changed, this node is evaluated itself and is first given a cache.
				if(newParameters == null)
				{
					node = this;
				    if(_cachedResult == null)
					    _cachedResult = new FormulaNodeValuesCache();
				}
				else
				{
					node = new FormulaCalcNodeFunction(_retMode, _value, newParameters);
				}

				return node.Calculate(relInfo).GetItem(rangeInfo, relInfo, options);
			}
		}

		/// <summary>
		/// Row version of GetItemByDefault. rowInfo[0] carries the single dimension, which is
		/// saved, restored after each parameter call, and replaced by the largest size any changed
		/// parameter reports.
		/// </summary>
		private IFormulaCalcNode GetRowByDefault(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
		{
			if(_arrParams.Length == 1)
			{
				IFormulaCalcNode node0 = _arrParams[0].GetRow(rowInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(0)));

				if(node0 == _arrParams[0]) return this;

				return new FormulaCalcNodeFunction(_retMode, _value, new IFormulaCalcNode[] {node0});
			}

			// 计算最大可能的边界
			int colCount = rowInfo[0];

			int maxColumn = 1;

			IFormulaCalcNode[] newParameters = null;

			for(int i = _arrParams.Length - 1; i > -1; i--)
			{
				IFormulaCalcNode subNode = _arrParams[i].GetRow(rowInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(i)));

				if(subNode == _arrParams[i])
				{
					rowInfo[0] = colCount;
				}
				else
				{
					if(maxColumn < rowInfo[0])
					{
						maxColumn = rowInfo[0];
					}

					rowInfo[0] = colCount;

					if(newParameters == null)
					{
						newParameters = new IFormulaCalcNode[_arrParams.Length];
						Array.Copy(_arrParams, 0, newParameters, 0, newParameters.Length);
					}

					newParameters[i] = subNode;
				}
			}


			// Any changed parameter wider than 1 means the rebuilt node differs by row, so it is
			// returned without being evaluated.
			if(maxColumn > 1)
			{
				rowInfo[0] = maxColumn;

				return new FormulaCalcNodeFunction(_retMode,_value, newParameters);
			}

			if(_value.ParamProperties.ReturnRefMode == RefMode.Value)
			{
				rowInfo[0] = maxColumn;

				return newParameters == null ? this : new FormulaCalcNodeFunction(_retMode, _value, newParameters);
			}
			else // 引用类函数需要计算，并且可缓存结果
			{
				IFormulaCalcNode node;

				if(newParameters == null)
				{
					node = this;
				    if(_cachedResult == null)
					    _cachedResult = new FormulaNodeValuesCache();
				}
				else
				{
				    node = new FormulaCalcNodeFunction(_retMode, _value, newParameters);
				}

				// The split is applied to the evaluated result, which may be a wider reference
				// than the unevaluated call.
				return node.Calculate(relInfo).GetRow(rowInfo, relInfo, options);
			}
		}

		/// <summary>
		/// Column version of the same scheme. Example: with three parameters where only the second
		/// reports 4, maxRow becomes 4, the rebuilt node is returned and columnInfo[0] is 4.
		/// </summary>
		private IFormulaCalcNode GetColumnByDefault(int[] columnInfo, FormulaCalcRelInfo relInfo, int options)
		{
			if(_arrParams.Length == 1)
			{
				IFormulaCalcNode node0 = _arrParams[0].GetColumn(columnInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(0)));

				if(node0 == _arrParams[0]) return this;

				return new FormulaCalcNodeFunction(_retMode, _value, new IFormulaCalcNode[] {node0});
			}

			// 计算最大可能的边界
			int rowCount = columnInfo[0];

			int maxRow = 1;

			IFormulaCalcNode[] newParameters = null;

			for(int i = _arrParams.Length - 1; i > -1; i--)
			{
				IFormulaCalcNode subNode = _arrParams[i].GetColumn(columnInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _value.ParamProperties.GetParamWrapperMode(i)));

				if(subNode == _arrParams[i])
				{
					columnInfo[0] = rowCount;
				}
				else
				{
					if(maxRow < columnInfo[0])
					{
						maxRow = columnInfo[0];
					}

					columnInfo[0] = rowCount;

					if(newParameters == null)
					{
						newParameters = new IFormulaCalcNode[_arrParams.Length];
						Array.Copy(_arrParams, 0, newParameters, 0, newParameters.Length);
					}

					newParameters[i] = subNode;
				}
			}


			if(maxRow > 1)
			{
				columnInfo[0] = maxRow;

				return new FormulaCalcNodeFunction(_retMode,_value, newParameters);
			}

			if(_value.ParamProperties.ReturnRefMode == RefMode.Value)
			{
				columnInfo[0] = maxRow;

				return newParameters == null ? this : new FormulaCalcNodeFunction(_retMode, _value, newParameters);
			}
			else // 引用类函数需要计算，并且可缓存结果
			{
				IFormulaCalcNode node;

				if(newParameters == null)
				{
					node = this;
				    if(_cachedResult == null)
					    _cachedResult = new FormulaNodeValuesCache();
				}
				else
				{
				    node = new FormulaCalcNodeFunction(_retMode, _value, newParameters);
				}

				// When newParameters is null, the cache was created on this node just above,
				// before Calculate runs.
				return node.Calculate(relInfo).GetColumn(columnInfo, relInfo, options);
			}
		}

		/// <summary>
		/// Builds the wrapper for MAKEARRAY from its row-count and column-count parameters, read as
		/// values, with the lambda in the third parameter. There are three cases: both single, one
		/// single, or both arrays.
		/// </summary>
		private IRangeDataWrapperFormulaNode GetWrapperForMAKEARRAY(FormulaCalcRelInfo relInfo, int options)
		{
			var wrapRow = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));

			var wrapCol = _arrParams[1].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));

			if(wrapRow.Single)
			{
                // A wrapper whose only value is read directly is marked IsIdle.
                wrapRow.IsIdle = true;

                if (wrapCol.Single)
                {
                    wrapCol.IsIdle = true;
                    // With both sizes single, the whole array is computed at once and cached for
                    // later GetColumn calls.
                    var node = CalcFuncWithFixedParams.CalcMAKEARRAY(wrapRow.GetValue(0, 0), wrapCol.GetValue(0, 0), _arrParams[2], relInfo);

                    if (_cachedResult == null) { _cachedResult = new FormulaNodeValuesCache(); }

                    _cachedResult.CalculatedValue = node;

                    if (RangeDataWrapperUtil.IsArrayWrapMode(options))
                    {
                        return new RangeDataWrapperSingle(node, RefMode.Value, FormulaNodeType.Function, false);
                    }
                    else
                    {
                        return node.GetRangeDataWrapper(relInfo, options);
                    }

                }
                else
                {
                    // The row count is single while the column count is an array, so the combined
                    // result follows the column wrapper's shape.
                    return CombineOneForMAKEARRAY(wrapRow,wrapCol, relInfo, options);
                }
            }
            
            if(wrapCol.Single)
            {
                return CombineOneForMAKEARRAY(wrapCol, wrapRow, relInfo, options);
			}

			// Both sizes are arrays, so they are combined item by item and each pair builds its
			// own MAKEARRAY result.
			wrapRow = RangeDataWrapperUtil.GetCombinedWrapper(
				RefMode.Value,
				FormulaNodeType.Function,
				wrapRow,
				wrapCol,
				relInfo, new CombinedAlgorithmTwoOfMAKEARRAY(relInfo, _arrParams[2]));

			// Unless this is a legacy single-cell array formula, array wrap mode wraps the whole
			// combined result as one single item.
			if((relInfo.IsArrayFormula && !relInfo.IsDynamicArray && relInfo.RangeFormulaArea.IsSingle) == false && RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return new RangeDataWrapperSingle(new FormulaCalcNodeArrayWrapper(wrapRow), RefMode.Value, FormulaNodeType.Function, false);
			}
            return wrapRow;
        }

		/// <summary>
		/// Combines one single size with an array of sizes. The single value must convert to a
		/// number of at least 1, otherwise every item is #VALUE!.
		/// </summary>
		private IRangeDataWrapperFormulaNode CombineOneForMAKEARRAY(IRangeDataWrapperFormulaNode wSingle,IRangeDataWrapperFormulaNode wMulti,FormulaCalcRelInfo relInfo, int options)
		{
			var node = wSingle.GetValue(0,0).ToDoubleValue(relInfo,FormulaValueAcceptedType.SB);

            // Example: a single size of 0, or text that does not convert, gives #VALUE! and marks
            // the other wrapper idle.
            if(node == null || node.IntValue < 1)
            {
                wMulti.IsIdle = true;

                // One error is returned for a single-cell array formula or in array wrap mode.
                // Otherwise an error wrapper with the other wrapper's row and column counts is
                // returned.
                if ((relInfo.IsArrayFormula && !relInfo.IsDynamicArray && relInfo.RangeFormulaArea.IsSingle) || RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, false);
				}
                else
                {
					return new RangeDataWrapperEmpty(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, wMulti.RowCount, wMulti.ColumnCount);
				}
            }

            // Each item of the multi-valued wrapper is paired with the single size through
            // CombinedAlgorithmSingleOfMAKEARRAY.
            IRangeDataWrapperFormulaNode wrapper = new RangeDataWrapperCombinedWithAlg(
                RefMode.Value,
                FormulaNodeType.Function,
                wMulti,
                new CombinedAlgorithmSingleOfMAKEARRAY(relInfo, _arrParams[2]),
                relInfo);

            if ((relInfo.IsArrayFormula && !relInfo.IsDynamicArray && relInfo.RangeFormulaArea.IsSingle) == false && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return new RangeDataWrapperSingle(
                    FormulaCalcNodeArrayWrapper.ToCalcNode(wrapper),
                    RefMode.Value,
                    FormulaNodeType.Function, false);
            }
            return wrapper;
        }

		private IFormulaCalcNode GetFirstForMAKEARRAY(FormulaCalcRelInfo relInfo)
		{
			// Evaluates MAKEARRAY with 1 row and 1 column, giving the lambda's result for the
			// first position.
			return CalcFuncWithFixedParams.CalcMAKEARRAY(FormulaCalcNodeDouble.VALUENODE_ONE, FormulaCalcNodeDouble.VALUENODE_ONE, _arrParams[2], relInfo);
		}

		/// <summary>
		/// Builds the wrapper for MAP, whose last parameter must be a lambda and whose other
		/// parameters are the arrays passed to it. The result is #VALUE! when there is no lambda or
		/// when any mapped item is not a single value.
		/// </summary>
		private IRangeDataWrapperFormulaNode GetWrapperForMAP(FormulaCalcRelInfo relInfo, int options)
		{
            FormulaCalcNodeFunction lambdaFunc = GetLambdaFunction(_arrParams[_arrParams.Length - 1], _arrParams.Length, relInfo);
            if (lambdaFunc == null)
            {
                if (_cachedResult == null)
                {
                    _cachedResult = new FormulaNodeValuesCache();
                }
                // The error is also cached, so later column requests return #VALUE! directly.
                _cachedResult.CalculatedValue = FormulaNodeError.ValueInstance;
                return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, false);
            }

            IRangeDataWrapperFormulaNode wrapper;
			
			if(_arrParams.Length == 2)
			{
				var wrapper0 = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
				if (wrapper0.Single)
				{
					// With one single input, a deep copy of the lambda body is evaluated with the
					// lambda's first name bound to that value, so the shared lambda node is not
					// modified.
					CombinedAlgorithmLambdaUpdateSingle updateSingle = new CombinedAlgorithmLambdaUpdateSingle(
						relInfo, lambdaFunc._arrParams[1].DeepClone(0), ((FormulaCalcNodeName)lambdaFunc._arrParams[0]).NameProps);
					var node = updateSingle.UpdateLambda(wrapper0.GetValue(0, 0));
					// The node is given this node's cache. If the node does not keep it, the node
					// is stored in the cache as the computed value instead.
					if (_cachedResult != null)
					{
                        node.ValuesCache = _cachedResult;
						if (node.ValuesCache != _cachedResult)
						{
							_cachedResult.CalculatedValue = node;
                        }
					}
					wrapper = new RangeDataWrapperSingle(node, _retMode, FormulaNodeType.Function, false);
				}
				else
				{
					IFormulaCalcNode[] arrParams = lambdaFunc._arrParams;
					ICombinedAlgorithmSingle combinedAlgorithmSingle;
					var commonInfo = ((FormulaCalcNodeName)arrParams[0]).NameProps;
					// NeedUpdateAlgorithm chooses between the algorithm that rewrites the lambda
					// for each item and the one that works through the lambda's name.
					if (CombinedAlgorithmLambda.NeedUpdateAlgorithm(relInfo, commonInfo, arrParams[1], _arrParams[0]))
					{
						combinedAlgorithmSingle = new CombinedAlgorithmLambdaUpdateSingle(relInfo, arrParams[1], commonInfo);
					}
					else
                    {
						combinedAlgorithmSingle = new CombinedAlgorithmLambdaNameSingle(relInfo, arrParams[1], commonInfo);
                    }
					wrapper = new RangeDataWrapperCombinedWithAlg(_retMode, FormulaNodeType.Function, wrapper0, combinedAlgorithmSingle, relInfo);
					// With a cache present, the cached form of the wrapper is returned, and it is
					// stored both as a node and as the cached wrapper.
					if (_cachedResult != null)
					{
						wrapper = wrapper.GetCachedWrapper(relInfo);
						_cachedResult.CalculatedValue = FormulaCalcNodeArrayWrapper.ToCalcNode(wrapper);
						
						_cachedResult.CachedWrapper = wrapper;
					}
				}
			}
			else
			{
				// With several arrays, the lambda body sits after the lambda's names, at index
				// _arrParams.Length - 1 of the lambda. The builder receives one wrapper for each
				// array parameter.
				CombinedWrapperBuilderLambda builder = new CombinedWrapperBuilderLambda(relInfo, lambdaFunc._arrParams[lambdaFunc._arrParams.Length - 1],
					lambdaFunc._arrParams, _arrParams.Length - 1, true, 
					CombinedAlgorithmLambda.NeedUpdateAlgorithm(relInfo, lambdaFunc._arrParams, 0, _arrParams.Length - 1, lambdaFunc._arrParams[_arrParams.Length - 1], _arrParams, 0, _arrParams.Length - 1));
				
				for(int i = 0;i < _arrParams.Length - 1;i++)
				{
					builder.SetWrapper(i, _arrParams[i].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)));
				}
				
				wrapper = builder.BuildWrapper();
				
				// A null wrapper means every input was single. ParamsOfSingleWrapper then holds
				// those values, and the lambda is evaluated once with all of them bound.
				if( wrapper == null)
				{
					IFormulaCalcNode[] arrayForNode = builder.ParamsOfSingleWrapper;
					if(arrayForNode.Length == 2)
					{
						wrapper = new RangeDataWrapperSingle(new CombinedAlgorithmLambdaUpdateTwo(relInfo,
							lambdaFunc._arrParams[2].DeepClone(0),
							((FormulaCalcNodeName)lambdaFunc._arrParams[0]).NameProps,
							((FormulaCalcNodeName)lambdaFunc._arrParams[1]).NameProps).UpdateLambda(arrayForNode[0], arrayForNode[1]),
							_retMode, FormulaNodeType.Function, false);
					}
					else
					{
						// For more than two inputs, the body is found after the same number of
						// name parameters, and the names are bound in order from index 0.
						wrapper = new RangeDataWrapperSingle(new CombinedAlgorithmLambdaUpdateMultiple(relInfo,
							lambdaFunc._arrParams[arrayForNode.Length].DeepClone(0),
							lambdaFunc._arrParams,
							arrayForNode, 0, arrayForNode.Length).UpdateLambda(),
							_retMode, FormulaNodeType.Function, false);
					}
				}
			}

			// Every mapped result is walked. One result that is not single turns the whole MAP
			// into a single #VALUE!, which is also cached.
			wrapper.ResetIterator();

			while(wrapper.MoveNext())
			{
				if(wrapper.Current.IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value)) == false)
				{
					if (_cachedResult == null)
					{
						_cachedResult = new FormulaNodeValuesCache();
					}
					_cachedResult.CalculatedValue = FormulaNodeError.ValueInstance;
					return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, _retMode, FormulaNodeType.Function, false);
				}
			}

			return wrapper;
		}

		/// <summary>
		/// Builds the wrapper for BYROW (byRow true) or BYCOL. Each row or column of the first
		/// parameter is passed as one item to the lambda in the second parameter.
		/// </summary>
		private IRangeDataWrapperFormulaNode GetWrapperForBYROWCOL(FormulaCalcRelInfo relInfo, int options, bool byRow)
		{
			if(RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return ToSingleForArrayMode(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, _retMode));
			}
			if(_arrParams.Length == 1)
			{
				// BYROW or BYCOL without a lambda parameter gives #CALC!.
				return new RangeDataWrapperSingle(FormulaNodeError.CalcInstance, RefMode.Value, FormulaNodeType.Function, false);
			}

			FormulaCalcNodeFunction lambdaFunc = GetLambdaFunction(_arrParams[1], 2, relInfo);

			if(lambdaFunc == null)
			{
				return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Value, FormulaNodeType.Function, false);
			}
			IRangeDataWrapperFormulaNode wrapper0 = _arrParams[0].GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value));
			// When each row or column holds more than one cell, the lambda is first tried on a
			// two-item array shaped for the direction. A result that is not single means the
			// lambda does not reduce a row or column to one value, so #CALC! is returned.
			if((byRow && !wrapper0.SingleColumn) || (!byRow && !wrapper0.SingleRow))
			{
				CombinedAlgorithmLambdaUpdateSingle updateSingle = new CombinedAlgorithmLambdaUpdateSingle(
					relInfo, lambdaFunc._arrParams[1].DeepClone(0), ((FormulaCalcNodeName)lambdaFunc._arrParams[0]).NameProps);
				var detectItem = new FormulaCalcNodeReference(RefMode.Reference, RangeReference.CreateInstance(0, 0));
				var arrayForDetect = new FormulaCalcNodeArrayEmpty(detectItem,byRow ? 1 : 2, byRow ? 2 : 1, RefMode.Reference, FormulaNodeType.Reference, false);
				
				var node = updateSingle.UpdateLambda(arrayForDetect);
				
				if(!node.IsSingle(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)))
				{
					return new RangeDataWrapperSingle(FormulaNodeError.CalcInstance, RefMode.Value, FormulaNodeType.Function, false);
				}
			}
			IFormulaCalcNode[] arrParams = lambdaFunc._arrParams;
			ICombinedAlgorithmSingle combinedAlgorithmSingle;
			var commonInfo = ((FormulaCalcNodeName)arrParams[0]).NameProps;
			if (CombinedAlgorithmLambda.NeedUpdateAlgorithm(relInfo, commonInfo, arrParams[1], _arrParams[0]))
			{
				combinedAlgorithmSingle = new CombinedAlgorithmLambdaUpdateSingle(relInfo, arrParams[1], commonInfo);
			}
			else
			{
				combinedAlgorithmSingle = new CombinedAlgorithmLambdaNameSingle(relInfo, arrParams[1], commonInfo);
			}
			// The source wrapper is viewed as one item per row or column, and each item passes
			// through the chosen lambda algorithm.
			wrapper0 = new RangeDataWrapperCombinedWithAlg(_retMode, FormulaNodeType.Function,
				new RangeDataWrapperRowOrColAsItem(wrapper0, RangeDataWrapperUtil.GetWrapMode(options), FormulaNodeType.Array, byRow, false), combinedAlgorithmSingle, relInfo);
			if (_cachedResult != null)
			{
				wrapper0 = wrapper0.GetCachedWrapper(relInfo);
				_cachedResult.CalculatedValue = FormulaCalcNodeArrayWrapper.ToCalcNode(wrapper0);
				
				_cachedResult.CachedWrapper = wrapper0;
			}
			return wrapper0;
		}

		/// <summary>
		/// When the builder found all parameters single, evaluates the function once over those
		/// values. It reuses this node when no value differs from its original parameter or from
		/// that parameter's cached value.
		/// </summary>
		private IRangeDataWrapperFormulaNode BuildSingleWrapper(CombinedWrapperBuilder builder, FormulaCalcRelInfo relInfo, int options)
		{
			IFormulaCalcNode[] paramsOfSingleWrapper = builder.ParamsOfSingleWrapper;

			for(int i = 0;i < paramsOfSingleWrapper.Length;i++)
			{
			    if(_arrParams[i] != paramsOfSingleWrapper[i] && (_arrParams[i].ValuesCache == null || _arrParams[i].ValuesCache.CalculatedValue != paramsOfSingleWrapper[i]))
			    {
				    // When the builder returned fewer values than the function has parameters, the
				    // slot right after the copied values is filled with the matching original
				    // parameter.
				    if(paramsOfSingleWrapper.Length < _arrParams.Length)
				    {
					    IFormulaCalcNode[] temnodes = new IFormulaCalcNode[this._arrParams.Length];

					    Array.Copy(paramsOfSingleWrapper, 0, temnodes, 0, paramsOfSingleWrapper.Length);
					    temnodes[paramsOfSingleWrapper.Length] = this._arrParams[paramsOfSingleWrapper.Length];
					    paramsOfSingleWrapper = temnodes;
				    }

				    FormulaCalcNodeFunction changedNode = new FormulaCalcNodeFunction(_retMode, _value, paramsOfSingleWrapper);

					// 为了缓存事先计算的结果
				    if(_cachedResult == null)
				    {
					    _cachedResult = new FormulaNodeValuesCache();
				    }
				    // The rebuilt node shares this node's cache, so its result is visible through
				    // this node.
				    changedNode._cachedResult = _cachedResult;

				    return changedNode.ToSingleWrapper(relInfo, options);
			    }
			}

			return this.ToSingleWrapper(relInfo, options);
		}

		/// <summary>
		/// A function returning a value, or any function in array wrap mode, is wrapped
		/// unevaluated. A function returning a reference is evaluated first and its result is
		/// wrapped, with its cache updated.
		/// </summary>
		private IRangeDataWrapperFormulaNode ToSingleWrapper(FormulaCalcRelInfo relInfo, int options)
		{
			if(_value.ParamProperties.ReturnRefMode == RefMode.Value || RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				return new RangeDataWrapperSingle(this, _value.ParamProperties.ReturnRefMode, FormulaNodeType.Function, false);
			}

			IFormulaCalcNode newNode = this.Calculate(relInfo);

			if(_cachedResult != null)
			{
				_cachedResult.CalculatedValue = newNode;
			}

			IRangeDataWrapperFormulaNode wrapper = newNode.GetRangeDataWrapper(relInfo, options);

			// The evaluated result's wrapper is marked Array again when the function declares an
			// Array return mode.
			if(_value.ParamProperties.ReturnRefMode == RefMode.Array)
			{
				wrapper.RefMode = RefMode.Array;
			}

			return wrapper;
		}

		/// <summary>
		/// The shared cache state is only read when CacheForShare is set and the shareable type is
		/// not None, so _cachedResult must be set in that case. The shareable type is then narrowed
		/// by this node's own type.
		/// </summary>
		private RangeDataWrapperSingle ToSingleForArrayMode(FormulaCalcRelInfo relInfo, int options)
		{
			if(relInfo.CacheForShare && relInfo.SharedWrapperCacheType != ShareableDimensionType.None && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
			{
				relInfo.SharedWrapperCacheType &= GetShareableDimensionType(relInfo, true);
			}
			return new RangeDataWrapperSingle(this, RangeDataWrapperUtil.GetWrapMode(options), FormulaNodeType.Function, false);
		}

		/// <summary>
		/// Combines two parameter wrappers into the function's result wrapper. Both single: the
		/// function is evaluated once. One single: the single value is fixed and the other
		/// parameter supplies the items, its index given as the last argument. Neither single: the
		/// two wrappers are combined item by item.
		/// </summary>
		private IRangeDataWrapperFormulaNode BuildTwoWrapper(IRangeDataWrapperFormulaNode wrapper0, IRangeDataWrapperFormulaNode wrapper1, FormulaCalcRelInfo relInfo, int options, ShareableDimensionType origSDT)
		{
			IRangeDataWrapperFormulaNode wrapper;
			if(wrapper0.Single)
			{
				if(wrapper1.Single)
				{
					// With both inputs single there is nothing to share across cells, so the
					// shared cache is marked None and the original shareable dimension type is
					// restored. This line reads _cachedResult whenever CacheForShare is set.
					if(relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
					{
						_cachedResult.CachedWrapper = SharedWrapperCacheNone.Instance;
						relInfo.RecoverShareableDimensionType(origSDT);
					}
					// If both single values are the original parameters, this node is wrapped as
					// it is, without building a new node.
					if(wrapper0.GetValue(0, 0) == _arrParams[0]
					        && wrapper1.GetValue(0, 0) == _arrParams[1])
					{
						return ToSingleWrapper(relInfo, options);
					}

					IFormulaCalcNode[] tmpNodes = new IFormulaCalcNode[]{wrapper0.GetValue(0,0), wrapper1.GetValue(0, 0)};
					FormulaCalcNodeFunction changedNode = new FormulaCalcNodeFunction(_retMode, _value, tmpNodes);
					if(_cachedResult == null)
					{
						_cachedResult = new FormulaNodeValuesCache();
					}
					changedNode._cachedResult = _cachedResult;
					return changedNode.ToSingleWrapper(relInfo, options);
				}

				 // The null slot is filled with each item of wrapper1, while slot 0 keeps the
				 // single value of wrapper0.
				 IFormulaCalcNode[] tempNodes2 = new IFormulaCalcNode[]{wrapper0.GetValue(0,0), null};

				wrapper = new RangeDataWrapperCombinedWithAlg(_value.ParamProperties.ReturnRefMode, FormulaNodeType.Function,
					wrapper1, new CombinedAlgorithmFuncSingle(relInfo, this, tempNodes2, relInfo.BaseRow, relInfo.BaseColumn, 1), relInfo);
			}
			else if (wrapper1.Single)
			{
				var tempNodes3 = new IFormulaCalcNode[]{null,wrapper1.GetValue(0, 0)};

				wrapper = new RangeDataWrapperCombinedWithAlg(_value.ParamProperties.ReturnRefMode, FormulaNodeType.Function,
					wrapper0, new CombinedAlgorithmFuncSingle(relInfo, this, tempNodes3, relInfo.BaseRow, relInfo.BaseColumn, 0), relInfo);
			}
			else
    		{
				wrapper = RangeDataWrapperUtil.GetCombinedWrapper(_value.ParamProperties.ReturnRefMode, FormulaNodeType.Function, wrapper0, wrapper1, relInfo,
					new CombinedAlgorithmFuncTwo(relInfo, this, new IFormulaCalcNode[]{null,  null}, relInfo.BaseRow, relInfo.BaseColumn, 0, 1));
			}

			// When results are shared, the wrapper is replaced by its cached form and the
			// shareable dimension type is set back to origSDT.
			if(relInfo.CacheForShare && _cachedResult.CachedWrapper != SharedWrapperCacheNone.Instance)
			{
				wrapper = _cachedResult.BuildWrapperCache(wrapper, relInfo);
				relInfo.RecoverShareableDimensionType(origSDT);
			}

			return wrapper;
		}
	}
}
