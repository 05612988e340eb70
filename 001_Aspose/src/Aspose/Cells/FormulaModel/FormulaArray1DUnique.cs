/*
 * Represents a one-dimensional formula array in which every position holds the same calculation
 * node, so it stores only that node and a length. Reads ignore the index and return or convert the
 * shared value. The three Splice overloads join this run with other data. When the result still
 * holds one value, they return a new run of the combined length. Otherwise they build a concrete
 * array: int when every value is an integral number, double for other numbers, bool when all are
 * booleans, and a general node array in any other case. The source range is used only to count
 * positions, since they are all alike.
 */
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaArray1DUnique : IFormulaArray1DWrapper
    {
        private readonly int _length;
        /// <summary>
        /// The value shared by every position. Matches against it go through EqualsValue, so a
        /// different node instance with an equal value counts as the same.
        /// </summary>
        private readonly IFormulaCalcNode _value;

        internal FormulaArray1DUnique(IFormulaCalcNode value, int length)
        {
            _length = length;
            _value = value;
        }

        public FormulaArrayDataType DataType
        {
            get
            {
                return FormulaArrayDataType.Unique;
            }
        }

        public int Length
        {
            get
            {
                return _length;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(32);
            this.ToString(sb);
            return sb.ToString();
        }

        public void ToString(StringBuilder sb)
        {
            // For a length of 3 and a value printing as 5, this writes 3$[5,5...]. The value is
            // written twice whatever the length.
            sb.Append(PalFormatter.IntToStr(_length));
            sb.Append("$[");
            sb.Append(_value);
            sb.Append(',');
            sb.Append(_value);
            sb.Append("...]");
        }

        /// <summary>
        /// Every position holds the same value, so the index is never read.
        /// </summary>
        public bool EqualsValue(int index, IFormulaCalcNode value)
        {
            return _value.EqualsValue(value);
        }

        /// <summary>
        /// Joins srcEnd - srcStart copies of the value with append[aStart..aEnd). The appended
        /// entries go after the run when appendToTail is set and before it otherwise. The outer
        /// loop passes over leading entries equal to the value and stops at the first that differs.
        /// A typed array is returned only when that entry and all later ones match the kind of the
        /// value.
        /// </summary>
        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode[] append, int aStart, int aEnd, bool appendToTail)
        {
            // From here srcEnd is the number of run positions, for example srcStart 2 and srcEnd 7
            // give 5. srcStart is not used again because every position is the same.
            srcEnd -= srcStart;
            for (int i = aStart; i < aEnd; i++)
            {
                if (_value.EqualsValue(append[i]))
                {
                    continue;
                }
                // A numeric run meets a numeric entry. The inner loop continues from the same i
                // through the rest of the range and requires every remaining entry to be numeric.
                if (_value.IsNumericNode)
                {
                    if (append[i].IsNumericNode)
                    {
                        // isInt starts from _value and is cleared by the first differing entry or
                        // any later appended entry that is not an integer.
                        var isInt = ((FormulaCalcNodeDouble)_value).IsInt;
                        bool appendAll = true;
                        for (; i < aEnd; i++)
                        {
                            if (!append[i].IsNumericNode)
                            {
                                appendAll = false;
                                break;
                            }
                            if (isInt && !((FormulaCalcNodeDouble)append[i]).IsInt)
                            {
                                isInt = false;
                            }
                        }
                        // Example: value 2 with later entries 3 and 4.5 clears isInt and yields a
                        // double array, while entries 3 and 4 keep it set and yield an int array.
                        if (appendAll)
                        {
                            if (isInt)
                            {
                                // The size is the run count plus the appended count. Example:
                                // srcEnd 3 with appended 7 and 8 gives [v,v,v,7,8] for a tail
                                // append and [7,8,v,v,v] for a head append. In both layouts the
                                // appended block is copied from aStart, including any leading
                                // entries that matched the value.
                                var arr = new int[srcEnd + aEnd - aStart];
                                if (appendToTail)
                                {
                                    PalArrayUtil.Fill(arr, 0, srcEnd, ((FormulaCalcNodeDouble)_value).IntValue);
                                    for (int j = aStart; j < aEnd; j++)
                                    {
                                        arr[srcEnd + j - aStart] = ((FormulaCalcNodeDouble)append[j]).IntValue;
                                    }
                                }
                                else
                                {
                                    for (int j = aStart; j < aEnd; j++)
                                    {
                                        arr[j - aStart] = ((FormulaCalcNodeDouble)append[j]).IntValue;
                                    }
                                    PalArrayUtil.Fill(arr, aEnd - aStart, arr.Length, ((FormulaCalcNodeDouble)_value).IntValue);
                                }
                                return new FormulaArray1DInt(arr);
                            }
                            // Reached when the value itself is not integral or some appended
                            // number is not.
                            var arr2 = new double[srcEnd + aEnd - aStart];
                            if (appendToTail)
                            {
                                PalArrayUtil.Fill(arr2, 0, srcEnd, ((FormulaCalcNodeDouble)_value).DoubleValue);
                                for (int j = aStart; j < aEnd; j++)
                                {
                                    arr2[srcEnd + j - aStart] = ((FormulaCalcNodeDouble)append[j]).DoubleValue;
                                }
                            }
                            else
                            {
                                for (int j = aStart; j < aEnd; j++)
                                {
                                    arr2[j - aStart] = ((FormulaCalcNodeDouble)append[j]).DoubleValue;
                                }
                                PalArrayUtil.Fill(arr2, aEnd - aStart, arr2.Length, ((FormulaCalcNodeDouble)_value).DoubleValue);
                            }
                            return new FormulaArray1DDouble(arr2);
                        }
                    }
                }
                else if (_value.IsBooleanNode)
                {
                    // The first differing entry is already known to be boolean, so the inner loop
                    // starts after it and requires every later entry to be boolean as well.
                    if (append[i].IsBooleanNode)
                    {
                        bool appendAll = true;
                        for (i = i + 1; i < aEnd; i++)
                        {
                            if (!append[i].IsBooleanNode)
                            {
                                appendAll = false;
                                break;
                            }
                        }
                        if (appendAll)
                        {
                            // The bits use the same block layout as the numeric cases: the run
                            // first for a tail append, the appended values first otherwise.
                            var bits = BoolArray.CreateBoolArray(srcEnd + aEnd - aStart);
                            if (appendToTail)
                            {
                                bits.Fill(0, srcEnd, ((FormulaNodeBoolean)_value).BooleanValue);
                                for (int j = aStart; j < aEnd; j++)
                                {
                                    bits[srcEnd + j - aStart] = ((FormulaNodeBoolean)append[j]).BooleanValue;
                                }
                            }
                            else
                            {
                                for (int j = aStart; j < aEnd; j++)
                                {
                                    bits[j - aStart] = ((FormulaNodeBoolean)append[j]).BooleanValue;
                                }
                                bits.Fill(aEnd - aStart, bits.Length, ((FormulaNodeBoolean)_value).BooleanValue);
                            }
                            return new FormulaArray1DBool(bits);
                        }
                    }
                }
                // Any other pairing of kinds, or a later entry of another kind, leaves the loop
                // here and goes to the general node array.
                break;
            }
            // The general node array is also built when every appended entry equals the value,
            // because the loop then ends without returning. aEnd becomes the appended count.
            // Example: srcEnd 2 with entries 1..3 gives four slots, [v,v,a1,a2] for a tail append.
            aEnd -= aStart;
            var arr3 = new IFormulaCalcNode[srcEnd + aEnd];
            if (appendToTail)
            {
                PalArrayUtil.Fill(arr3, 0, srcEnd, _value);
                System.Array.Copy(append, aStart, arr3, srcEnd, aEnd);
            }
            else
            {
                System.Array.Copy(append, aStart, arr3, 0, aEnd);
                PalArrayUtil.Fill(arr3, aEnd, arr3.Length, _value);
            }
            return new FormulaArray1DCalcNode(arr3);
        }

        /// <summary>
        /// SkipForward finds the first appended position whose value differs from this one. A
        /// negative result, or one at or past aEnd, means the whole appended range matches, so a
        /// longer run is returned. Example: a run of 4 joined with entries 2..5 that all match
        /// gives a run of 7.
        /// </summary>
        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaArray1DWrapper append, int aStart, int aEnd, bool appendToTail)
        {
            int i = append.SkipForward(aStart, _value);
            if (i < 0 || i >= aEnd)
            {
                return new FormulaArray1DUnique(_value, srcEnd - srcStart + aEnd - aStart);
            }
            // Two runs whose values differ: each value fills its own block of the result, sized by
            // its count.
            if (append.DataType == FormulaArrayDataType.Unique)
            {
                var value = ((FormulaArray1DUnique)append)._value;
                srcEnd -= srcStart;
                aEnd -= aStart;
                if (_value.IsNumericNode)
                {
                    if (value.IsNumericNode)
                    {
                        // Both values integral gives an int array; any other numeric pair falls
                        // through to double.
                        if (((FormulaCalcNodeDouble)_value).IsInt && ((FormulaCalcNodeDouble)value).IsInt)
                        {
                            var arr = new int[srcEnd + aEnd];
                            if (appendToTail)
                            {
                                PalArrayUtil.Fill(arr, 0, srcEnd, ((FormulaCalcNodeDouble)_value).IntValue);
                                PalArrayUtil.Fill(arr, srcEnd, arr.Length, ((FormulaCalcNodeDouble)value).IntValue);
                            }
                            else
                            {
                                PalArrayUtil.Fill(arr, 0, aEnd, ((FormulaCalcNodeDouble)value).IntValue);
                                PalArrayUtil.Fill(arr, aEnd, arr.Length, ((FormulaCalcNodeDouble)_value).IntValue);
                            }
                            return new FormulaArray1DInt(arr);
                        }
                        var arr2 = new double[srcEnd + aEnd];
                        if (appendToTail)
                        {
                            PalArrayUtil.Fill(arr2, 0, srcEnd, ((FormulaCalcNodeDouble)_value).DoubleValue);
                            PalArrayUtil.Fill(arr2, srcEnd, arr2.Length, ((FormulaCalcNodeDouble)value).DoubleValue);
                        }
                        else
                        {
                            PalArrayUtil.Fill(arr2, 0, aEnd, ((FormulaCalcNodeDouble)value).DoubleValue);
                            PalArrayUtil.Fill(arr2, aEnd, arr2.Length, ((FormulaCalcNodeDouble)_value).DoubleValue);
                        }
                        return new FormulaArray1DDouble(arr2);
                    }
                }
                else if (_value.IsBooleanNode)
                {
                    if (value.IsBooleanNode)
                    {
                        var bits2 = BoolArray.CreateBoolArray(srcEnd + aEnd);
                        if (appendToTail)
                        {
                            bits2.Fill(0, srcEnd, ((FormulaNodeBoolean)_value).BooleanValue);
                            bits2.Fill(srcEnd, bits2.Length, ((FormulaNodeBoolean)value).BooleanValue);
                        }
                        else
                        {
                            bits2.Fill(0, aEnd, ((FormulaNodeBoolean)value).BooleanValue);
                            bits2.Fill(aEnd, bits2.Length, ((FormulaNodeBoolean)_value).BooleanValue);
                        }
                        return new FormulaArray1DBool(bits2);
                    }
                }
                // Values of different kinds, or of kinds other than number and boolean, end in a
                // node array that holds the two values in blocks.
                var arr3 = new IFormulaCalcNode[srcEnd + aEnd];
                if (appendToTail)
                {
                    PalArrayUtil.Fill(arr3, 0, srcEnd, _value);
                    PalArrayUtil.Fill(arr3, srcEnd, arr3.Length, value);
                }
                else
                {
                    PalArrayUtil.Fill(arr3, 0, aEnd, value);
                    PalArrayUtil.Fill(arr3, aEnd, arr3.Length, _value);
                }
                return new FormulaArray1DCalcNode(arr3);
            }
            // Otherwise the appended array does the work and becomes the source, while this run
            // becomes srcEnd - srcStart copies of one node. The direction is flipped so the run
            // stays on the same side of the result.
            return append.Splice(aStart, aEnd, _value, srcEnd - srcStart, !appendToTail);
        }

        /// <summary>
        /// Joins the run with count copies of one node; an equal value just lengthens the run.
        /// Example: a run of 3 of the value 1 plus 2 copies of 1 gives a run of 5.
        /// </summary>
        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode append, int count, bool appendToTail)
        {
            if (_value.EqualsValue(append))
            {
                return new FormulaArray1DUnique(_value, srcEnd - srcStart + count);
            }
            srcEnd -= srcStart;
            // Integral values on both sides give an int array, and other numbers give a double
            // array, using the same block layout as the other overloads.
            if (_value.IsNumericNode)
            {
                if (append.IsNumericNode)
                {
                    if (((FormulaCalcNodeDouble)_value).IsInt && ((FormulaCalcNodeDouble)append).IsInt)
                    {
                        var arr = new int[srcEnd + count];
                        if (appendToTail)
                        {
                            PalArrayUtil.Fill(arr, 0, srcEnd, ((FormulaCalcNodeDouble)_value).IntValue);
                            // Several copies are filled as a block; otherwise the single slot
                            // right after the run is set directly.
                            if (count > 1)
                            {
                                PalArrayUtil.Fill(arr, srcEnd, arr.Length, ((FormulaCalcNodeDouble)append).IntValue);
                            }
                            else
                            {
                                arr[srcEnd] = ((FormulaCalcNodeDouble)append).IntValue;
                            }
                        }
                        else
                        {
                            if (count > 1)
                            {
                                PalArrayUtil.Fill(arr, 0, count, ((FormulaCalcNodeDouble)append).IntValue);
                            }
                            else
                            {
                                arr[0] = ((FormulaCalcNodeDouble)append).IntValue;
                            }
                            PalArrayUtil.Fill(arr, count, arr.Length, ((FormulaCalcNodeDouble)_value).IntValue);
                        }
                        return new FormulaArray1DInt(arr);
                    }
                    var arr2 = new double[srcEnd + count];
                    if (appendToTail)
                    {
                        PalArrayUtil.Fill(arr2, 0, srcEnd, ((FormulaCalcNodeDouble)_value).DoubleValue);
                        if (count > 1)
                        {
                            PalArrayUtil.Fill(arr2, srcEnd, arr2.Length, ((FormulaCalcNodeDouble)append).DoubleValue);
                        }
                        else
                        {
                            arr2[srcEnd] = ((FormulaCalcNodeDouble)append).DoubleValue;
                        }
                    }
                    else
                    {
                        if (count > 1)
                        {
                            PalArrayUtil.Fill(arr2, 0, count, ((FormulaCalcNodeDouble)append).DoubleValue);
                        }
                        else
                        {
                            arr2[0] = ((FormulaCalcNodeDouble)append).DoubleValue;
                        }
                        PalArrayUtil.Fill(arr2, count, arr2.Length, ((FormulaCalcNodeDouble)_value).DoubleValue);
                    }
                    return new FormulaArray1DDouble(arr2);
                }
            }
            else if (_value.IsBooleanNode)
            {
                if (append.IsBooleanNode)
                {
                    var bits = BoolArray.CreateBoolArray(srcEnd + count);
                    if (appendToTail)
                    {
                        bits.Fill(0, srcEnd, ((FormulaNodeBoolean)_value).BooleanValue);
                        if (count > 1)
                        {
                            bits.Fill(srcEnd, bits.Length, ((FormulaNodeBoolean)append).BooleanValue);
                        }
                        else
                        {
                            bits[srcEnd] = ((FormulaNodeBoolean)append).BooleanValue;
                        }
                    }
                    else
                    {
                        if (count > 1)
                        {
                            bits.Fill(0, count, ((FormulaNodeBoolean)append).BooleanValue);
                        }
                        else
                        {
                            bits[0] = ((FormulaNodeBoolean)append).BooleanValue;
                        }
                        bits.Fill(count, bits.Length, ((FormulaNodeBoolean)_value).BooleanValue);
                    }
                    return new FormulaArray1DBool(bits);
                }
            }
            // General fallback for values of different kinds, or of kinds other than number and
            // boolean.
            var arr3 = new IFormulaCalcNode[srcEnd + count];
            if (appendToTail)
            {
                PalArrayUtil.Fill(arr3, 0, srcEnd, _value);
                if (count > 1)
                {
                    PalArrayUtil.Fill(arr3, srcEnd, arr3.Length, append);
                }
                else
                {
                    arr3[srcEnd] = append;
                }
            }
            else
            {
                if (count > 1)
                {
                    PalArrayUtil.Fill(arr3, 0, count, append);
                }
                else
                {
                    arr3[0] = append;
                }
                PalArrayUtil.Fill(arr3, count, arr3.Length, _value);
            }
            return new FormulaArray1DCalcNode(arr3);
        }

        /// <summary>
        /// Any slice of a run is a run of the requested count, so offset is never read. Asking for
        /// the whole range returns this same instance.
        /// </summary>
        public IFormulaArray1DWrapper Sub(int offset, int count)
        {
            if (offset == 0 && count == this._length)
            {
                return this;
            }
            return new FormulaArray1DUnique(this._value, count);
        }

        /// <summary>
        /// Reports the first position at or after from whose value differs from node. All positions
        /// hold the same value, so that is from itself when they differ, and -1, meaning none, when
        /// they match. Splice uses this to find ranges that match the run's value.
        /// </summary>
        public int SkipForward(int from, IFormulaCalcNode node)
        {
            if (!node.EqualsValue(_value))
            {
                return from;
            }
            return -1;
        }

        /// <summary>
        /// Gives the same answer as SkipForward, since the direction makes no difference in a run.
        /// </summary>
        public int SkipBackward(int from, IFormulaCalcNode node)
        {
            if (!node.EqualsValue(_value))
            {
                return from;
            }
            return -1;
        }

        /// <summary>
        /// Returns the same shared node for every index.
        /// </summary>
        public IFormulaCalcNode ToCalcNode(int index)
        {
            return _value;
        }

        public IFormulaTreeNode ToTreeNode(int index, FormulaBaseRelInfo relInfo)
        {
            return _value.ToFormulaTreeNode(relInfo);
        }

        public object ToCustomFunctionParam(int index, FormulaCalcRelInfo relInfo)
        {
            return _value.ToCustomFunctionParam(relInfo);
        }

        public void ToString(int index, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _value.ToString(sb, relInfo);
        }

        /// <summary>
        /// Fills dest[destOffset..destOffset+length) with the shared node; srcOffset is not read.
        /// </summary>
        public void ToCalcNodeArray(int srcOffset, IFormulaCalcNode[] dest, int destOffset, int length)
        {
            PalArrayUtil.Fill(dest, destOffset, destOffset + length, _value);
        }

        /// <summary>
        /// Converts the value once and, if that succeeds, fills length slots of dest with it and
        /// returns a numeric node holding length as the count written. When conversion fails,
        /// ErrorOnReject is returned if it is set, and otherwise ShrinkArray gives a zero count.
        /// The reversed wrapper reads this count back to decide how much to reverse.
        /// </summary>
        public IFormulaCalcNode ToDoubleArray(int srcOffset, double[] dest, int destOffset, int length, FormulaCalcRelInfo relInfo, FormulaValueOptions options)
        {
            var value = _value.ToDoubleValue(relInfo, options.AcceptedType);
            if (value != null)
            {
                PalArrayUtil.Fill(dest, destOffset, length + destOffset, value.DoubleValue);
            }
            else
            {
                FormulaNodeError errNode = options.ErrorOnReject;
                if (errNode != null)
                {
                    return errNode;
                }
                if (options.ShrinkArray)
                {
                    return FormulaCalcNodeDouble.VALUENODE_ZERO;
                }
            }
            return new FormulaCalcNodeDouble(length);
        }
    }
}
