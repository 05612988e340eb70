/*
 * Declares the calculated form of a formula value. A node carries a token id and return mode, a
 * node type and value with kind tests, and converts to numbers, text, booleans, tree nodes or
 * custom-function parameters. Nodes can be calculated, asked about their shape and for items, rows
 * or columns, cached, shifted, cloned, linked to external workbooks and walked through
 * ProcessChildren.
 */
using System;
using System.Text;
using Aspose.Cells.Utility;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
	[CXXCovariantInterface]
	internal interface IFormulaCalcNode : IFormulaToken, IComparable {
		FormulaNodeType NodeType { get; }

		object NodeValue { get; }

		bool IsNumericNode { get; }

		bool IsBooleanNode { get; }

		bool IsErrorNode { get; }

		bool IsStringNode { get; }

		bool IsNullNode { get; }

		bool IsReferenceNode { get; }

		bool IsOperatorNode { get; }

		bool IsFormulaCell { get; }

		object ToCustomFunctionParam(FormulaCalcRelInfo relInfo);

		RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo);

		void ToArrayMode();

		bool ArrayEquivalent(FormulaCalcRelInfo relInfo);

		void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo);

		string ToString(FormulaBuildRelInfo relInfo);

		IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo);

		IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo);

		IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo);

		FormulaCalcNodeDouble ToDoubleValue(FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type);

		FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo);

		FormulaNodeBoolean ToBooleanValue(FormulaCalcRelInfo relInfo);

		/// <summary>
		/// The shape queries and item access below all take relative info plus an int options
		/// value.
		/// </summary>
		bool IsSingle(FormulaCalcRelInfo relInfo, int options);

		bool IsSingleRow(FormulaCalcRelInfo relInfo, int options);

		bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options);

		long GetDimension(FormulaCalcRelInfo relInfo, int options);

		/// <summary>
		/// GetItem, GetRow and GetColumn take their position as an int array rather than as single
		/// indexes.
		/// </summary>
		IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options);

		IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options);

		IFormulaCalcNode GetColumn(int[] columnInfo, FormulaCalcRelInfo relInfo, int options);

		IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options);

		/// <summary>
		/// AcceptCache, Cache, ValuesCache and UpdateCache make up the caching members; Cache takes
		/// a flag for recursive caching.
		/// </summary>
		bool AcceptCache { get; }

		void Cache(bool recursive);

		FormulaNodeValuesCache ValuesCache { get; set; }

		bool UpdateCache(FormulaCalcRelInfo relInfo, int flag);

		bool SimpleValue { get; }

		bool HasCalculation { get; }

		bool EqualsValue(IFormulaCalcNode another);

		NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options);

		IFormulaCalcNode ToExternalLinked(FormulaCalcRelInfo relInfo, int supbookIndex, Workbook linkedWorkbook);

		IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind);

		ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange);

		bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange);

		/// <summary>
		/// Shift receives the original row and column besides relative info and returns a bool.
		/// </summary>
		bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange);

		/// <summary>
		/// DeepClone takes int flags for the copy.
		/// </summary>
		IFormulaCalcNode DeepClone(int cloneFlags);

		void Discharge();

		IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo);

		/// <summary>
		/// Hands children to an IFormulaCalcNodeHandler, which declares Process, Result and
		/// Terminate.
		/// </summary>
		void ProcessChildren(IFormulaCalcNodeHandler visitor);
	}
}
