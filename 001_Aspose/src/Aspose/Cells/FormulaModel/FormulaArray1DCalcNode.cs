using System;
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	///  Encapsulates the normal <see cref="T:System.Array" /> to wrap as a 1D formula array wrapper.
	/// </summary>
	internal class FormulaArray1DCalcNode : IFormulaArray1DWrapper
	{
		/// <summary>
		/// Wraps the given node array without copying, so the caller and this wrapper share it.
		/// </summary>
		private readonly IFormulaCalcNode[] _arr;

		/// <summary>
		/// The inner array object.
		/// </summary>
		internal IFormulaCalcNode[] InnerArray => _arr;

		/// <summary>
		/// Gets the type of data in the inner elements.
		/// </summary>
		public FormulaArrayDataType DataType => FormulaArrayDataType.CalcNode;

		/// <summary>
		/// Gets the length of the array.
		/// </summary>
		public int Length => _arr.Length;

		/// <summary>
		/// Builds a new <see cref="T:Aspose.Cells.FormulaModel.FormulaArray1DCalcNode" /> with specific <see cref="T:Aspose.Cells.FormulaModel.IFormulaCalcNode" /> array.
		/// </summary>
		/// <param name="arr">The array.</param>
		public FormulaArray1DCalcNode(IFormulaCalcNode[] arr)
		{
			_arr = arr;
		}

		/// <summary>
		/// Builds a <see cref="T:System.String" /> by this object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder(32);
			ToString(stringBuilder);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Appends no-enclose current value of the object to specific <see cref="T:System.Text.StringBuilder" />.
		/// </summary>
		/// <param name="sb">The string builder to use.</param>
		public void ToString(StringBuilder sb)
		{
			// Builds a short description, not formula text. One element gives [x], up to four give
			// n$[a,b,c], and more give n$[first,...,last], for example 6$[a,...,f].
			if (_arr.Length == 1)
			{
				sb.Append('[');
				sb.Append(_arr[0]);
				sb.Append(']');
				return;
			}
			sb.Append(PalFormatter.IntToStr(_arr.Length));
			sb.Append("$[");
			if (_arr.Length < 5)
			{
				sb.Append(_arr[0]);
				for (int i = 1; i < _arr.Length; i++)
				{
					sb.Append(',');
					sb.Append(_arr[i]);
				}
			}
			else
			{
				sb.Append(_arr[0]);
				sb.Append(",...,");
				sb.Append(_arr[_arr.Length - 1]);
			}
			sb.Append(']');
		}

		/// <summary>
		/// Tests if the value in the array is equals to a specific formula node.
		/// </summary>
		/// <param name="index">Specific array location.</param>
		/// <param name="value">The formula node to test equalling.</param>
		/// <returns>
		/// <c>true</c> if the value in the location is equalled to the specific value.
		/// </returns>
		public bool EqualsValue(int index, IFormulaCalcNode value)
		{
			return value.EqualsValue(_arr[index]);
		}

		/// <summary>
		/// Appends a specific array to the head or tail of this array to create a new array.
		/// <para>Some elements may be removed in a specific range of this array to replace the values with new values.</para>
		/// </summary>
		/// <param name="srcStart"></param>
		/// <param name="srcEnd"></param>
		/// <param name="append"></param>
		/// <param name="aStart"></param>
		/// <param name="aEnd"></param>
		/// <param name="appendToTail"></param>
		/// <returns></returns>
		public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode[] append, int aStart, int aEnd, bool appendToTail)
		{
			// Both ends become counts. The new array holds the kept source range followed or
			// preceded by the appended range.
			aEnd -= aStart;
			srcEnd -= srcStart;
			IFormulaCalcNode[] array = new IFormulaCalcNode[srcEnd + aEnd];
			if (appendToTail)
			{
				Array.Copy((Array)_arr, srcStart, (Array)array, 0, srcEnd);
				Array.Copy((Array)append, aStart, (Array)array, srcEnd, aEnd);
			}
			else
			{
				Array.Copy((Array)append, aStart, (Array)array, 0, aEnd);
				Array.Copy((Array)_arr, srcStart, (Array)array, aEnd, srcEnd);
			}
			// srcEnd is a count here, and with srcStart 0 it equals the original end, so this
			// tests whether the whole source array was kept. Only then is the result wrapped
			// directly; otherwise it goes through FormulaNodeValueUtil.BuildArray.
			if (srcStart == 0 && srcEnd == _arr.Length)
			{
				return new FormulaArray1DCalcNode(array);
			}
			return FormulaNodeValueUtil.BuildArray(array, 0, array.Length, null);
		}

		/// <summary>
		/// Appends a specific array to the head or tail of this array to create a new array.
		/// <para>Some elements may be removed in a specific range of this array to replace the values with new values.</para>
		/// </summary>
		/// <param name="srcStart"></param>
		/// <param name="srcEnd"></param>
		/// <param name="append"></param>
		/// <param name="aStart"></param>
		/// <param name="aEnd"></param>
		/// <param name="appendToTail"></param>
		/// <returns></returns>
		public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaArray1DWrapper append, int aStart, int aEnd, bool appendToTail)
		{
			aEnd -= aStart;
			srcEnd -= srcStart;
			IFormulaCalcNode[] array = new IFormulaCalcNode[srcEnd + aEnd];
			if (appendToTail)
			{
				Array.Copy((Array)_arr, srcStart, (Array)array, 0, srcEnd);
				append.ToCalcNodeArray(aStart, array, srcEnd, aEnd);
			}
			else
			{
				append.ToCalcNodeArray(aStart, array, 0, aEnd);
				Array.Copy((Array)_arr, srcStart, (Array)array, aEnd, srcEnd);
			}
			// The result is wrapped directly when either the whole source or the whole appended
			// wrapper was kept.
			if ((srcStart == 0 && srcEnd == _arr.Length) || (aStart == 0 && aEnd == append.Length))
			{
				return new FormulaArray1DCalcNode(array);
			}
			return FormulaNodeValueUtil.BuildArray(array, 0, array.Length, null);
		}

		/// <summary>
		/// Appends a specific node and the elements in a specific range to the head or tail of this array to create a new array.
		/// </summary>
		/// <param name="srcStart"></param>
		/// <param name="srcEnd"></param>
		/// <param name="append"></param>
		/// <param name="count"></param>
		/// <param name="appendToTail"></param>
		/// <returns></returns>
		public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode append, int count, bool appendToTail)
		{
			srcEnd -= srcStart;
			IFormulaCalcNode[] array = new IFormulaCalcNode[srcEnd + count];
			if (appendToTail)
			{
				Array.Copy((Array)_arr, srcStart, (Array)array, 0, srcEnd);
				// A count of 1 is stored directly instead of filling.
				if (count > 1)
				{
					object[] array2 = array;
					PalArrayUtil.Fill(array2, array.Length - count, array.Length, append);
				}
				else
				{
					array[array.Length - 1] = append;
				}
			}
			else
			{
				if (count > 1)
				{
					object[] array2 = array;
					PalArrayUtil.Fill(array2, 0, count, append);
				}
				else
				{
					array[0] = append;
				}
				Array.Copy((Array)_arr, srcStart, (Array)array, count, srcEnd);
			}
			if (srcStart == 0 && srcEnd == _arr.Length)
			{
				return new FormulaArray1DCalcNode(array);
			}
			return FormulaNodeValueUtil.BuildArray(array, 0, array.Length, null);
		}

		/// <summary>
		/// Gets a sub array of the elements in a specific range.
		/// </summary>
		/// <param name="offset">The start index.</param>
		/// <param name="count">The count of elements to include.</param>
		/// <returns></returns>
		public IFormulaArray1DWrapper Sub(int offset, int count)
		{
			// The full range returns this wrapper itself, sharing the inner array. Any other range
			// is copied.
			if (offset == 0 && count == _arr.Length)
			{
				return this;
			}
			IFormulaCalcNode[] array = new IFormulaCalcNode[count];
			Array.Copy((Array)_arr, offset, (Array)array, 0, count);
			return FormulaNodeValueUtil.BuildArray(array, 0, array.Length, null);
		}

		/// <summary>
		/// Returns the index in this array from forwarding that the value is not equals to the specific node.
		/// </summary>
		/// <param name="from">The start index to test.</param>
		/// <param name="node">The node to compare.</param>
		/// <returns></returns>
		public int SkipForward(int from, IFormulaCalcNode node)
		{
			// from must be a valid index. -1 means every element from there to the end equals the
			// node.
			if (!node.EqualsValue(_arr[from]))
			{
				return from;
			}
			from++;
			while (from < _arr.Length)
			{
				if (!node.EqualsValue(_arr[from]))
				{
					return from;
				}
				from++;
			}
			return -1;
		}

		/// <summary>
		/// Returns the index in this array from bakwarding that the value is not equals to the specific node.
		/// </summary>
		/// <param name="from">The start index to test.</param>
		/// <param name="node">The node to compare.</param>
		/// <returns></returns>
		public int SkipBackward(int from, IFormulaCalcNode node)
		{
			// -1 means every element from from down to 0 equals the node.
			if (!node.EqualsValue(_arr[from]))
			{
				return from;
			}
			from--;
			while (from > -1)
			{
				if (!node.EqualsValue(_arr[from]))
				{
					return from;
				}
				from--;
			}
			return -1;
		}

		/// <summary>
		/// Gets the formula node in a specific index.
		/// </summary>
		/// <param name="index">The specific index to get.</param>
		/// <returns>The formula node in the index.</returns>
		public IFormulaCalcNode ToCalcNode(int index)
		{
			return _arr[index];
		}

		/// <summary>
		/// Gets the <see cref="T:Aspose.Cells.FormulaModel.IFormulaTreeNode" /> expression in a specific index of this array.
		/// </summary>
		/// <param name="index">The specific index to get.</param>
		/// <param name="relInfo">The dependent information.</param>
		/// <returns>The expression in the index.</returns>
		public IFormulaTreeNode ToTreeNode(int index, FormulaBaseRelInfo relInfo)
		{
			return _arr[index].ToFormulaTreeNode(relInfo);
		}

		/// <summary>
		/// Gets the object for custom functions calculation in a specific index.
		/// </summary>
		/// <param name="index">The specific index to get.</param>
		/// <param name="relInfo">The relative information for the calculation.</param>
		/// <returns>The object for calculation of a custom function method parameter.</returns>
		public object ToCustomFunctionParam(int index, FormulaCalcRelInfo relInfo)
		{
			return _arr[index].ToCustomFunctionParam(relInfo);
		}

		/// <summary>
		/// Appends the expression in element of a specific index to the <see cref="T:System.Text.StringBuilder" />.
		/// </summary>
		/// <param name="index">The index to append.</param>
		/// <param name="sb">The string builder to append the value.</param>
		/// <param name="relInfo">The dependency.</param>
		public void ToString(int index, StringBuilder sb, FormulaBuildRelInfo relInfo)
		{
			_arr[index].ToString(sb, relInfo);
		}

		/// <summary>
		/// Copies the elements of this array to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="srcOffset">A 32-bit integer that represents the index in the source array at which copying begins. </param>
		/// <param name="dest">The one-dimensional Array that is the destination of the elements copied from the source.</param>
		/// <param name="destOffset">A 32-bit integer that represents the index in the destination Array at which storing begins.</param>
		/// <param name="length">A 32-bit integer that represents the number of elements to copy.</param>
		public void ToCalcNodeArray(int srcOffset, IFormulaCalcNode[] dest, int destOffset, int length)
		{
			// Copies node references, not clones, so both arrays then point to the same nodes.
			Array.Copy((Array)_arr, srcOffset, (Array)dest, destOffset, length);
		}

		/// <summary>
		/// Copies the values of the elements in this array to a double Array, starting at a particular Array index.
		/// </summary>
		/// <param name="srcOffset">A 32-bit integer that represents the index in the source array at which copying begins. </param>
		/// <param name="dest">The one-dimensional Array that is the destination of the elements copied from the source.</param>
		/// <param name="destOffset">A 32-bit integer that represents the index in the destination Array at which storing begins.</param>
		/// <param name="length">A 32-bit integer that represents the number of elements to copy.</param>
		/// <param name="relInfo">The relative information for the calculation.</param>
		/// <param name="options">The options to shrink array.</param>
		public IFormulaCalcNode ToDoubleArray(int srcOffset, double[] dest, int destOffset, int length, FormulaCalcRelInfo relInfo, FormulaValueOptions options)
		{
			FormulaValueAcceptedType acceptedType = options.AcceptedType;
			// Errors stop the conversion only when FailOnError is set, returning ErrorOnError or,
			// if that is null, the element's own error. Values that cannot convert stop it only
			// when ErrorOnReject is set.
			bool flag = options.ErrorOnReject != null;
			bool failOnError = options.FailOnError;
			// Shrinking packs accepted values from destOffset with no gaps and returns how many
			// were written. Skipped errors and rejected values leave no slot, so 5 elements with
			// one error and one rejected value give 3.
			if (options.ShrinkArray)
			{
				int num = destOffset;
				for (int i = 0; i < length; i++)
				{
					IFormulaCalcNode iFormulaCalcNode = _arr[i + srcOffset];
					if (iFormulaCalcNode.IsErrorNode)
					{
						if (failOnError)
						{
							FormulaNodeError errorOnError = options.ErrorOnError;
							return errorOnError ?? iFormulaCalcNode;
						}
					}
					else if (iFormulaCalcNode.IsNumericNode)
					{
						// Numeric nodes are read directly without conversion.
						dest[num++] = ((FormulaCalcNodeDouble)(object)iFormulaCalcNode).DoubleValue;
					}
					else
					{
						FormulaCalcNodeDouble formulaCalcNodeDouble = iFormulaCalcNode.ToDoubleValue(relInfo, acceptedType);
						if (formulaCalcNodeDouble != null)
						{
							dest[num++] = formulaCalcNodeDouble.DoubleValue;
						}
						else if (flag)
						{
							return options.ErrorOnReject;
						}
					}
				}
				return new FormulaCalcNodeDouble(num - destOffset);
			}
			// Without shrinking each element keeps its slot. A slot whose value is rejected is
			// left as it was in dest, and the result reports length.
			for (int j = 0; j < length; j++)
			{
				IFormulaCalcNode iFormulaCalcNode2 = _arr[j + srcOffset];
				if (iFormulaCalcNode2.IsErrorNode)
				{
					if (failOnError)
					{
						FormulaNodeError errorOnError2 = options.ErrorOnError;
						return errorOnError2 ?? iFormulaCalcNode2;
					}
				}
				// Unlike the shrink path, an error that does not stop the loop is not skipped
				// here. It goes on to the numeric test and the conversion below.
				if (iFormulaCalcNode2.IsNumericNode)
				{
					dest[j + destOffset] = ((FormulaCalcNodeDouble)(object)iFormulaCalcNode2).DoubleValue;
					continue;
				}
				FormulaCalcNodeDouble formulaCalcNodeDouble2 = iFormulaCalcNode2.ToDoubleValue(relInfo, acceptedType);
				if (formulaCalcNodeDouble2 != null)
				{
					dest[j + destOffset] = formulaCalcNodeDouble2.DoubleValue;
				}
				else if (flag)
				{
					return options.ErrorOnReject;
				}
			}
			return new FormulaCalcNodeDouble(length);
		}
	}
}
