/*
 * Binary operator nodes for a formula calculation tree: text concatenation, the comma list, the
 * five arithmetic operators, and the range and intersection operators on cell references. The
 * abstract base holds the left and right operands and an optional values cache. In the base class,
 * Calculate evaluates through each subclass's CalculateOpr and keeps the result in that cache once
 * one has been created. Array and range evaluation goes through GetRangeDataWrapper instead, which
 * wraps each operand, merges them with a combined algorithm and can store the wrapper for reuse
 * across shared formulas. Static factories build the concrete operators; CreateInstance and
 * CreateTreeNodeInstance let the base class rebuild a node of the same kind with new operands or
 * convert it back to a parse-tree node.
 */
using Aspose.Cells.Extension;
using Aspose.Cells.Innerac;
using System;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using System.Text;
using System.Collections;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Abstract base for every two-operand calculation node; each subclass supplies its token id,
	/// display string, priority and CalculateOpr, while the base handles caching, cloning, shifting
	/// and array evaluation.
	/// </summary>
	internal abstract class FormulaCalcNodeOperatorTwo : FormulaCalcNodeOperator
	{
		/// <summary>
		/// Shared counter; each constructed operator takes the current value into _sn and
		/// increments it, so instances get increasing sequence numbers.
		/// </summary>
		private static int SN = 1;

		/// <summary>
		/// Sequence number of this instance, printed only by the indented ToString form as
		/// "[OPRn]".
		/// </summary>
		private int _sn = SN++;

		/// <summary>
		/// Left operand. Concat and the math operators handle a null operand, treating it as empty
		/// text or 0.0 respectively.
		/// </summary>
		protected IFormulaCalcNode _left;

		protected IFormulaCalcNode _right;

		/// <summary>
		/// Optional per-node cache holding a computed value and/or a shared range wrapper; it stays
		/// null until Cache or GetRangeDataWrapper creates one, and UpdateCache clears it when an
		/// operand changes.
		/// </summary>
		protected FormulaNodeValuesCache _cachedValue;

		/// <summary>
		/// Text concatenation operator "&amp;"; both operands are reduced to single values and
		/// converted to strings.
		/// </summary>
		private class FormulaCalcNodeOperatorConcat : FormulaCalcNodeOperatorTwo
		{
			public override byte TokenId
			{
				get
				{
					return 8;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorConcat();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceConcat();
			}

			public override string OperatorString
			{
				get
				{
					return "&";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append("&");
			}

			/// <summary>
			/// Priority values used in this file run from 1 for range up to 6 for list;
			/// concatenation shares 5 with intersection.
			/// </summary>
			public override int Priority
			{
				get
				{
					return 5;
				}
			}

			/// <summary>
			/// IsRoot is cleared while the operands are evaluated and restored on every return
			/// path. Errors take precedence left first, and an operand that cannot become text
			/// gives #VALUE!. A null operand adds nothing, so left "ab" with a null right gives
			/// "ab", and two nulls give the shared empty-string node.
			/// </summary>
			protected override IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo)
			{
				string leftStr = null;
				bool isRoot = relInfo.IsRoot;
				relInfo.IsRoot = false;
				// This local shadows the field and is reused for the right operand below.
				IFormulaCalcNode _left = base._left;
				if (_left != null)
				{
					_left = _left.GetSingleValue(relInfo);
					if (_left != null)
					{
						if (_left.IsErrorNode)
						{
							relInfo.IsRoot = isRoot;
							return _left;
						}
						// The conversion returns null rather than an error node when the value has
						// no text form, which is mapped to #VALUE! here.
						FormulaCalcNodeString formulaCalcNodeString = _left.ToStringValue(relInfo);
						if (formulaCalcNodeString == null)
						{
							relInfo.IsRoot = isRoot;
							return FormulaNodeError.ValueInstance;
						}
						leftStr = formulaCalcNodeString.StringValue;
					}
				}
				string rightStr = null;
				_left = base._right;
				if (_left != null)
				{
					_left = _left.GetSingleValue(relInfo);
					if (_left != null)
					{
						if (_left.IsErrorNode)
						{
							relInfo.IsRoot = isRoot;
							return _left;
						}
						FormulaCalcNodeString formulaCalcNodeString2 = _left.ToStringValue(relInfo);
						if (formulaCalcNodeString2 == null)
						{
							relInfo.IsRoot = isRoot;
							return FormulaNodeError.ValueInstance;
						}
						rightStr = formulaCalcNodeString2.StringValue;
					}
				}
				// IsRoot is restored before combining so the caller's state is intact whichever
				// branch returns.
				relInfo.IsRoot = isRoot;
				if (leftStr == null)
				{
					if (rightStr == null)
					{
						return FormulaCalcNodeString.VALUENODE_EMPTY;
					}
					return new FormulaCalcNodeString(rightStr);
				}
				if (rightStr == null)
				{
					return new FormulaCalcNodeString(leftStr);
				}
				return new FormulaCalcNodeString(leftStr + rightStr);
			}
		}

		/// <summary>
		/// Comma list operator that builds a multi-area argument; it is never evaluated to a value
		/// itself but is read through wrappers or flattened for custom functions.
		/// </summary>
		private class FormulaCalcNodeOperatorList : FormulaCalcNodeOperatorTwo
		{
			public override byte TokenId
			{
				get
				{
					return 16;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorList();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceList();
			}

			/// <summary>
			/// Lists never hold their own values cache, so the shared-cache path in
			/// GetRangeDataWrapper will not create one for this node.
			/// </summary>
			public override bool AcceptCache => false;

			/// <summary>
			/// Creates no cache on this node; with recursive set it only forwards the request to
			/// both operands.
			/// </summary>
			public override void Cache(bool recursive)
			{
				if (recursive)
				{
					_left.Cache(true);
					_right.Cache(true);
				}
			}

			public override string OperatorString
			{
				get
				{
					return ",";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append(',');
			}

			public override int Priority
			{
				get
				{
					return 6;
				}
			}

			/// <summary>
			/// Array on the left wins outright; otherwise the right operand's mode is used unless
			/// it is Value, in which case the left one is. For example, left Reference with right
			/// Value gives Reference.
			/// </summary>
			public override RefMode RetMode
			{
				get
				{
					RefMode retMode = this._left.RetMode;
					if (retMode == RefMode.Array)
					{
						return retMode;
					}
					RefMode retMode2 = base._right.RetMode;
					if (retMode2 == RefMode.Value)
					{
						return retMode;
					}
					return retMode2;
				}
			}

			/// <summary>
			/// Same rule as RetMode, but using each operand's mode after calculation.
			/// </summary>
			public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
			{
				RefMode calculatedRetMode = this._left.GetCalculatedRetMode(relInfo);
				if (calculatedRetMode == RefMode.Array)
				{
					return calculatedRetMode;
				}
				RefMode calculatedRetMode2 = base._right.GetCalculatedRetMode(relInfo);
				if (calculatedRetMode2 == RefMode.Value)
				{
					return calculatedRetMode;
				}
				return calculatedRetMode2;
			}

			/// <summary>
			/// The list is its own result; callers consume it through wrappers or
			/// ToCustomFunctionParam.
			/// </summary>
			protected override IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo)
			{
				return this;
			}

			public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
			{
				return this;
			}

			/// <summary>
			/// A list cannot be reduced to one value, so any scalar context gets #VALUE!.
			/// </summary>
			public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
			{
				return FormulaNodeError.ValueInstance;
			}

			/// <summary>
			/// Counts as single only when the whole list is being wrapped as one array item.
			/// </summary>
			public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
			{
				return RangeDataWrapperUtil.IsArrayWrapMode(options);
			}

			/// <summary>
			/// Outside array wrap mode the list is one row only when every non-null operand is one
			/// row.
			/// </summary>
			public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if ((base._left != null && !base._left.IsSingleRow(relInfo, options)) || (base._right != null && !base._right.IsSingleRow(relInfo, options)))
				{
					return false;
				}
				return true;
			}

			public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return true;
				}
				if ((base._left != null && !base._left.IsSingleColumn(relInfo, options)) || (base._right != null && !base._right.IsSingleColumn(relInfo, options)))
				{
					return false;
				}
				return true;
			}

			/// <summary>
			/// In array wrap mode the list is one 1x1 item. When bit value 2 of options is clear, a
			/// 1x1 #VALUE! is returned. Otherwise a list wrapper is built, the value at the
			/// requested row and column in rangeInfo is read, and rangeInfo is overwritten with the
			/// wrapper's row and column counts.
			/// </summary>
			public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					rangeInfo[0] = 1;
					rangeInfo[1] = 1;
					return this;
				}
				if ((options & 2) == 0)
				{
					rangeInfo[0] = 1;
					rangeInfo[1] = 1;
					return FormulaNodeError.ValueInstance;
				}
				IRangeDataWrapperFormulaNode val = new RangeDataWrapperList(RefMode.Reference, FormulaNodeType.Operator, this, relInfo, RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Reference);
				IFormulaCalcNode value = val.GetValue(rangeInfo[0], rangeInfo[1]);
				rangeInfo[0] = val.RowCount;
				rangeInfo[1] = val.ColumnCount;
				return value;
			}

			/// <summary>
			/// Mirrors GetItem: the list itself as one item in array wrap mode, #VALUE! when bit
			/// value 2 of options is clear, otherwise a list wrapper over its areas.
			/// </summary>
			public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return new RangeDataWrapperSingle(this, RefMode.Reference, FormulaNodeType.Operator, false);
				}
				if ((options & 2) == 0)
				{
					return new RangeDataWrapperSingle(FormulaNodeError.ValueInstance, RefMode.Reference, FormulaNodeType.Operator, false);
				}
				return new RangeDataWrapperList(RefMode.Reference, FormulaNodeType.Operator, this, relInfo, RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Reference);
			}

			/// <summary>
			/// Flattens nested lists depth first into an object array. A list whose left operand is
			/// list(x, y) and whose right is z yields three entries, one each for x, y and z.
			/// </summary>
			public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
			{
				ArrayList arrayList = new ArrayList(4);
				ToCustomFunctionParam(this._left, relInfo, arrayList);
				ToCustomFunctionParam(base._right, relInfo, arrayList);
				object[] array = new object[arrayList.Count];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = arrayList[i];
				}
				return array;
			}

			/// <summary>
			/// A null operand becomes a null entry, so the array keeps one slot per list position.
			/// </summary>
			private void ToCustomFunctionParam(IFormulaCalcNode child, FormulaCalcRelInfo relInfo, ArrayList al)
			{
				if (child == null)
				{
					al.Add(null);
				}
				else if (child.TokenId == 16)
				{
					// Token 16 marks a nested list; its operands are expanded in place rather than
					// converted as one parameter.
					FormulaCalcNodeOperatorList child2 = (FormulaCalcNodeOperatorList)child;
					ToCustomFunctionParam(child2._left, relInfo, al);
					ToCustomFunctionParam(child2._right, relInfo, al);
				}
				else
				{
					al.Add(child.ToCustomFunctionParam(relInfo));
				}
			}
		}

		/// <summary>
		/// Base for the arithmetic operators: each operand is reduced to one value and converted to
		/// a double before the subclass's Calc runs on the two numbers.
		/// </summary>
		private abstract class FormulaCalcNodeOperatorMath : FormulaCalcNodeOperatorTwo
		{
			/// <summary>
			/// Receives the numeric operands, the calculator from the calculation options and the
			/// caller's IsRoot flag.
			/// </summary>
			protected abstract IFormulaCalcNode Calc(double leftCalcValue, double rightCalcValue, IMathCalculator calc, bool isRoot);

			protected override IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo)
			{
				IFormulaCalcNode left = base._left;
				IFormulaCalcNode right = base._right;
				bool isRoot = relInfo.IsRoot;
				bool require15Digits = relInfo.Require15Digits;
				relInfo.IsRoot = false;
				// Operands are evaluated with IsRoot off and Require15Digits on; both flags are
				// restored before every return.
				relInfo.Require15Digits = true;
				// An absent operand counts as 0.0.
				double leftCalcValue = 0.0;
				double rightCalcValue;
				if (left != null)
				{
					left = left.GetSingleValue(relInfo);
					if (left.IsErrorNode)
					{
						relInfo.IsRoot = isRoot;
						relInfo.Require15Digits = require15Digits;
						return left;
					}
					// Conversion accepts the SBN value types; a null result means the value is not
					// numeric and becomes #VALUE!.
					FormulaCalcNodeDouble formulaCalcNodeDouble = left.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
					if (formulaCalcNodeDouble == null)
					{
						relInfo.IsRoot = isRoot;
						relInfo.Require15Digits = require15Digits;
						return FormulaNodeError.ValueInstance;
					}
					leftCalcValue = formulaCalcNodeDouble.DoubleValue;
				}
				rightCalcValue = 0.0;
				if (right != null)
				{
					right = right.GetSingleValue(relInfo);
					if (right.IsErrorNode)
					{
						relInfo.IsRoot = isRoot;
						relInfo.Require15Digits = require15Digits;
						return right;
					}
					FormulaCalcNodeDouble formulaCalcNodeDouble2 = right.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
					if (formulaCalcNodeDouble2 == null)
					{
						relInfo.IsRoot = isRoot;
						relInfo.Require15Digits = require15Digits;
						return FormulaNodeError.ValueInstance;
					}
					rightCalcValue = formulaCalcNodeDouble2.DoubleValue;
				}
				relInfo.IsRoot = isRoot;
				relInfo.Require15Digits = require15Digits;
				// Flags are already restored, so Calc runs with the caller's settings and gets the
				// original IsRoot value.
				return Calc(leftCalcValue, rightCalcValue, relInfo.Cache.CalcOptions.InnerMathCalculator, isRoot);
			}
		}

		private class FormulaCalcNodeOperatorAdd : FormulaCalcNodeOperatorMath
		{
			public override byte TokenId
			{
				get
				{
					return 3;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorAdd();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceAdd();
			}

			public override string OperatorString
			{
				get
				{
					return "+";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append("+");
			}

			public override int Priority
			{
				get
				{
					return 4;
				}
			}

			/// <summary>
			/// Addition goes through CalcMath.Add with the IsRoot flag rather than through the
			/// supplied calculator.
			/// </summary>
			protected override IFormulaCalcNode Calc(double leftCalcValue, double rightCalcValue, IMathCalculator calc, bool isRoot)
			{
				return new FormulaCalcNodeDouble(CalcMath.Add(leftCalcValue, rightCalcValue, isRoot));
			}
		}

		private class FormulaCalcNodeOperatorMinus : FormulaCalcNodeOperatorMath
		{
			public override byte TokenId
			{
				get
				{
					return 4;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorMinus();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceMinus();
			}

			public override string OperatorString
			{
				get
				{
					return "-";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append("-");
			}

			public override int Priority
			{
				get
				{
					return 4;
				}
			}

			protected override IFormulaCalcNode Calc(double leftCalcValue, double rightCalcValue, IMathCalculator calc, bool isRoot)
			{
				// Subtraction is addition of the negated right value, so 7 - 2 is computed as
				// Add(7, -2) with the same IsRoot handling as "+".
				return new FormulaCalcNodeDouble(CalcMath.Add(leftCalcValue, -rightCalcValue, isRoot));
			}
		}

		private class FormulaCalcNodeOperatorMultiply : FormulaCalcNodeOperatorMath
		{
			public override byte TokenId
			{
				get
				{
					return 5;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorMultiply();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceMultiply();
			}

			public override string OperatorString
			{
				get
				{
					return "*";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append("*");
			}

			public override int Priority
			{
				get
				{
					return 3;
				}
			}

			protected override IFormulaCalcNode Calc(double leftCalcValue, double rightCalcValue, IMathCalculator calc, bool isRoot)
			{
				// Multiplication is delegated to the calculator from the calculation options.
				return new FormulaCalcNodeDouble(calc.Multiply(leftCalcValue, rightCalcValue));
			}
		}

		private class FormulaCalcNodeOperatorDiv : FormulaCalcNodeOperatorMath
		{
			public override byte TokenId
			{
				get
				{
					return 6;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorDiv();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceDiv();
			}

			public override string OperatorString
			{
				get
				{
					return "/";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append("/");
			}

			public override int Priority
			{
				get
				{
					return 3;
				}
			}

			protected override IFormulaCalcNode Calc(double leftCalcValue, double rightCalcValue, IMathCalculator calc, bool isRoot)
			{
				// A zero divisor is caught before the calculator is called and yields #DIV/0!, so
				// 1/0 returns the error node instead of a double.
				if (rightCalcValue == 0.0)
				{
					return FormulaNodeError.DivInstance;
				}
				return new FormulaCalcNodeDouble(calc.Divide(leftCalcValue, rightCalcValue));
			}
		}

		private class FormulaCalcNodeOperatorPower : FormulaCalcNodeOperatorMath
		{
			public override byte TokenId
			{
				get
				{
					return 7;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorPower();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstancePower();
			}

			public override string OperatorString
			{
				get
				{
					return "^";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append("^");
			}

			public override int Priority
			{
				get
				{
					return 2;
				}
			}

			protected override IFormulaCalcNode Calc(double leftCalcValue, double rightCalcValue, IMathCalculator calc, bool isRoot)
			{
				// Power returns a node directly, so CalcPower decides both the number and any
				// error result.
				return CalcFuncWithFixedParams.CalcPower(leftCalcValue, rightCalcValue);
			}
		}

		/// <summary>
		/// Base for the reference operators ":" and " ". Both operands must evaluate to raw
		/// references compatible in sheet, and the result is always a reference node or an error.
		/// Shape queries evaluate the operator and ask the resulting reference, except in array
		/// wrap mode where the node is one item.
		/// </summary>
		private abstract class FormulaCalcNodeOperatorReference : FormulaCalcNodeOperatorTwo
		{
			/// <summary>
			/// Same mode rule as the list operator: Array on the left wins, otherwise the right
			/// mode unless it is Value.
			/// </summary>
			public override RefMode RetMode
			{
				get
				{
					RefMode retMode = this._left.RetMode;
					if (retMode == RefMode.Array)
					{
						return retMode;
					}
					RefMode retMode2 = base._right.RetMode;
					if (retMode2 == RefMode.Value)
					{
						return retMode;
					}
					return retMode2;
				}
			}

			/// <summary>
			/// After calculation a reference operator always reports Reference, whatever its
			/// operands are.
			/// </summary>
			public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
			{
				return RefMode.Reference;
			}

			/// <summary>
			/// The operands' shareable dimensions are intersected bitwise. When useRange is false,
			/// a cached result further narrows the set.
			/// </summary>
			public override ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange)
			{
				ShareableDimensionType val = this._left.GetShareableDimensionType(relInfo, useRange) & base._right.GetShareableDimensionType(relInfo, useRange);
				if (useRange)
				{
					return val;
				}
				if (base._cachedValue != null && base._cachedValue.CalculatedValue != null)
				{
					val &= base._cachedValue.CalculatedValue.GetShareableDimensionType(relInfo, useRange);
				}
				return val;
			}

			/// <summary>
			/// Returns true if either operand moved, after shifting the cache too. Otherwise, with
			/// a cached result and useRange false, a row-only move needs SharedVertically, a
			/// column-only move needs SharedHorizontally and a move in both needs All; the method
			/// returns true when the cached result lacks that sharing, false for no move, and true
			/// when nothing is cached.
			/// </summary>
			public override bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
			{
				bool flag = this._left.Shift(relInfo, origRow, origCol, useRange);
				if (base._right.Shift(relInfo, origRow, origCol, useRange))
				{
					flag = true;
				}
				if (flag)
				{
					if (base._cachedValue != null)
					{
						base._cachedValue.Shift(relInfo, origRow, origCol, useRange);
					}
					return true;
				}
				if (useRange)
				{
					return false;
				}
				if (base._cachedValue != null && base._cachedValue.CalculatedValue != null)
				{
					if (relInfo.BaseRow != origRow)
					{
						if (relInfo.BaseColumn != origCol)
						{
							return base._cachedValue.CalculatedValue.GetShareableDimensionType(relInfo, useRange) != ShareableDimensionType.All;
						}
						return (base._cachedValue.CalculatedValue.GetShareableDimensionType(relInfo, useRange) & ShareableDimensionType.SharedVertically) == 0;
					}
					if (relInfo.BaseColumn == origCol)
					{
						return false;
					}
					return (base._cachedValue.CalculatedValue.GetShareableDimensionType(relInfo, useRange) & ShareableDimensionType.SharedHorizontally) == 0;
				}
				return true;
			}

			/// <summary>
			/// Reference operators always ask for recursive calculation, unlike the base, which
			/// asks its operands.
			/// </summary>
			public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
			{
				return true;
			}

			/// <summary>
			/// Array calculation needs no per-element path here; the operator is evaluated as a
			/// whole reference.
			/// </summary>
			public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
			{
				return Calculate(relInfo);
			}

			/// <summary>
			/// Each operand is forced to a raw reference; errors propagate with the left checked
			/// first, and any non-reference result gives #VALUE!. Note that IsRoot is restored
			/// before the right error check.
			/// </summary>
			protected override IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo)
			{
				bool isRoot = relInfo.IsRoot;
				relInfo.IsRoot = false;
				IFormulaCalcNode val = FormulaNodeValueUtil.RequireRawReference(this._left, relInfo);
				if (val.IsErrorNode)
				{
					relInfo.IsRoot = isRoot;
					return val;
				}
				IFormulaCalcNode val2 = FormulaNodeValueUtil.RequireRawReference(base._right, relInfo);
				relInfo.IsRoot = isRoot;
				if (val2.IsErrorNode)
				{
					return val2;
				}
				if (!val.IsReferenceNode || !val2.IsReferenceNode)
				{
					return FormulaNodeError.ValueInstance;
				}
				// Casts are valid because IsReferenceNode was checked on both values just above.
				RangeReference rangeReference = ((FormulaCalcNodeReference)val).RangeReference;
				RangeReference rangeReference2 = ((FormulaCalcNodeReference)val2).RangeReference;
				ExternalSheet externalSheet = rangeReference.ExternalSheet;
				if (externalSheet == null)
				{
					// Left has no sheet qualifier: a qualified right side must be on the current
					// sheet of an internal supbook, else #VALUE!.
					externalSheet = rangeReference2.ExternalSheet;
					if (externalSheet != null && (!relInfo.Cache.IsInternalSupbook(externalSheet.SupbookIndex) || externalSheet.FirstSheet != relInfo.SheetIndex))
					{
						return FormulaNodeError.ValueInstance;
					}
					// The right side's qualifier named the current sheet, so the result is built
					// without a sheet qualifier.
					externalSheet = null;
				}
				else if (rangeReference2.ExternalSheet == null)
				{
					// Right has no qualifier: the left qualifier must be the current sheet of an
					// internal supbook, else #VALUE!; the left qualifier is then kept for the
					// result.
					if (!relInfo.Cache.IsInternalSupbook(externalSheet.SupbookIndex) || externalSheet.FirstSheet != relInfo.SheetIndex)
					{
						return FormulaNodeError.ValueInstance;
					}
				}
				else if (externalSheet.SupbookIndex != rangeReference2.ExternalSheet.SupbookIndex || externalSheet.FirstSheet != rangeReference2.ExternalSheet.FirstSheet)
				{
					// Both qualified: supbook and first sheet must match exactly, otherwise
					// #VALUE!.
					return FormulaNodeError.ValueInstance;
				}
				return Calc(rangeReference, rangeReference2, externalSheet, relInfo);
			}

			/// <summary>
			/// In array wrap mode the unevaluated operator is one item; otherwise the computed
			/// reference supplies the wrapper.
			/// </summary>
			public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return new RangeDataWrapperSingle(this, RefMode.Reference, FormulaNodeType.Operator, false);
				}
				return Calculate(relInfo).GetRangeDataWrapper(relInfo, options);
			}

			public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
			{
				if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return Calculate(relInfo).IsSingle(relInfo, options);
				}
				return true;
			}

			public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
			{
				if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return Calculate(relInfo).IsSingleRow(relInfo, options);
				}
				return true;
			}

			public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
			{
				if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return Calculate(relInfo).IsSingleColumn(relInfo, options);
				}
				return true;
			}

			/// <summary>
			/// Array wrap mode reports a single cell; otherwise the dimension of the computed
			/// reference is returned.
			/// </summary>
			public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					return DIMENSION_SINGLE;
				}
				return Calculate(relInfo).GetDimension(relInfo, options);
			}

			/// <summary>
			/// rangeInfo is set to 1x1 when the operator is kept whole; otherwise the computed
			/// reference fills it.
			/// </summary>
			public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					rangeInfo[0] = 1;
					rangeInfo[1] = 1;
					return this;
				}
				return Calculate(relInfo).GetItem(rangeInfo, relInfo, options);
			}

			public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					rowInfo[0] = 1;
					return this;
				}
				return Calculate(relInfo).GetRow(rowInfo, relInfo, options);
			}

			public override IFormulaCalcNode GetColumn(int[] colInfo, FormulaCalcRelInfo relInfo, int options)
			{
				if (RangeDataWrapperUtil.IsArrayWrapMode(options))
				{
					colInfo[0] = 1;
					return this;
				}
				return Calculate(relInfo).GetColumn(colInfo, relInfo, options);
			}

			/// <summary>
			/// Combines two references that are already on the same sheet; externalSheet is the
			/// qualifier for the result, or null for the current sheet.
			/// </summary>
			protected abstract IFormulaCalcNode Calc(RangeReference leftRef, RangeReference rightRef, ExternalSheet externalSheet, FormulaCalcRelInfo relInfo);
		}

		/// <summary>
		/// Range operator ":" giving the smallest rectangle that covers both references.
		/// </summary>
		private class FormulaCalcNodeOperatorRange : FormulaCalcNodeOperatorReference
		{
			public override byte TokenId
			{
				get
				{
					return 17;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorRange();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceRange();
			}

			public override string OperatorString
			{
				get
				{
					return ":";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append(":");
			}

			public override int Priority
			{
				get
				{
					return 1;
				}
			}

			/// <summary>
			/// Bounding box of both operands. Left rows 2-4, columns 1-1 with right rows 6-6,
			/// columns 3-3 gives rows 2-6, columns 1-3. When start equals end in both directions a
			/// single-cell reference is built instead.
			/// </summary>
			protected override IFormulaCalcNode Calc(RangeReference leftRef, RangeReference rightRef, ExternalSheet externalSheet, FormulaCalcRelInfo relInfo)
			{
				int num = Math.Min(leftRef.StartRow, rightRef.StartRow);
				int num2 = Math.Min(leftRef.StartColumn, rightRef.StartColumn);
				int num3 = Math.Max(leftRef.EndRow, rightRef.EndRow);
				int num4 = Math.Max(leftRef.EndColumn, rightRef.EndColumn);
				RangeReference rangeReference;
				if (num == num3 && num2 == num4)
				{
					if (externalSheet == null)
					{
						rangeReference = RangeReference.CreateInstance(num, num2);
					}
					else
					{
						rangeReference = RangeReference.CreateInstance(externalSheet, num, num2);
					}
				}
				else if (externalSheet == null)
				{
					rangeReference = RangeReference.CreateInstance(num, num2, num3, num4);
				}
				else
				{
					rangeReference = RangeReference.CreateInstance(externalSheet, num, num2, num3, num4);
				}
				// The result carries this operator's static RetMode.
				return new FormulaCalcNodeReference(RetMode, rangeReference);
			}
		}

		/// <summary>
		/// Intersection operator " " giving the overlap of two references.
		/// </summary>
		private class FormulaCalcNodeOperatorIntersect : FormulaCalcNodeOperatorReference
		{
			public override byte TokenId
			{
				get
				{
					return 15;
				}
			}

			public override FormulaCalcNodeOperatorTwo CreateInstance()
			{
				return new FormulaCalcNodeOperatorIntersect();
			}

			public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance()
			{
				return FormulaTreeNodeOperatorTwo.CreateInstanceIntersect();
			}

			public override string OperatorString
			{
				get
				{
					return " ";
				}
			}

			public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
			{
				sb.Append(" ");
			}

			public override int Priority
			{
				get
				{
					return 5;
				}
			}

			/// <summary>
			/// A qualifier spanning several sheets gives #VALUE!. The overlap takes the larger
			/// starts and smaller ends: rows 1-5, cols 1-3 against rows 4-8, cols 2-6 gives rows
			/// 4-5, cols 2-3. No overlap in rows or columns gives #NULL!.
			/// </summary>
			protected override IFormulaCalcNode Calc(RangeReference leftRef, RangeReference rightRef, ExternalSheet externalSheet, FormulaCalcRelInfo relInfo)
			{
				if (externalSheet != null && externalSheet.FirstSheet != externalSheet.LastSheet)
				{
					return FormulaNodeError.ValueInstance;
				}
				int num = Math.Max(leftRef.StartRow, rightRef.StartRow);
				int num2 = Math.Min(leftRef.EndRow, rightRef.EndRow);
				if (num <= num2)
				{
					int num3 = Math.Max(leftRef.StartColumn, rightRef.StartColumn);
					int num4 = Math.Min(leftRef.EndColumn, rightRef.EndColumn);
					// A one-cell overlap is checked first so it is built as a single-cell
					// reference, not a one-by-one area.
					if (num3 == num4 && num == num2)
					{
						if (externalSheet == null)
						{
							return new FormulaCalcNodeReference(RetMode, RangeReference.CreateInstance(num, num3));
						}
						return new FormulaCalcNodeReference(RetMode, RangeReference.CreateInstance(externalSheet, num, num3));
					}
					if (num3 <= num4)
					{
						if (externalSheet == null)
						{
							return new FormulaCalcNodeReference(RetMode, RangeReference.CreateInstance(num, num3, num2, num4));
						}
						return new FormulaCalcNodeReference(RetMode, RangeReference.CreateInstance(externalSheet, num, num3, num2, num4));
					}
				}
				return FormulaNodeError.NullInstance;
			}
		}

		/// <summary>
		/// Each factory returns a new operator with both operands unset; the caller fills Left and
		/// Right.
		/// </summary>
		public static FormulaCalcNodeOperatorTwo CreateInstanceConcat()
		{
			return new FormulaCalcNodeOperatorConcat();
		}

		public static FormulaCalcNodeOperatorTwo CreateInstanceList()
		{
			return new FormulaCalcNodeOperatorList();
		}

		/// <summary>
		/// Used by GetCopy, DeepClone and the item, row, column and wrapper methods to build a node
		/// of the same kind around different operands.
		/// </summary>
		public abstract FormulaCalcNodeOperatorTwo CreateInstance();

		/// <summary>
		/// Creates the matching parse-tree operator for ToFormulaTreeNode.
		/// </summary>
		public abstract FormulaTreeNodeOperatorTwo CreateTreeNodeInstance();

		public static FormulaCalcNodeOperatorTwo CreateInstanceAdd()
		{
			return new FormulaCalcNodeOperatorAdd();
		}

		public static FormulaCalcNodeOperatorTwo CreateInstanceDiv()
		{
			return new FormulaCalcNodeOperatorDiv();
		}

		public static FormulaCalcNodeOperatorTwo CreateInstanceRange()
		{
			return new FormulaCalcNodeOperatorRange();
		}

		public static FormulaCalcNodeOperatorTwo CreateInstanceIntersect()
		{
			return new FormulaCalcNodeOperatorIntersect();
		}

		public static FormulaCalcNodeOperatorTwo CreateInstanceMinus()
		{
			return new FormulaCalcNodeOperatorMinus();
		}

		public static FormulaCalcNodeOperatorTwo CreateInstanceMultiply()
		{
			return new FormulaCalcNodeOperatorMultiply();
		}

		public static FormulaCalcNodeOperatorTwo CreateInstancePower()
		{
			return new FormulaCalcNodeOperatorPower();
		}

		/// <summary>
		/// No operator in this file is a criteria operator; subclasses may override.
		/// </summary>
		public virtual bool IsCriteria => false;

		public IFormulaCalcNode Left
		{
			get
			{
				return _left;
			}
			set
			{
				_left = value;
			}
		}

		public IFormulaCalcNode Right
		{
			get
			{
				return _right;
			}
			set
			{
				_right = value;
			}
		}

		protected FormulaCalcNodeOperatorTwo()
		{
		}

		/// <summary>
		/// Shallow copy: the new node shares both operand objects and starts with no cache.
		/// </summary>
		public FormulaCalcNodeOperatorTwo GetCopy()
		{
			FormulaCalcNodeOperatorTwo val = CreateInstance();
			val._left = _left;
			val._right = _right;
			return val;
		}

		public override bool Unary => false;

		/// <summary>
		/// Only the list overrides this to false.
		/// </summary>
		public override bool AcceptCache => true;

		/// <summary>
		/// Creates the cache at most once, so repeated calls keep any value already stored;
		/// recursive also prepares the operands.
		/// </summary>
		public override void Cache(bool recursive)
		{
			if (_cachedValue == null)
			{
				_cachedValue = new FormulaNodeValuesCache();
			}
			if (recursive)
			{
				_left.Cache(recursive);
				_right.Cache(recursive);
			}
		}

		/// <summary>
		/// The non-short-circuit "|" makes both operands update. Any operand change clears this
		/// cache and reports true. With unchanged operands, bit value 1 of flag still clears an
		/// existing cache and reports true, and no cache means false.
		/// </summary>
		public override bool UpdateCache(FormulaCalcRelInfo relInfo, int flag)
		{
			if (_left.UpdateCache(relInfo, flag) | _right.UpdateCache(relInfo, flag))
			{
				FormulaNodeValuesCache cachedValue = _cachedValue;
				if (cachedValue != null)
				{
					cachedValue.Clear();
				}
				return true;
			}
			if ((flag & 1) != 0)
			{
				FormulaNodeValuesCache cachedValue = _cachedValue;
				if (cachedValue != null)
				{
					cachedValue.Clear();
					return true;
				}
			}
			return false;
		}

		public override FormulaNodeValuesCache ValuesCache
		{
			get
			{
				return _cachedValue;
			}
			set
			{
				_cachedValue = value;
			}
		}

		/// <summary>
		/// A cache marked NoCloneParent makes the node be shared instead of cloned. Operands are
		/// always cloned; the cache is copied only when cloneFlags is non-zero, so a clone with
		/// flags 0 starts uncached.
		/// </summary>
		public override IFormulaCalcNode DeepClone(int cloneFlags)
		{
			if (_cachedValue != null && _cachedValue.NoCloneParent)
			{
				return this;
			}
			FormulaCalcNodeOperatorTwo val = CreateInstance();
			val._left = _left.DeepClone(cloneFlags);
			val._right = _right.DeepClone(cloneFlags);
			if (cloneFlags != 0 && _cachedValue != null)
			{
				val._cachedValue = _cachedValue.DeepClone(cloneFlags);
			}
			return val;
		}

		/// <summary>
		/// Rebuilds the parse-tree form by converting both operands and attaching them to the
		/// matching tree operator.
		/// </summary>
		public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
		{
			FormulaTreeNodeOperatorTwo val = CreateTreeNodeInstance();
			val.SetParsedLeft(_left.ToFormulaTreeNode(relInfo));
			val.SetParsedRight(_right.ToFormulaTreeNode(relInfo));
			return val;
		}

		/// <summary>
		/// Forwards Discharge to the cache but keeps the cache object, unlike
		/// ClearCacheForBuildingWrapperItem which drops it.
		/// </summary>
		public override void Discharge()
		{
			if (_cachedValue != null)
			{
				_cachedValue.Discharge();
			}
		}

		public void ClearCacheForBuildingWrapperItem()
		{
			_cachedValue = null;
		}

		/// <summary>
		/// Default mode for the value operators: Array if either operand is Array, otherwise Value.
		/// </summary>
		public override RefMode RetMode
		{
			get
			{
				if (_left.RetMode != RefMode.Array && _right.RetMode != RefMode.Array)
				{
					return RefMode.Value;
				}
				return RefMode.Array;
			}
		}

		public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
		{
			if (_left.GetCalculatedRetMode(relInfo) != RefMode.Array && _right.GetCalculatedRetMode(relInfo) != RefMode.Array)
			{
				return RefMode.Value;
			}
			return RefMode.Array;
		}

		/// <summary>
		/// Switches both operands to array mode; the operator holds no mode of its own.
		/// </summary>
		public override void ToArrayMode()
		{
			_left.ToArrayMode();
			_right.ToArrayMode();
		}

		/// <summary>
		/// True if either operand is array-equivalent, the left being asked first.
		/// </summary>
		public override bool ArrayEquivalent(FormulaCalcRelInfo relInfo)
		{
			if (_left.ArrayEquivalent(relInfo))
			{
				return true;
			}
			return _right.ArrayEquivalent(relInfo);
		}

		/// <summary>
		/// Stops after the left when it is already Volatile or above; otherwise the two results are
		/// combined bitwise.
		/// </summary>
		public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
		{
			NodeValueVolatileType val = _left.CheckVolatile(relInfo, options);
			if (val >= NodeValueVolatileType.Volatile)
			{
				return val;
			}
			return val | _right.CheckVolatile(relInfo, options);
		}

		/// <summary>
		/// Operands are replaced in place, so this same node is returned after relinking.
		/// </summary>
		public override IFormulaCalcNode ToExternalLinked(FormulaCalcRelInfo relInfo, int supbookIndex, Workbook linkedWorkbook)
		{
			_left = _left.ToExternalLinked(relInfo, supbookIndex, linkedWorkbook);
			_right = _right.ToExternalLinked(relInfo, supbookIndex, linkedWorkbook);
			return this;
		}

		/// <summary>
		/// Intersection of the operands' shareable dimensions; the reference operators override
		/// this to include their cached result.
		/// </summary>
		public override ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange)
		{
			return _left.GetShareableDimensionType(relInfo, useRange) & _right.GetShareableDimensionType(relInfo, useRange);
		}

		/// <summary>
		/// Both operands are shifted with useRange false, and the caller's useRange reaches only
		/// the cache shift. The "|" ensures the right operand shifts even when the left already
		/// did.
		/// </summary>
		public override bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
		{
			bool num = _left.Shift(relInfo, origRow, origCol, false) | _right.Shift(relInfo, origRow, origCol, false);
			if (num && _cachedValue != null)
			{
				_cachedValue.Shift(relInfo, origRow, origCol, useRange);
			}
			return num;
		}

		/// <summary>
		/// True as soon as the left needs recursive calculation; otherwise the right decides.
		/// </summary>
		public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
		{
			if (!_left.NeedRecursiveCalculation(relInfo, useRange))
			{
				return _right.NeedRecursiveCalculation(relInfo, useRange);
			}
			return true;
		}

		/// <summary>
		/// With relInfo, the output is indented and tagged with the instance number after the
		/// operator; without it, plain infix text is written with no added parentheses.
		/// </summary>
		public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
		{
			if (relInfo != null)
			{
				_left.ToString(sb, relInfo);
				relInfo.AppendIndent(sb);
				SelfToString(sb, relInfo);
				relInfo.AppendIndent(sb);
				sb.Append("[OPR");
				sb.Append(PalFormatter.IntToStr(_sn));
				sb.Append(']');
				_right.ToString(sb, relInfo);
			}
			else
			{
				_left.ToString(sb, relInfo);
				SelfToString(sb, relInfo);
				_right.ToString(sb, relInfo);
			}
		}

		/// <summary>
		/// With a cache present the result is computed once and reused until UpdateCache clears it;
		/// without one every call recomputes.
		/// </summary>
		public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
		{
			if (_cachedValue != null)
			{
				if (_cachedValue.CalculatedValue == null)
				{
					_cachedValue.CalculatedValue = CalculateOpr(relInfo);
				}
				return _cachedValue.CalculatedValue;
			}
			return CalculateOpr(relInfo);
		}

		protected abstract IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo);

		/// <summary>
		/// When both operands are single under Value wrap options the operator is evaluated to a
		/// scalar; otherwise it is returned unevaluated for per-element calculation later.
		/// </summary>
		public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
		{
			int num = RangeDataWrapperUtil.InitWrapOptions(RefMode.Value);
			if (_left.IsSingle(relInfo, num) && _right.IsSingle(relInfo, num))
			{
				return Calculate(relInfo);
			}
			return this;
		}

		/// <summary>
		/// Builds a wrapper that yields this operator's value per cell of the combined operand
		/// area. Operands that are constant over the area are read once, and the shared cache can
		/// hand back a wrapper built for another cell of a shared formula.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
		{
			// Result mode from the operands after calculation: Array if either is Array, otherwise
			// Value.
			RefMode refMode = ((_left.GetCalculatedRetMode(relInfo) != RefMode.Array && _right.GetCalculatedRetMode(relInfo) != RefMode.Array) ? RefMode.Value : RefMode.Array);
			// Scalar fast path: neither operand is array-valued, this is not an array formula, bit
			// value 1 of options is clear and the wrap mode is Value, so the node is wrapped as
			// one value.
			if (refMode != RefMode.Array && !relInfo.IsArrayFormula && RetMode != RefMode.Array && (options & 1) == 0 && RangeDataWrapperUtil.GetWrapMode(options) == RefMode.Value)
			{
				return new RangeDataWrapperSingle(this, RefMode.Value, FormulaNodeType.Operator, false);
			}
			if (!RangeDataWrapperUtil.IsArrayWrapMode(options))
			{
				// Outside array wrap mode the operands are wrapped in Value mode.
				options = RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value);
			}
			FormulaNodeValuesCache formulaNodeValuesCache = null;
			ShareableDimensionType sharedWrapperCacheType = relInfo.SharedWrapperCacheType;
			// Shared-cache handling: a computed value is reused directly, and a wrapper with a
			// non-zero shareable type is reused, copied first when in use and shifted to the
			// current base cell.
			if (relInfo.CacheForShare)
			{
				formulaNodeValuesCache = ValuesCache;
				if (formulaNodeValuesCache != null)
				{
					if (formulaNodeValuesCache.CalculatedValue != null)
					{
						return formulaNodeValuesCache.CalculatedValue.GetRangeDataWrapper(relInfo, options);
					}
					if (formulaNodeValuesCache.CachedWrapper != null)
					{
						if (formulaNodeValuesCache.CachedWrapper.ShareableType != 0)
						{
							IRangeDataWrapperFormulaNode cachedWrapper = formulaNodeValuesCache.CachedWrapper.GetCachedWrapper(relInfo);
							if (cachedWrapper != null)
							{
								if (!cachedWrapper.IsIdle)
								{
									cachedWrapper = cachedWrapper.GetCopy(relInfo);
								}
								cachedWrapper.Shift(relInfo);
								return cachedWrapper;
							}
						}
						else
						{
							// A stored wrapper with shareable type 0 cannot be reused, so this
							// call neither reuses nor stores a wrapper.
							formulaNodeValuesCache = null;
						}
					}
					else
					{
						// Existing cache without a wrapper yet: the shareable tracking is reset
						// before building one, to be restored after storing.
						relInfo.ResetShareableDimensionType();
					}
				}
				else if (AcceptCache)
				{
					// A first cache is created only for operators that accept caching, which
					// excludes the list.
					formulaNodeValuesCache = new FormulaNodeValuesCache();
					ValuesCache = formulaNodeValuesCache;
					relInfo.ResetShareableDimensionType();
				}
			}
			IRangeDataWrapperFormulaNode paramWrapper = GetParamWrapper(_left, relInfo, options);
			IRangeDataWrapperFormulaNode paramWrapper2 = GetParamWrapper(_right, relInfo, options);
			IRangeDataWrapperFormulaNode val;
			// The left counts as constant when it is single, or when its enumerable edge is
			// initialized with a negative maximum row index and its size equals the right's; it is
			// then read only at (0, 0).
			if (paramWrapper.Single || (paramWrapper.EnumerableEdgeInited && paramWrapper.MaxEnumerableRowIndex < 0 && paramWrapper.RowCount == paramWrapper2.RowCount && paramWrapper.ColumnCount == paramWrapper2.ColumnCount))
			{
				paramWrapper.IsIdle = true;
				// Both operands are constant, so a single element is computed and, unless both are
				// single, repeated over the larger of the two sizes.
				if (paramWrapper2.Single || (paramWrapper2.EnumerableEdgeInited && paramWrapper2.MaxEnumerableRowIndex < 0))
				{
					paramWrapper2.IsIdle = true;
					IFormulaCalcNode value = paramWrapper.GetValue(0, 0);
					// The left error wins. For a 1x1 left and a 3x2 right, the error fills a 3x2
					// result.
					if (value.IsErrorNode)
					{
						if (paramWrapper.Single && paramWrapper2.Single)
						{
							return new RangeDataWrapperSingle(value, refMode, FormulaNodeType.Operator, false);
						}
						return new RangeDataWrapperEmpty(value, refMode, FormulaNodeType.Operator, Math.Max(paramWrapper.RowCount, paramWrapper2.RowCount), Math.Max(paramWrapper.ColumnCount, paramWrapper2.ColumnCount));
					}
					IFormulaCalcNode value2 = paramWrapper2.GetValue(0, 0);
					if (value2.IsErrorNode)
					{
						if (paramWrapper.Single && paramWrapper2.Single)
						{
							return new RangeDataWrapperSingle(value2, refMode, FormulaNodeType.Operator, false);
						}
						return new RangeDataWrapperEmpty(value2, refMode, FormulaNodeType.Operator, Math.Max(paramWrapper.RowCount, paramWrapper2.RowCount), Math.Max(paramWrapper.ColumnCount, paramWrapper2.ColumnCount));
					}
					// When both read values are the operands themselves, this node is wrapped and
					// given its own cache instead of building a copy.
					if (value == _left && value2 == _right)
					{
						Cache(recursive: false);
						if (paramWrapper.Single && paramWrapper2.Single)
						{
							return new RangeDataWrapperSingle(this, refMode, FormulaNodeType.Operator, false);
						}
						return new RangeDataWrapperEmpty(this, refMode, FormulaNodeType.Operator, Math.Max(paramWrapper.RowCount, paramWrapper2.RowCount), Math.Max(paramWrapper.ColumnCount, paramWrapper2.ColumnCount));
					}
					// Otherwise a same-kind operator over the read values is built and cached, so
					// it is evaluated once however many cells the wrapper covers.
					FormulaCalcNodeOperatorTwo val2 = CreateInstance();
					val2._left = value;
					val2._right = value2;
					val2.Cache(recursive: false);
					if (paramWrapper.Single && paramWrapper2.Single)
					{
						return new RangeDataWrapperSingle(val2, refMode, FormulaNodeType.Operator, false);
					}
					return new RangeDataWrapperEmpty(val2, refMode, FormulaNodeType.Operator, Math.Max(paramWrapper.RowCount, paramWrapper2.RowCount), Math.Max(paramWrapper.ColumnCount, paramWrapper2.ColumnCount));
				}
				// Only the left is constant: an error left fills the whole area, otherwise the
				// right wrapper is combined with the fixed left value.
				if (paramWrapper.BaseType == FormulaNodeType.Error)
				{
					val = new RangeDataWrapperEmpty(paramWrapper.GetValue(0, 0), refMode, FormulaNodeType.Operator, Math.Max(paramWrapper.RowCount, paramWrapper2.RowCount), Math.Max(paramWrapper.ColumnCount, paramWrapper2.ColumnCount));
				}
				else
				{
					val = new RangeDataWrapperCombinedWithAlg(refMode, FormulaNodeType.Operator, paramWrapper2, (ICombinedAlgorithmSingle)new CombinedAlgorithmOperatorRightWrapper(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn, paramWrapper.GetValue(0, 0)), relInfo);
				}
			}
			else if (paramWrapper2.Single || (paramWrapper2.EnumerableEdgeInited && paramWrapper2.MaxEnumerableRowIndex < 0 && paramWrapper.RowCount == paramWrapper2.RowCount && paramWrapper.ColumnCount == paramWrapper2.ColumnCount))
			{
				// Only the right is constant: an error right fills the left's area, otherwise the
				// left wrapper is combined with the fixed right value.
				paramWrapper2.IsIdle = true;
				if (paramWrapper2.BaseType == FormulaNodeType.Error)
				{
					val = new RangeDataWrapperEmpty(paramWrapper2.GetValue(0, 0), refMode, FormulaNodeType.Operator, paramWrapper.RowCount, paramWrapper.ColumnCount);
				}
				else
				{
					val = new RangeDataWrapperCombinedWithAlg(refMode, FormulaNodeType.Operator, paramWrapper, (ICombinedAlgorithmSingle)new CombinedAlgorithmOperatorLeftWrapper(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn, paramWrapper2.GetValue(0, 0)), relInfo);
				}
			}
			else
			{
				// Both operands vary, so a general combined wrapper evaluates the operator cell by
				// cell over both.
				val = RangeDataWrapperUtil.GetCombinedWrapper(refMode, FormulaNodeType.Operator, paramWrapper, paramWrapper2, relInfo, new CombinedAlgorithmOperatorTwo(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn));
			}
			// The new wrapper is stored in the cache and the shareable tracking saved at the start
			// is restored.
			if (relInfo.CacheForShare && formulaNodeValuesCache != null)
			{
				val = formulaNodeValuesCache.BuildWrapperCache(val, relInfo);
				relInfo.RecoverShareableDimensionType(sharedWrapperCacheType);
			}
			return val;
		}

		/// <summary>
		/// Single only when both operands are single; the right is checked only if the left passes.
		/// </summary>
		public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
		{
			if (IsParamSingle(_left, relInfo, options))
			{
				return IsParamSingle(_right, relInfo, options);
			}
			return false;
		}

		public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
		{
			if (IsParamSingleRow(_left, relInfo, options))
			{
				return IsParamSingleRow(_right, relInfo, options);
			}
			return false;
		}

		public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
		{
			if (IsParamSingleColumn(_left, relInfo, options))
			{
				return IsParamSingleColumn(_right, relInfo, options);
			}
			return false;
		}

		/// <summary>
		/// Dimension is combined from the operands' dimensions by CombineDimension.
		/// </summary>
		public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
		{
			return FormulaCalcNodeAbstract.CombineDimension(GetParamDimension(_left, relInfo, options), GetParamDimension(_right, relInfo, options));
		}

		/// <summary>
		/// rangeInfo is passed in and out. Each operand is queried with the original values; if
		/// both return themselves this node is returned unchanged. Otherwise a new same-kind node
		/// over the two items is built, and rangeInfo keeps the larger of the two operands' written
		/// values, for example 3 and 1 give 3.
		/// </summary>
		public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
		{
			int num = rangeInfo[0];
			int num2 = rangeInfo[1];
			IFormulaCalcNode paramItem = GetParamItem(rangeInfo, _left, relInfo, options);
			IFormulaCalcNode val;
			FormulaCalcNodeOperatorTwo val2;
			if (paramItem == _left)
			{
				// Left unchanged: the inputs are restored for the right query, and rangeInfo ends
				// with only the right's values.
				rangeInfo[0] = num;
				rangeInfo[1] = num2;
				val = GetParamItem(rangeInfo, _right, relInfo, options);
				if (val == _right)
				{
					return this;
				}
			}
			else
			{
				// Left changed: its output is saved, the inputs are restored for the right query,
				// then the larger values are kept.
				int num3 = rangeInfo[0];
				rangeInfo[0] = num;
				num = num3;
				num3 = rangeInfo[1];
				rangeInfo[1] = num2;
				num2 = num3;
				val = GetParamItem(rangeInfo, _right, relInfo, options);
				if (num > rangeInfo[0])
				{
					rangeInfo[0] = num;
				}
				if (num2 > rangeInfo[1])
				{
					rangeInfo[1] = num2;
				}
			}
			val2 = CreateInstance();
			val2._left = paramItem;
			val2._right = val;
			return val2;
		}

		/// <summary>
		/// Row counterpart of GetItem, with the same restore-and-maximum handling of rowInfo[0].
		/// </summary>
		public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
		{
			int num = rowInfo[0];
			IFormulaCalcNode paramRow = GetParamRow(rowInfo, _left, relInfo, options);
			IFormulaCalcNode val;
			FormulaCalcNodeOperatorTwo val2;
			if (paramRow == _left)
			{
				rowInfo[0] = num;
				val = GetParamRow(rowInfo, _right, relInfo, options);
				if (val == _right)
				{
					return this;
				}
			}
			else
			{
				int num2 = rowInfo[0];
				rowInfo[0] = num;
				num = num2;
				val = GetParamRow(rowInfo, _right, relInfo, options);
				if (num > rowInfo[0])
				{
					rowInfo[0] = num;
				}
			}
			val2 = CreateInstance();
			val2._left = paramRow;
			val2._right = val;
			return val2;
		}

		/// <summary>
		/// Column counterpart of GetItem, with the same restore-and-maximum handling of
		/// columnInfo[0].
		/// </summary>
		public override IFormulaCalcNode GetColumn(int[] columnInfo, FormulaCalcRelInfo relInfo, int options)
		{
			int num = columnInfo[0];
			IFormulaCalcNode paramColumn = GetParamColumn(columnInfo, _left, relInfo, options);
			IFormulaCalcNode val;
			FormulaCalcNodeOperatorTwo val2;
			if (paramColumn == _left)
			{
				columnInfo[0] = num;
				val = GetParamColumn(columnInfo, _right, relInfo, options);
				if (val == _right)
				{
					return this;
				}
			}
			else
			{
				int num2 = columnInfo[0];
				columnInfo[0] = num;
				num = num2;
				val = GetParamColumn(columnInfo, _right, relInfo, options);
				if (num > columnInfo[0])
				{
					columnInfo[0] = num;
				}
			}
			val2 = CreateInstance();
			val2._left = paramColumn;
			val2._right = val;
			return val2;
		}

		/// <summary>
		/// Structural equality: both nodes must be operators with the same token, and the operands
		/// are compared recursively, left before right.
		/// </summary>
		public override bool EqualsValue(IFormulaCalcNode another)
		{
			if (another.NodeType != FormulaNodeType.Operator)
			{
				return false;
			}
			FormulaCalcNodeOperator val = (FormulaCalcNodeOperator)another;
			if (val.TokenId != TokenId)
			{
				return false;
			}
			// The cast relies on a matching token id meaning a two-operand operator.
			FormulaCalcNodeOperatorTwo val2 = (FormulaCalcNodeOperatorTwo)another;
			return _left.EqualsValue(val2._left) && _right.EqualsValue(val2._right);
		}

		/// <summary>
		/// Preorder search: this node first, then the left subtree, then the right; returns the
		/// first match or the right subtree's result, which may be null.
		/// </summary>
		public override IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
		{
			if (EqualsValue(toFind))
			{
				return this;
			}
			IFormulaCalcNode val = _left.FindEqualsValue(toFind);
			if (val != null)
			{
				return val;
			}
			return _right.FindEqualsValue(toFind);
		}

		/// <summary>
		/// The visitor may replace either operand; the right is not visited when processing the
		/// left set Terminate.
		/// </summary>
		public override void ProcessChildren(IFormulaCalcNodeHandler visitor)
		{
			if (visitor.Process(_left))
			{
				_left = visitor.Result;
			}
			if (!visitor.Terminate && visitor.Process(_right))
			{
				_right = visitor.Result;
			}
		}
	}
}
