/*
 * Wraps an int array as a one-dimensional formula array with the same splice, slice, search and
 * conversion members as the double wrapper. Splicing keeps int storage while every added number is
 * whole and widens to a FormulaArray1DDouble when a non-whole number is added. It falls back to a
 * FormulaArray1DCalcNode of per-element nodes when a non-numeric value appears or the other
 * wrapper is neither Int nor Double. Because the source values are already ints, no check on the
 * source slice is needed. Elements leave the class as doubles, whether in calc nodes, tree nodes
 * or custom-function parameters.
 */
using System;
using System.Text;


namespace Aspose.Cells.FormulaModel
{
    class FormulaArray1DInt : IFormulaArray1DWrapper
    {
        /// <summary>
        /// The caller's array is kept rather than copied and is handed out unchanged by InnerArray;
        /// this class never writes to it.
        /// </summary>
        private readonly int[] _arr;
        public FormulaArray1DInt(int[] arr)
        {
            _arr = arr;
        }
        /// <summary>
        /// FormulaArray1DDouble reads this directly, and so does this class's own Splice when the
        /// other side is also an int wrapper.
        /// </summary>
        internal int[] InnerArray
        {
            get
            {
                return _arr;
            }
        }
        public FormulaArrayDataType DataType { get { return FormulaArrayDataType.Int; } }
        public int Length
        {
            get
            {
                return _arr.Length;
            }
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(32);
            ToString(sb);
            return sb.ToString();
        }
        /// <summary>
        /// The layout matches the double wrapper: [x] for one element, otherwise the length, a $
        /// sign and either all values (below five elements) or first,...,last, so {7,8,9} prints
        /// 3$[7,8,9].
        /// </summary>
        public void ToString(StringBuilder sb)
        {
            if (_arr.Length == 1)
            {
                sb.Append('[');
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr[0]));
                sb.Append(']');
                return;
            }
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr.Length));
            sb.Append("$[");
            if (_arr.Length < 5)
            {
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr[0]));
                for (int i = 1; i < _arr.Length; i++)
                {
                    sb.Append(',');
                    sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr[i]));
                }
            }
            else
            {
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr[0]));
                sb.Append(",...,");
                sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr[_arr.Length - 1]));
            }
            sb.Append(']');
        }
        /// <summary>
        /// The element is widened to double, so a numeric node matches only when its DoubleValue is
        /// exactly that whole number; 2.5 never matches.
        /// </summary>
        public bool EqualsValue(int index, IFormulaCalcNode value)
        {
            return value.IsNumericNode && ((FormulaCalcNodeDouble)value).DoubleValue == _arr[index];
        }
        /// <summary>
        /// isInt starts true because only the appended nodes can widen the result. A non-numeric
        /// node returns a calc-node array at once, a number whose IsInt is false gives a double
        /// array, and otherwise the result stays int.
        /// </summary>
        public IFormulaArray1DWrapper Splice(
            int srcStart, int srcEnd,
            IFormulaCalcNode[] append, int aStart, int aEnd,
            bool appendToTail)
        {
            bool isInt = true;


            for (int i = aStart; i < aEnd; i++)
            {
                if (append[i].IsNumericNode)
                {
                    if (isInt && !((FormulaCalcNodeDouble)append[i]).IsInt)
                    {
                        isInt = false;
                    }
                }
                else
                {
                    // aEnd becomes the appended count; when prepending, source element j goes to
                    // slot count + j - srcStart.
                    aEnd -= aStart;
                    IFormulaCalcNode[] arr = new IFormulaCalcNode[srcEnd - srcStart + aEnd];
                    if (appendToTail)
                    {
                        for (int j = srcStart; j < srcEnd; j++)
                        {
                            arr[j - srcStart] = new FormulaCalcNodeDouble(_arr[j]);
                        }
                        Array.Copy(append, aStart, arr, srcEnd - srcStart, aEnd);
                    }
                    else
                    {
                        Array.Copy(append, aStart, arr, 0, aEnd);
                        for (int j = srcStart; j < srcEnd; j++)
                        {
                            arr[aEnd + j - srcStart] = new FormulaCalcNodeDouble(_arr[j]);
                        }
                    }
                    return new FormulaArray1DCalcNode(arr);
                }
            }

            // Some appended number is not whole, so both parts are stored as doubles and the ints
            // widen on assignment.
            if (!isInt)
            {
                double[] dArr = new double[(srcEnd - srcStart) + (aEnd - aStart)];
                if (appendToTail)
                {
                    for (int i = srcStart; i < srcEnd; i++)
                    {
                        dArr[i - srcStart] = _arr[i];
                    }
                    // srcEnd becomes the slice length; with srcStart 1, srcEnd 3, aStart 0 and
                    // aEnd 2, the source values fill slots 0 and 1 and the appended ones slots 2
                    // and 3.
                    srcEnd -= srcStart;
                    for (int i = aStart; i < aEnd; i++)
                    {
                        dArr[srcEnd + i - aStart] = ((FormulaCalcNodeDouble)append[i]).DoubleValue;
                    }
                }
                else
                {
                    for (int i = aStart; i < aEnd; i++)
                    {
                        dArr[i - aStart] = ((FormulaCalcNodeDouble)append[i]).DoubleValue;
                    }
                    aEnd -= aStart;
                    for (int i = srcStart; i < srcEnd; i++)
                    {
                        dArr[aEnd + i - srcStart] = _arr[i];
                    }
                }
                return new FormulaArray1DDouble(dArr);
            }

            {

                // All appended numbers are whole: the source ints are block-copied, and the
                // appended values are read through IntValue.
                srcEnd -= srcStart;
                int[] arr = new int[srcEnd + aEnd - aStart];
                if (appendToTail)
                {
                    Array.Copy(_arr, srcStart, arr, 0, srcEnd);
                    for (int i = aStart; i < aEnd; i++)
                    {
                        arr[srcEnd + i - aStart] = ((FormulaCalcNodeDouble)append[i]).IntValue;
                    }
                }
                else
                {
                    for (int i = aStart; i < aEnd; i++)
                    {
                        arr[i - aStart] = ((FormulaCalcNodeDouble)append[i]).IntValue;
                    }
                    Array.Copy(_arr, srcStart, arr, aEnd - aStart, srcEnd);
                }
                return new FormulaArray1DInt(arr);
            }
        }
        /// <summary>
        /// Int wrappers are joined as int arrays with two Array.Copy calls. Double wrappers give an
        /// int result only when their appended slice is partial and whole. Every other type goes
        /// through calc nodes.
        /// </summary>
        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaArray1DWrapper append, int aStart, int aEnd, bool appendToTail)
        {
            switch (append.DataType)
            {
                case FormulaArrayDataType.Int:
                    aEnd -= aStart;
                    srcEnd -= srcStart;
                    int[] arr = new int[srcEnd + aEnd];
                    if (appendToTail)
                    {
                        Array.Copy(_arr, srcStart, arr, 0, srcEnd);
                        Array.Copy(((FormulaArray1DInt)append).InnerArray, aStart, arr, srcEnd, aEnd);
                    }
                    else
                    {
                        Array.Copy(((FormulaArray1DInt)append).InnerArray, aStart, arr, 0, aEnd);
                        Array.Copy(_arr, srcStart, arr, aEnd, srcEnd);
                    }
                    return new FormulaArray1DInt(arr);
                case FormulaArrayDataType.Double:
                    // Only a partial Double slice is tested for whole values; appending the whole
                    // Double wrapper always widens the result to double.
                    if (aStart != 0 || aEnd != append.Length)
                    {
                        bool isInt = true;
                        double[] dArr = ((FormulaArray1DDouble)append).InnerArray;
                        for (int i = aStart; i < aEnd; i++)
                        {
                            if ((int)dArr[i] != dArr[i])
                            {
                                isInt = false;
                                break;
                            }
                        }
                        if (isInt)
                        {
                            srcEnd -= srcStart;
                            int[] iArr = new int[srcEnd + aEnd - aStart];
                            if (appendToTail)
                            {
                                Array.Copy(this._arr, srcStart, iArr, 0, srcEnd);
                                // srcEnd minus aStart is the base, so appended value i lands at
                                // slice length + (i - aStart).
                                srcEnd -= aStart;
                                for (int i = aStart; i < aEnd; i++)
                                {
                                    iArr[srcEnd + i] = (int)dArr[i];
                                }
                            }
                            else
                            {
                                for (int i = aStart; i < aEnd; i++)
                                {
                                    iArr[i - aStart] = (int)dArr[i];
                                }
                                Array.Copy(_arr, srcStart, iArr, aEnd - aStart, srcEnd);
                            }
                            return new FormulaArray1DInt(iArr);
                        }
                    }

                    // For a double result, the ints are widened one by one and the double slice is
                    // block-copied.
                    aEnd -= aStart;
                    double[] arr2 = new double[srcEnd - srcStart + aEnd];
                    if (appendToTail)
                    {
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            arr2[i - srcStart] = _arr[i];
                        }
                        Array.Copy(((FormulaArray1DDouble)append).InnerArray, aStart, arr2, srcEnd - srcStart, aEnd);
                    }
                    else
                    {
                        Array.Copy(((FormulaArray1DDouble)append).InnerArray, aStart, arr2, 0, aEnd);
                        // aEnd becomes count - srcStart, so arr2[aEnd + i] places source element i
                        // after the prepended doubles.
                        aEnd -= srcStart;
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            arr2[aEnd + i] = _arr[i];
                        }
                    }
                    return new FormulaArray1DDouble(arr2);
                // Any other type, including Unique, is converted to calc nodes on both sides.
                default:
                    srcEnd -= srcStart;
                    aEnd -= aStart;
                    IFormulaCalcNode[] arr3 = new IFormulaCalcNode[srcEnd + aEnd];
                    if (appendToTail)
                    {
                        this.ToCalcNodeArray(srcStart, arr3, 0, srcEnd);
                        append.ToCalcNodeArray(aStart, arr3, srcEnd, aEnd);
                    }
                    else
                    {
                        append.ToCalcNodeArray(aStart, arr3, 0, aEnd);
                        this.ToCalcNodeArray(srcStart, arr3, aEnd, srcEnd);
                    }
                    // aEnd is now a count, so this tests whether the whole append wrapper was
                    // used; otherwise the nodes go through FormulaNodeValueUtil.BuildArray.
                    if (aStart == 0 && aEnd == append.Length)
                    {
                        return new FormulaArray1DCalcNode(arr3);
                    }
                    return FormulaNodeValueUtil.BuildArray(arr3, 0, arr3.Length, null);
            }
        }
        /// <summary>
        /// Joins the source slice with count copies of one node: a non-numeric node gives a
        /// calc-node array, a node whose IsInt is true gives an int array, and any other number
        /// gives a double array.
        /// </summary>
        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode append, int count, bool appendToTail)
        {
            if (!append.IsNumericNode)
            {
                IFormulaCalcNode[] dest = new IFormulaCalcNode[(srcEnd - srcStart) + count];
                if (appendToTail)
                {
                    for (int i = srcStart; i < srcEnd; i++)
                    {
                        dest[i - srcStart] = new FormulaCalcNodeDouble(_arr[i]);
                    }
                    if (count > 1)
                    {
                        Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(dest, srcEnd - srcStart, dest.Length, append);
                    }
                    else
                    {
                        dest[dest.Length - 1] = append;
                    }
                }
                else
                {
                    if (count > 1)
                    {
                        Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(dest, 0, count, append);
                    }
                    else
                    {
                        dest[0] = append;
                    }
                    // Using count - srcStart as the base puts source element i at count + (i -
                    // srcStart), right after the prepended copies.
                    count -= srcStart;
                    for (int i = srcStart; i < srcEnd; i++)
                    {
                        dest[count + i] = new FormulaCalcNodeDouble(_arr[i]);
                    }
                }
                return new FormulaArray1DCalcNode(dest);
            }
            else
            {
                if (((FormulaCalcNodeDouble)append).IsInt)
                {
                    srcEnd -= srcStart;
                    int[] arr = new int[srcEnd + count];
                    if (appendToTail)
                    {
                        Array.Copy(_arr, srcStart, arr, 0, srcEnd);
                        if (count > 1)
                        {
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, srcEnd, arr.Length, ((FormulaCalcNodeDouble)append).IntValue);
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
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, 0, count, ((FormulaCalcNodeDouble)append).IntValue);
                        }
                        else
                        {
                            arr[0] = ((FormulaCalcNodeDouble)append).IntValue;
                        }
                        Array.Copy(_arr, srcStart, arr, count, srcEnd);
                    }
                    return new FormulaArray1DInt(arr);
                }

                {

                    // srcStart and srcEnd stay as given here, so the copy loops subtract srcStart
                    // themselves.
                    double[] arr = new double[(srcEnd - srcStart) + count];
                    if (appendToTail)
                    {
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            arr[i - srcStart] = _arr[i];
                        }
                        if (count > 1)
                        {
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, srcEnd - srcStart, arr.Length, ((FormulaCalcNodeDouble)append).DoubleValue);
                        }
                        else
                        {
                            arr[srcEnd - srcStart] = ((FormulaCalcNodeDouble)append).DoubleValue;
                        }
                    }
                    else
                    {
                        if (count > 1)
                        {
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, 0, count, ((FormulaCalcNodeDouble)append).DoubleValue);
                        }
                        else
                        {
                            arr[0] = ((FormulaCalcNodeDouble)append).DoubleValue;
                        }
                        count -= srcStart;
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            arr[count + i] = _arr[i];
                        }
                    }
                    return new FormulaArray1DDouble(arr);
                }
            }
        }
        /// <summary>
        /// A full-range request returns this instance; any other range is copied.
        /// </summary>
        public IFormulaArray1DWrapper Sub(int offset, int count)
        {
            if (offset == 0 && count == _arr.Length)
            {
                return this;
            }
            int[] arr = new int[count];
            Array.Copy(_arr, offset, arr, 0, count);
            return new FormulaArray1DInt(arr);
        }
        /// <summary>
        /// Returns from unchanged when node is not numeric, its IsInt is false, or the element at
        /// from differs from it. Otherwise it returns the first index after the run of elements
        /// equal to IntValue, or -1 when the run reaches the end.
        /// </summary>
        public int SkipForward(int from, IFormulaCalcNode node)
        {
            if (!node.IsNumericNode)
            {
                return from;
            }
            if (!((FormulaCalcNodeDouble)node).IsInt)
            {
                return from;
            }
            int iv = ((FormulaCalcNodeDouble)node).IntValue;
            if (_arr[from] != iv)
            {
                return from;
            }
            from++;
            while (from < _arr.Length)
            {
                if (_arr[from] != iv)
                {
                    return from;
                }
                from++;
            }
            return -1;
        }
        /// <summary>
        /// Works like SkipForward but moves toward index 0, returning -1 when every element from
        /// from down to 0 matches.
        /// </summary>
        public int SkipBackward(int from, IFormulaCalcNode node)
        {
            if (!node.IsNumericNode)
            {
                return from;
            }
            if (!((FormulaCalcNodeDouble)node).IsInt)
            {
                return from;
            }
            int iv = ((FormulaCalcNodeDouble)node).IntValue;
            if (_arr[from] != iv)
            {
                return from;
            }
            from--;
            while (from > -1)
            {
                if (_arr[from] != iv)
                {
                    return from;
                }
                from--;
            }
            return -1;
        }
        public IFormulaCalcNode ToCalcNode(int index)
        {
            return new FormulaCalcNodeDouble(_arr[index]);
        }
        public IFormulaTreeNode ToTreeNode(int index, FormulaBaseRelInfo relInfo)
        {
            return FormulaTreeNodeDouble.CreateInstance(_arr[index]);
        }
        /// <summary>
        /// Casts to double so custom functions get a double here as well, as they do from the
        /// double wrapper.
        /// </summary>
        public object ToCustomFunctionParam(int index, FormulaCalcRelInfo relInfo)
        {
            return (double)_arr[index];
        }
        public void ToString(int index, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr[index]));
        }
        public void ToCalcNodeArray(int srcOffset, IFormulaCalcNode[] dest, int destOffset, int length)
        {
            for (int i = 0; i < length; i++)
            {
                dest[destOffset + i] = new FormulaCalcNodeDouble(_arr[srcOffset + i]);
            }
        }
        /// <summary>
        /// Widens each int into dest and returns a node holding the number of values written;
        /// relInfo and options are not used.
        /// </summary>
        public IFormulaCalcNode ToDoubleArray(int srcOffset, double[] dest, int destOffset, int length, FormulaCalcRelInfo relInfo, FormulaValueOptions options)
        {
            for (int i = 0; i < length; i++)
            {
                dest[i + destOffset] = _arr[i + srcOffset];
            }
            return new FormulaCalcNodeDouble(length);
        }
    }
}
