/*
 * Defines the abstract base for operator nodes in a formula calculation tree, with helpers that
 * fetch operand values in the shape an operator needs. Derived operators supply arity, priority
 * and text output, and produce results through Calculate. The eight GetParam and IsParam helpers
 * share one branching scheme. Outside array-wrap mode, an operand in a non-array formula that does
 * not return an array is treated as one scalar; otherwise the operand answers for itself. In
 * array-wrap mode inside an array formula, each helper sets relInfo.IsDynamicArray and, for a
 * multi-cell formula area, narrows RangeFormulaArea to its top-left cell during the delegated
 * call, then restores both.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Utility;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// 操作符节点
	/// </summary>
	abstract class FormulaCalcNodeOperator : FormulaCalcNodeAbstract
	{
		/// <summary>
		/// 是否是一元操作符
		/// </summary>
		public abstract bool Unary { get; }

		/// <summary>
		/// 操作符优先级
		/// </summary>
		public abstract int Priority { get; }

		/// <summary>
		/// 操作符字符串
		/// </summary>
		public abstract string OperatorString { get; }

		/// <summary>
		/// 生成字符串表达式
		/// </summary>
		public abstract void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo);
		/// <summary>
		/// Holds no resources of its own, so there is nothing to release here.
		/// </summary>
		public override void Discharge()
        {

        }
		public override bool IsOperatorNode { get { return true; } }

		public override FormulaNodeType NodeType { get { return FormulaNodeType.Operator; } }

		/// <summary>
		/// An operator has no stored value; its value exists only after Calculate runs.
		/// </summary>
		public override object NodeValue
		{
			get { return null; }
		}

		/// <summary>
		/// Evaluates the operator first and passes the conversion on to the resulting node.
		/// </summary>
		public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
		{
			IFormulaCalcNode node = (Calculate(relInfo));
			// If Calculate hands back this same node, no value was produced, so null is passed to
			// the custom function instead of recursing into this method forever.
			if (node == this) return null;
			return node.ToCustomFunctionParam(relInfo);
		}

		/// <summary>
		/// Reduces to one value in two steps: Calculate gives the result node, and that node then
		/// picks its own single value.
		/// </summary>
		public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
		{
			return Calculate(relInfo).GetSingleValue(relInfo); ;
		}

		/// <summary>
		/// Never a simple value, because the result depends on evaluating the operands.
		/// </summary>
		public override bool SimpleValue { get { return false;} }

		public override bool HasCalculation
		{
			get { return true; }
		}

		/// <summary>
		/// 获取参数wrapper,用于操作符
		/// </summary>
		/// <param name="p">原节点</param>
		/// <param name="relInfo">计算上下文</param>
		/// <param name="options">是否展开数组等选项</param>
		/// <returns>wrapper对象</returns>
		internal IRangeDataWrapperFormulaNode GetParamWrapper(IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
        {
            // The non-array-wrap path decides from the formula kind and the operand's return mode
            // whether the operand can be collapsed to a scalar.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
				// A scalar is used only when all three checks pass: not an array formula, the
				// operand does not return an array, and the lowest option bit is clear. Otherwise
				// the operand builds its own range wrapper.
				if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array && (options & 1) == 0)
				{
					IFormulaCalcNode singleValue = p.GetSingleValue(relInfo);
					return new RangeDataWrapperSingle(p.GetSingleValue(relInfo), RefMode.Value, FormulaNodeType.Operator, false);
				}
				else return p.GetRangeDataWrapper(relInfo, options);
			}
            else
            {
                // In array-wrap mode, outside an array formula or inside an evaluation already
                // marked dynamic, the whole operand node is wrapped unevaluated as a single value.
                // This also stops nested operators from expanding the same operand again.
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray) return new RangeDataWrapperSingle(p, RefMode.Value, FormulaNodeType.Operator, false);
                else
                {
                    // The flag is raised before the operand is asked for its wrapper, so nested
                    // GetParam calls from that operand take the early single-value branch above.
                    relInfo.IsDynamicArray = true;
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    // A one-cell array formula can still yield a multi-cell result, so the operand
                    // is fetched in array mode and its shape is checked.
                    if (cellArea.IsSingle)
                    {
                        IRangeDataWrapperFormulaNode wrapper = p.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        // A multi-cell result is wrapped in FormulaCalcNodeArrayWrapper and
                        // presented as one value, so the operator receives the entire array as a
                        // single operand.
                        if (!wrapper.Single)
                        {
                            wrapper = new RangeDataWrapperSingle(new FormulaCalcNodeArrayWrapper(wrapper), RefMode.Value, FormulaNodeType.Operator, false);
                        }
                        // The flag was false when this branch was entered, so clearing it returns
                        // relInfo to its earlier state.
                        relInfo.IsDynamicArray = false;
                        return wrapper;
                    }
                    else
                    {
                        // For a multi-cell formula area, such as rows 2 to 4 and columns 1 to 2,
                        // the area is narrowed to the single cell at row 2, column 1 while the
                        // operand is expanded.
                        relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                        IRangeDataWrapperFormulaNode wrapper = p.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        // The caller's full area is put back afterwards, so later operands and
                        // cells see the original array-formula range.
                        relInfo.RangeFormulaArea = cellArea;
                        relInfo.IsDynamicArray = false;
                        return wrapper;
                    }
                }
            }            
		}
		/// <summary>
		/// 判断IFormulaCalcNode是否是或包含一个值
		/// </summary>
		/// <param name="p">原始计算对象</param>
		/// <param name="relInfo">上下文信息</param>
		/// <param name="options">展开选项</param>
		/// <returns>是否是或包含一个值</returns>
		internal bool IsParamSingle(IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
		{
            // Follows the same three-way split as GetParamWrapper. Here, though, a single-cell
            // formula area in array-wrap mode answers true directly rather than inspecting the
            // operand.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
				// An operand that is being collapsed to a scalar counts as single without being
				// examined.
				if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array) return true;
				else return p.IsSingle(relInfo, options);
			}
            else
            {
                // Any of these conditions means GetParamWrapper would hand back one value, so true
                // is returned without touching the operand.
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray || relInfo.RangeFormulaArea.IsSingle) return true;
                else
                {
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    // The operand is queried under the same temporary state GetParamWrapper uses:
                    // dynamic flag raised and area narrowed to its top-left cell. Both are reset
                    // before returning.
                    relInfo.IsDynamicArray = true;
                    relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                    bool result = p.IsSingle(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                    relInfo.RangeFormulaArea = cellArea;
                    relInfo.IsDynamicArray = false;
                    return result;
                }
            }
		}

        /// <summary>
        /// 判断完整的区域是不是单行
        /// </summary>
        /// <param name="p">原始计算节点</param>
        /// <param name="relInfo">上下文</param>
        /// <param name="options">展开选项</param>
        internal bool IsParamSingleRow(IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
        {
            // Applies the single-row test under the same rules as IsParamSingle. A scalar or a
            // single-value case counts as one row.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array) return true;
                else return p.IsSingleRow(relInfo, options);
            }
            else
            {
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray || relInfo.RangeFormulaArea.IsSingle) return true;
                else
                {
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    relInfo.IsDynamicArray = true;
                    relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                    bool result = p.IsSingleRow(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                    relInfo.RangeFormulaArea = cellArea;
                    relInfo.IsDynamicArray = false;
                    return result;
                }
            }
        }

        /// <summary>
        /// 判断完整的区域是不是单列
        /// </summary>
        internal bool IsParamSingleColumn(IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
        {
            // Applies the single-column test under the same rules as IsParamSingle. A scalar or a
            // single-value case counts as one column.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array) return true;
                else return p.IsSingleColumn(relInfo, options);
            }
            else
            {
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray || relInfo.RangeFormulaArea.IsSingle) return true;
                else
                {
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    relInfo.IsDynamicArray = true;
                    relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                    bool result = p.IsSingleColumn(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                    relInfo.RangeFormulaArea = cellArea;
                    relInfo.IsDynamicArray = false;
                    return result;
                }
            }
        }

		/// <summary>
		/// 获取计算对象所占的格式目，非数组返回1
		/// </summary>
		/// <param name="p">原始的计算数据</param>
		/// <param name="relInfo">上下文</param>
		/// <param name="options">展开选项</param>
		/// <returns>所占格子数目</returns>
		internal long GetParamDimension(IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
		{
            // Returns DIMENSION_SINGLE wherever IsParamSingle would return true through its
            // shortcuts. Otherwise the operand reports its own cell count.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
				if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array)
				{ return FormulaCalcNodeAbstract.DIMENSION_SINGLE; }
				else return p.GetDimension(relInfo, options);
			}
            else
            {
                // Uses the same shortcut conditions as IsParamSingle in array-wrap mode.
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray || relInfo.RangeFormulaArea.IsSingle) return DIMENSION_SINGLE;
                else
                {
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    relInfo.IsDynamicArray = true;
                    relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                    // The count is taken under the narrowed area and raised dynamic flag, then the
                    // caller's state is restored.
                    long dimension = p.GetDimension(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                    relInfo.RangeFormulaArea = cellArea;
                    relInfo.IsDynamicArray = false;
                    return dimension;
                }
            }
		}
		/// <summary>
		/// 返回参数中指定位置的值。
		/// </summary>
		/// <param name="rangeInfo">返回子区域信息</param>
		/// <param name="p">参数节点</param>
		/// <param name="relInfo">上下文</param>
		/// <param name="options">是否展开数组等操作</param>
		internal IFormulaCalcNode GetParamItem(int[] rangeInfo, IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
		{
            // rangeInfo is an output array. For a scalar operand, both entries are set to 1,
            // describing a one-by-one block.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
				if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array)
				{
					// The operand itself stands for its only item, so it is returned unchanged.
					rangeInfo[0] = 1; rangeInfo[1] = 1;
					return p;
				}
				else return p.GetItem(rangeInfo, relInfo, options);
			}
            else
            {
                // Unlike the IsParam helpers, a single-cell formula area is not a shortcut here;
                // it is handled below so that array results can be wrapped.
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray)
                {
                    rangeInfo[0] = 1; rangeInfo[1] = 1;
                    return p;
                }
                else
                {
                    // Raised before the operand is expanded, so nested helper calls treat it as
                    // single. Cleared before returning.
                    relInfo.IsDynamicArray = true;
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    IFormulaCalcNode node;
                    if (cellArea.IsSingle)
                    {
                        IRangeDataWrapperFormulaNode wrapper = p.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        rangeInfo[0] = 1; rangeInfo[1] = 1;
                        // A single-value wrapper is marked IsIdle before its only cell at (0, 0)
                        // is read, and that cell becomes the returned item.
                        if (wrapper.Single)
                        {
                            wrapper.IsIdle = true;
                            node = wrapper.GetValue(0, 0);
                        }
                        else
                        {
                            // A multi-cell result is returned as one array node, and rangeInfo
                            // still reports a one-by-one item.
                            node = new FormulaCalcNodeArrayWrapper(wrapper);
                        }
                    }
                    else
                    {
                        // In the multi-cell case, the operand picks its item under the
                        // top-left-cell area, then the original area is restored.
                        relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                        node = p.GetItem(rangeInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        relInfo.RangeFormulaArea = cellArea;
                    }
                    relInfo.IsDynamicArray = false;
                    return node;
                }
            }
		}
		/// <summary>
		/// 返回参数中指定行内的数据片
		/// </summary>
		/// <param name="rowInfo">返回子区域信息</param>
		/// <param name="p">参数节点</param>
		/// <param name="relInfo">上下文</param>
		/// <param name="options">选项</param>
		/// <returns>指定片段</returns>
		internal IFormulaCalcNode GetParamRow(int[] rowInfo, IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
		{
            // Works like GetParamItem, but rowInfo[0] reports a single row, and GetRow is used for
            // the multi-cell formula area.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
				if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array)
				{
					// A scalar operand counts as exactly one row and is returned unchanged.
					rowInfo[0] = 1;
					return p;
				}
				else return p.GetRow(rowInfo,relInfo, options);
			}
            else
            {
                // Inside an evaluation already marked dynamic, or outside an array formula, the
                // operand is returned whole as one row.
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray)
                {
                    rowInfo[0] = 1;
                    return p;
                }
                else
                {
                    // Uses the same flag handling and area narrowing as GetParamItem.
                    relInfo.IsDynamicArray = true;
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    IFormulaCalcNode node;
                    if (cellArea.IsSingle)
                    {
                        IRangeDataWrapperFormulaNode wrapper = p.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        rowInfo[0] = 1;
                        if (wrapper.Single)
                        {
                            wrapper.IsIdle = true;
                            node = wrapper.GetValue(0, 0);
                        }
                        else
                        {
                            node = new FormulaCalcNodeArrayWrapper(wrapper);
                        }
                    }
                    else
                    {
                        relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                        node = p.GetRow(rowInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        relInfo.RangeFormulaArea = cellArea;
                    }
                    relInfo.IsDynamicArray = false;
                    return node;
                }
            }
		}
		/// <summary>
		/// 返回参数中指定列内的数据片
		/// </summary>
		/// <param name="columnInfo">返回子区域信息</param>
		/// <param name="p">参数节点</param>
		/// <param name="relInfo">上下文</param>
		/// <param name="options">选项</param>
		/// <returns>指定片段</returns>
		internal IFormulaCalcNode GetParamColumn(int[] columnInfo, IFormulaCalcNode p, FormulaCalcRelInfo relInfo, int options)
		{
            // Works like GetParamRow, but for columns: columnInfo[0] reports one column, and
            // GetColumn is used for the multi-cell formula area.
            if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
				if (!relInfo.IsArrayFormula && p.RetMode != RefMode.Array)
				{
					columnInfo[0] = 1;
					return p;
				}
				else return p.GetColumn(columnInfo, relInfo, options);
			}
            else
            {
                // Outside an array formula or inside a dynamic evaluation, the operand is returned
                // whole as one column.
                if (!relInfo.IsArrayFormula || relInfo.IsDynamicArray)
                {
                    columnInfo[0] = 1;
                    return p;
                }
                else
                {
                    relInfo.IsDynamicArray = true;
                    CellArea cellArea = relInfo.RangeFormulaArea;
                    IFormulaCalcNode node;
                    if (cellArea.IsSingle)
                    {
                        IRangeDataWrapperFormulaNode wrapper = p.GetRangeDataWrapper(relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        columnInfo[0] = 1;
                        if (wrapper.Single)
                        {
                            wrapper.IsIdle = true;
                            node = wrapper.GetValue(0, 0);
                        }
                        else
                        {
                            node = new FormulaCalcNodeArrayWrapper(wrapper);
                        }
                    }
                    else
                    {
                        relInfo.RangeFormulaArea = CellArea.CreateCellArea(cellArea.StartRow, cellArea.StartColumn);
                        node = p.GetColumn(columnInfo, relInfo, RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Array));
                        relInfo.RangeFormulaArea = cellArea;
                    }
                    // The flag is cleared on both paths, so the next operand starts from the state
                    // the caller had.
                    relInfo.IsDynamicArray = false;
                    return node;
                }
            }
		}
	}
}
