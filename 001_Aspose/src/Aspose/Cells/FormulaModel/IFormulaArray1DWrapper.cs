/*
 * Declares a one-dimensional array of formula values with a data type and a length. It supports
 * comparing a value at an index, splicing other items in, taking sub-ranges and skipping runs of a
 * value from a position. Single items or slices convert to calc nodes, tree nodes, text,
 * custom-function parameters or doubles.
 */
using System.Text;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
	[CXXCovariantInterface]
	internal interface IFormulaArray1DWrapper
	{
		FormulaArrayDataType DataType { get; }

		int Length { get; }

		bool EqualsValue(int index, IFormulaCalcNode value);

		/// <summary>
		/// Each Splice overload returns a wrapper instead of returning nothing, so callers should
		/// keep using the returned wrapper.
		/// </summary>
		IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode[] append, int aStart, int aEnd, bool appendToTail);

		IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaArray1DWrapper append, int aStart, int aEnd, bool appendToTail);

		/// <summary>
		/// This overload appends one node count times rather than copying items from a range of
		/// another source.
		/// </summary>
		IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode append, int count, bool appendToTail);

		IFormulaArray1DWrapper Sub(int offset, int count);

		/// <summary>
		/// SkipForward and SkipBackward both start at from and return an int position.
		/// </summary>
		int SkipForward(int from, IFormulaCalcNode node);

		int SkipBackward(int from, IFormulaCalcNode node);

		IFormulaCalcNode ToCalcNode(int index);

		IFormulaTreeNode ToTreeNode(int index, FormulaBaseRelInfo relInfo);

		object ToCustomFunctionParam(int index, FormulaCalcRelInfo relInfo);

		void ToString(int index, StringBuilder sb, FormulaBuildRelInfo relInfo);
		void ToString(StringBuilder sb);

		/// <summary>
		/// Copies length items starting at srcOffset into dest starting at destOffset.
		/// </summary>
		void ToCalcNodeArray(int srcOffset, IFormulaCalcNode[] dest, int destOffset, int length);

		/// <summary>
		/// Unlike ToCalcNodeArray, this also returns a calc node and takes relative info and value
		/// options for the conversion to doubles.
		/// </summary>
		IFormulaCalcNode ToDoubleArray(int srcOffset, double[] dest, int destOffset, int length, FormulaCalcRelInfo relInfo, FormulaValueOptions options);
	}
}
