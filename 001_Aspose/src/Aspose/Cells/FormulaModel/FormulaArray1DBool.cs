using System;
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Encapsulates the <see cref="T:Aspose.Cells.Collections.BoolArray" /> to wrap as a 1D formula array wrapper.
	/// </summary>
	internal class FormulaArray1DBool : IFormulaArray1DWrapper
	{
		/// <summary>
		/// The BoolArray constructor keeps the given instance. The bool[] constructor copies every
		/// element, so later changes to that bool[] are not seen here.
		/// </summary>
		private readonly BoolArray _arr;

		/// <summary>
		/// The inner array object.
		/// </summary>
		internal BoolArray InnerArray => _arr;

		/// <summary>
		/// Gets the type of data in the inner elements.
		/// </summary>
		public FormulaArrayDataType DataType => FormulaArrayDataType.Bool;

		/// <summary>
		/// Gets the length of the array.
		/// </summary>
		public int Length => _arr.Length;

		/// <summary>
		/// Builds a new <see cref="T:Aspose.Cells.FormulaModel.FormulaArray1DBool" /> with <see cref="T:Aspose.Cells.Collections.BoolArray" /> object.
		/// </summary>
		/// <param name="arr">The Boolean array.</param>
		public FormulaArray1DBool(BoolArray arr)
		{
			_arr = arr;
		}

		/// <summary>
		/// Builds a new <see cref="T:Aspose.Cells.FormulaModel.FormulaArray1DBool" /> with 1D bool[] array object.
		/// </summary>
		/// <param name="arr">The Boolean array.</param>
		public FormulaArray1DBool(bool[] arr)
		{
			_arr = BoolArray.CreateBoolArray(arr.Length);
			for (int i = 0; i < arr.Length; i++)
			{
				_arr[i] = arr[i];
			}
		}

		/// <summary>
		/// Builds a new <see cref="T:System.String" /> by this object
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return _arr.ToString();
		}

		/// <summary>
		/// Appends no-enclose current value of the object to specific <see cref="T:System.Text.StringBuilder" />.
		/// </summary>
		/// <param name="sb">The string builder to use.</param>
		public void ToString(StringBuilder sb)
		{
			sb.Append(_arr);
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
			// A non-Boolean node is never equal, even one whose value would convert, such as the
			// number 1 against TRUE.
			return value.IsBooleanNode && ((FormulaNodeBoolean)(object)value).BooleanValue == _arr[index];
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
			// One non-Boolean node in the appended range forces the result into a general node
			// array. Boolean elements become the shared TrueInstance and FalseInstance nodes.
			for (int i = aStart; i < aEnd; i++)
			{
				if (!append[i].IsBooleanNode)
				{
					// aEnd becomes the appended count. Example: aStart 2 and aEnd 5 give 3 nodes.
					aEnd -= aStart;
					IFormulaCalcNode[] array = new IFormulaCalcNode[srcEnd - srcStart + aEnd];
					if (appendToTail)
					{
						for (int j = srcStart; j < srcEnd; j++)
						{
							array[j - srcStart] = (_arr[j] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
						}
						Array.Copy((Array)append, aStart, (Array)array, srcEnd - srcStart, aEnd);
					}
					else
					{
						Array.Copy((Array)append, aStart, (Array)array, 0, aEnd);
						// aEnd now offsets source index k to its slot. With 3 appended and
						// srcStart 1, element 1 lands at index 3.
						aEnd -= srcStart;
						for (int k = srcStart; k < srcEnd; k++)
						{
							array[aEnd + k] = (_arr[k] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
						}
					}
					return new FormulaArray1DCalcNode(array);
				}
			}
			// Every appended node was checked above, so the casts to FormulaNodeBoolean below
			// hold. srcEnd becomes the source count.
			srcEnd -= srcStart;
			BoolArray boolArray = BoolArray.CreateBoolArray(srcEnd + aEnd - aStart);
			if (appendToTail)
			{
				_arr.CopyTo(srcStart, boolArray, 0, srcEnd);
				// srcEnd becomes an offset so appended index l lands after the source part. With 4
				// source values and aStart 2, append[2] goes to index 4.
				srcEnd -= aStart;
				for (int l = aStart; l < aEnd; l++)
				{
					boolArray[srcEnd + l] = ((FormulaNodeBoolean)(object)append[l]).BooleanValue;
				}
			}
			else
			{
				for (int m = aStart; m < aEnd; m++)
				{
					boolArray[m - aStart] = ((FormulaNodeBoolean)(object)append[m]).BooleanValue;
				}
				_arr.CopyTo(srcStart, boolArray, aEnd - aStart, srcEnd);
			}
			return new FormulaArray1DBool(boolArray);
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
			srcEnd -= srcStart;
			aEnd -= aStart;
			if (append.DataType == FormulaArrayDataType.Bool)
			{
				BoolArray innerArray = ((FormulaArray1DBool)(object)append).InnerArray;
				BoolArray boolArray = BoolArray.CreateBoolArray(srcEnd + aEnd);
				if (appendToTail)
				{
					_arr.CopyTo(srcStart, boolArray, 0, srcEnd);
					innerArray.CopyTo(aStart, boolArray, srcEnd, aEnd);
				}
				else
				{
					innerArray.CopyTo(aStart, boolArray, 0, aEnd);
					_arr.CopyTo(srcStart, boolArray, aEnd, srcEnd);
				}
				return new FormulaArray1DBool(boolArray);
			}
			// A Unique wrapper is read only through element 0, so every appended slot gets that
			// one Boolean value.
			if (append.DataType == FormulaArrayDataType.Unique && append.ToCalcNode(0).IsBooleanNode)
			{
				BoolArray boolArray2 = BoolArray.CreateBoolArray(srcEnd + aEnd);
				if (appendToTail)
				{
					_arr.CopyTo(srcStart, boolArray2, 0, srcEnd);
					boolArray2.Fill(srcEnd, boolArray2.Length, ((FormulaNodeBoolean)(object)append.ToCalcNode(0)).BooleanValue);
				}
				else
				{
					boolArray2.Fill(0, aEnd, ((FormulaNodeBoolean)(object)append.ToCalcNode(0)).BooleanValue);
					_arr.CopyTo(srcStart, boolArray2, aEnd, srcEnd);
				}
				return new FormulaArray1DBool(boolArray2);
			}
			// Any other appended type falls back to a general node array.
			IFormulaCalcNode[] array = new IFormulaCalcNode[srcEnd + aEnd];
			if (appendToTail)
			{
				ToCalcNodeArray(srcStart, array, 0, srcEnd);
				append.ToCalcNodeArray(aStart, array, srcEnd, aEnd);
			}
			else
			{
				append.ToCalcNodeArray(aStart, array, 0, aEnd);
				ToCalcNodeArray(srcStart, array, aEnd, srcEnd);
			}
			return new FormulaArray1DCalcNode(array);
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
			// A non-Boolean node forces a general node array, while a Boolean one keeps the
			// compact BoolArray form.
			if (!append.IsBooleanNode)
			{
				IFormulaCalcNode[] array = new IFormulaCalcNode[srcEnd - srcStart + count];
				if (appendToTail)
				{
					for (int i = srcStart; i < srcEnd; i++)
					{
						array[i - srcStart] = (_arr[i] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
					}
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
					// count now offsets source index j to its slot right after the filled head.
					count -= srcStart;
					for (int j = srcStart; j < srcEnd; j++)
					{
						array[count + j] = (_arr[j] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
					}
				}
				return new FormulaArray1DCalcNode(array);
			}
			srcEnd -= srcStart;
			BoolArray boolArray = BoolArray.CreateBoolArray(srcEnd + count);
			if (appendToTail)
			{
				_arr.CopyTo(srcStart, boolArray, 0, srcEnd);
				if (count > 1)
				{
					boolArray.Fill(srcEnd, boolArray.Length, ((FormulaNodeBoolean)(object)append).BooleanValue);
				}
				else
				{
					boolArray[srcEnd] = ((FormulaNodeBoolean)(object)append).BooleanValue;
				}
			}
			else
			{
				if (count > 1)
				{
					boolArray.Fill(0, count, ((FormulaNodeBoolean)(object)append).BooleanValue);
				}
				else
				{
					boolArray[0] = ((FormulaNodeBoolean)(object)append).BooleanValue;
				}
				_arr.CopyTo(srcStart, boolArray, count, srcEnd);
			}
			return new FormulaArray1DBool(boolArray);
		}

		/// <summary>
		/// Gets a sub array of the elements in a specific range.
		/// </summary>
		/// <param name="offset">The start index.</param>
		/// <param name="count">The count of elements to include.</param>
		/// <returns></returns>
		public IFormulaArray1DWrapper Sub(int offset, int count)
		{
			// The full range returns this wrapper itself, so the result shares the BoolArray. Any
			// other range is copied.
			if (offset == 0 && count == _arr.Length)
			{
				return this;
			}
			BoolArray boolArray = BoolArray.CreateBoolArray(count);
			_arr.CopyTo(offset, boolArray, 0, count);
			return new FormulaArray1DBool(boolArray);
		}

		/// <summary>
		/// Returns the index in this array from forwarding that the value is not equals to the specific node.
		/// </summary>
		/// <param name="from">The start index to test.</param>
		/// <param name="node">The node to compare.</param>
		/// <returns></returns>
		public int SkipForward(int from, IFormulaCalcNode node)
		{
			// No element can equal a non-Boolean node, so the start index is returned at once.
			// from must be a valid index, and -1 means every element from there to the end equals
			// the node.
			if (!node.IsBooleanNode)
			{
				return from;
			}
			bool booleanValue = ((FormulaNodeBoolean)(object)node).BooleanValue;
			if (_arr[from] != booleanValue)
			{
				return from;
			}
			from++;
			while (from < _arr.Length)
			{
				if (_arr[from] != booleanValue)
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
			// Mirrors SkipForward. -1 means every element from from down to 0 equals the node.
			if (!node.IsBooleanNode)
			{
				return from;
			}
			bool booleanValue = ((FormulaNodeBoolean)(object)node).BooleanValue;
			if (_arr[from] != booleanValue)
			{
				return from;
			}
			from--;
			while (from > -1)
			{
				if (_arr[from] != booleanValue)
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
			return _arr[index] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
		}

		/// <summary>
		/// Gets the <see cref="T:Aspose.Cells.FormulaModel.IFormulaTreeNode" /> expression in a specific index of this array.
		/// </summary>
		/// <param name="index">The specific index to get.</param>
		/// <param name="relInfo">The dependent information.</param>
		/// <returns>The expression in the index.</returns>
		public IFormulaTreeNode ToTreeNode(int index, FormulaBaseRelInfo relInfo)
		{
			return _arr[index] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
		}

		/// <summary>
		/// Gets the object for custom functions calculation in a specific index.
		/// </summary>
		/// <param name="index">The specific index to get.</param>
		/// <param name="relInfo">The relative information for the calculation.</param>
		/// <returns>The object for calculation of a custom function method parameter.</returns>
		public object ToCustomFunctionParam(int index, FormulaCalcRelInfo relInfo)
		{
			return _arr[index];
		}

		/// <summary>
		/// Appends the expression in element of a specific index to the <see cref="T:System.Text.StringBuilder" />.
		/// </summary>
		/// <param name="index">The index to append.</param>
		/// <param name="sb">The string builder to append the value.</param>
		/// <param name="relInfo">The dependency.</param>
		public void ToString(int index, StringBuilder sb, FormulaBuildRelInfo relInfo)
		{
			// Booleans are written as the formula literals TRUE and FALSE.
			sb.Append(_arr[index] ? "TRUE" : "FALSE");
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
			for (int i = 0; i < length; i++)
			{
				dest[destOffset + i] = ((!_arr[srcOffset + i]) ? FormulaNodeBoolean.FalseInstance : FormulaNodeBoolean.TrueInstance);
			}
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
			// Booleans count as 1.0 and 0.0 only when the options accept Booleans or the sheet
			// calculates consistently with Lotus.
			if (FormulaNodeValueUtil.AcceptBoolean(options.AcceptedType) || relInfo.Sheet.CalculatedConsistentWithLotus)
			{
				for (int i = 0; i < length; i++)
				{
					dest[i + destOffset] = (_arr[i + srcOffset] ? 1.0 : 0.0);
				}
			}
			else
			{
				// When Booleans are rejected, a configured error wins, and with shrinking the
				// result counts zero values written. Otherwise dest is left untouched and the
				// result still reports length, keeping the positions.
				IFormulaCalcNode errorOnReject = options.ErrorOnReject;
				if (errorOnReject != null)
				{
					return errorOnReject;
				}
				if (options.ShrinkArray)
				{
					return FormulaCalcNodeDouble.VALUENODE_ZERO;
				}
			}
			// The returned node holds the number of values the range accounts for.
			return new FormulaCalcNodeDouble(length);
		}
	}
}
