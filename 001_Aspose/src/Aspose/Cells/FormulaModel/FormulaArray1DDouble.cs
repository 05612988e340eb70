/*
 * Wraps a double array as a one-dimensional formula array and builds new arrays by splicing a
 * slice [srcStart, srcEnd) of it with appended values. The appended values go after the slice when
 * appendToTail is true and before it otherwise. Each Splice overload picks the narrowest result
 * the data allows: a FormulaArray1DCalcNode when an appended value is not numeric, a
 * FormulaArray1DInt when its checks find only whole numbers, and a new FormulaArray1DDouble
 * otherwise. The other members turn one element at a time into calc nodes, tree nodes,
 * custom-function parameters or text, and no member of this class writes to the wrapped array.
 */
using System;
using System.Text;


namespace Aspose.Cells.FormulaModel
{
    class FormulaArray1DDouble : IFormulaArray1DWrapper
    {
        /// <summary>
        /// The constructor keeps the caller's array itself rather than a copy, so InnerArray hands
        /// out that same array.
        /// </summary>
        private readonly double[] _arr;
        public FormulaArray1DDouble(double[] arr)
        {
            _arr = arr;
        }
        /// <summary>
        /// FormulaArray1DInt's Splice reads this to get the values in one block instead of going
        /// element by element.
        /// </summary>
        internal double[] InnerArray
        {
            get
            {
                return _arr;
            }
        }
        public FormulaArrayDataType DataType { get { return FormulaArrayDataType.Double; } }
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
        /// A one-element array prints as [x]. Otherwise it prints the length, a $ sign and the
        /// bracketed values: all of them when there are fewer than five, and only the first and
        /// last around ",...," from five up, so {1,2,3,4,5,6} prints 6$[1,...,6].
        /// StringBuilder.Append(double) uses the current culture, unlike the per-element ToString
        /// further down, which uses the invariant culture.
        /// </summary>
        public void ToString(StringBuilder sb)
        {
            if (_arr.Length == 1)
            {
                sb.Append('[');
                sb.Append(_arr[0]);
                sb.Append(']');
                return;
            }
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_arr.Length));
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
        /// Only numeric nodes can match, and the test is exact double equality, so a NaN element
        /// never equals anything.
        /// </summary>
        public bool EqualsValue(int index, IFormulaCalcNode value)
        {
            return value.IsNumericNode && ((FormulaCalcNodeDouble)value).DoubleValue == _arr[index];
        }
        /// <summary>
        /// Joins this[srcStart..srcEnd) with append[aStart..aEnd). The scan over append returns a
        /// FormulaArray1DCalcNode as soon as it meets a non-numeric node, and meanwhile narrows
        /// isInt. After the scan, a result of whole numbers becomes a FormulaArray1DInt and
        /// anything else a FormulaArray1DDouble.
        /// </summary>
        public IFormulaArray1DWrapper Splice(
            int srcStart, int srcEnd,
            IFormulaCalcNode[] append, int aStart, int aEnd,
            bool appendToTail)
        {
            // An int result is only considered when the source slice is a strict part of the
            // array; splicing the full array stays double even if every value is whole.
            bool isInt = srcStart > 0 || srcEnd < _arr.Length;

            for (int i = aStart; i < aEnd; i++)
            {
                if (append[i].IsNumericNode)
                {
                    // Once isInt is false, the loop keeps running only to look for a non-numeric
                    // node.
                    if (isInt && !((FormulaCalcNodeDouble)append[i]).IsInt)
                    {
                        isInt = false;
                    }
                }
                else
                {
                    // From here aEnd is the appended count; with srcStart 2, srcEnd 5, aStart 1
                    // and aEnd 3, the result has 3 + 2 = 5 slots.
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
                        // aEnd becomes count - srcStart so that arr[aEnd + j] puts source element
                        // j at count + (j - srcStart); in the example, source elements 2 to 4 land
                        // in slots 2 to 4 after the two appended nodes.
                        aEnd -= srcStart;
                        for (int j = srcStart; j < srcEnd; j++)
                        {
                            arr[aEnd + j] = new FormulaCalcNodeDouble(_arr[j]);
                        }
                    }
                    return new FormulaArray1DCalcNode(arr);
                }
            }

            // The appended numbers were all whole, so now the source slice must be too. A value
            // counts as whole when casting it to int leaves it equal, which rules out fractions
            // and NaN.
            if (isInt)
            {
                for (int i = srcStart; i < srcEnd; i++)
                {
                    if ((int)_arr[i] != _arr[i])
                    {
                        isInt = false;
                        break;
                    }
                }
                if (isInt)
                {
                    int[] arr = new int[(srcEnd - srcStart) + (aEnd - aStart)];
                    if (appendToTail)
                    {
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            arr[i - srcStart] = (int)_arr[i];
                        }
                        // srcEnd becomes slice length - aStart, so arr[srcEnd + i] writes appended
                        // item i to slot slice length + (i - aStart); with srcStart 1, srcEnd 4,
                        // aStart 2 and aEnd 4, items 2 and 3 go to slots 3 and 4.
                        srcEnd -= (srcStart + aStart);
                        for (int i = aStart; i < aEnd; i++)
                        {
                            arr[srcEnd + i] = ((FormulaCalcNodeDouble)append[i]).IntValue;
                        }
                    }
                    else
                    {
                        for (int i = aStart; i < aEnd; i++)
                        {
                            arr[i - aStart] = ((FormulaCalcNodeDouble)append[i]).IntValue;
                        }
                        // The prepend case uses the same offset trick: source element i lands at
                        // appended count + (i - srcStart).
                        aEnd -= (aStart + srcStart);
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            arr[aEnd + i] = (int)_arr[i];
                        }
                    }
                    return new FormulaArray1DInt(arr);
                }
            }
            // In the double fallback, srcEnd is now the slice length; it serves as the copy length
            // and, after aStart is subtracted, as the base offset for the appended values.
            srcEnd -= srcStart;
            double[] dArr = new double[srcEnd + aEnd - aStart];
            if (appendToTail)
            {
                Array.Copy(_arr, srcStart, dArr, 0, srcEnd);
                srcEnd -= aStart;
                for (int i = aStart; i < aEnd; i++)
                {
                    dArr[srcEnd + i] = ((FormulaCalcNodeDouble)append[i]).DoubleValue;
                }
            }
            else
            {
                for (int i = aStart; i < aEnd; i++)
                {
                    dArr[i - aStart] = ((FormulaCalcNodeDouble)append[i]).DoubleValue;
                }
                // The source slice starts right after the aEnd - aStart prepended values.
                Array.Copy(_arr, srcStart, dArr, aEnd - aStart, srcEnd);
            }
            return new FormulaArray1DDouble(dArr);
        }
        /// <summary>
        /// Dispatches on the other wrapper's DataType. Double and Int inputs are merged into flat
        /// typed arrays, and a numeric Unique input is repeated over the appended range. Every
        /// other case, including a non-numeric Unique value, converts both sides to calc nodes.
        /// </summary>
        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaArray1DWrapper append, int aStart, int aEnd, bool appendToTail)
        {
            switch (append.DataType)
            {
                case FormulaArrayDataType.Double:
                    // Narrowing to int is tried only when both the source slice and the appended
                    // slice are strict parts of their arrays; if either covers its whole array,
                    // the result stays double.
                    if ((srcStart != 0 || srcEnd != _arr.Length) && (aStart != 0 || aEnd != append.Length))
                    {
                        bool isInt = true;
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            if ((int)_arr[i] != _arr[i])
                            {
                                isInt = false;
                                break;
                            }
                        }
                        if (isInt)
                        {
                            // The cast treats DataType Double as meaning the wrapper is a
                            // FormulaArray1DDouble, and the private field is reachable because it
                            // is the same class.
                            double[] dArr = ((FormulaArray1DDouble)append)._arr;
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
                                int[] arr = new int[(srcEnd - srcStart) + (aEnd - aStart)];
                                if (appendToTail)
                                {
                                    for (int i = srcStart; i < srcEnd; i++)
                                    {
                                        arr[i - srcStart] = (int)_arr[i];
                                    }
                                    // Appended value i goes to slot slice length + (i - aStart),
                                    // the same offset as in the node overload.
                                    srcEnd -= (srcStart + aStart);
                                    for (int i = aStart; i < aEnd; i++)
                                    {
                                        arr[srcEnd + i] = (int)dArr[i];
                                    }
                                }
                                else
                                {
                                    for (int i = aStart; i < aEnd; i++)
                                    {
                                        arr[i - aStart] = (int)dArr[i];
                                    }
                                    // Source element i goes to slot appended count + (i -
                                    // srcStart).
                                    aEnd -= (aStart + srcStart);
                                    for (int i = srcStart; i < srcEnd; i++)
                                    {
                                        arr[aEnd + i] = (int)_arr[i];
                                    }
                                }
                                return new FormulaArray1DInt(arr);
                            }
                        }
                    }

                    // Both ends become lengths so the two slices can be placed with plain
                    // Array.Copy calls.
                    srcEnd -= srcStart;
                    aEnd -= aStart;
                    double[] arr2 = new double[srcEnd + aEnd];
                    if (appendToTail)
                    {
                        Array.Copy(this._arr, srcStart, arr2, 0, srcEnd);
                        Array.Copy(((FormulaArray1DDouble)append)._arr, aStart, arr2, srcEnd, aEnd);
                    }
                    else
                    {
                        Array.Copy(((FormulaArray1DDouble)append)._arr, aStart, arr2, 0, aEnd);
                        Array.Copy(this._arr, srcStart, arr2, aEnd, srcEnd);
                    }
                    return new FormulaArray1DDouble(arr2);
                // An int append needs only the source slice checked, and only when that slice is
                // partial; otherwise the ints are widened into a double array.
                case FormulaArrayDataType.Int:
                    if (srcStart != 0 || srcEnd != _arr.Length)
                    {
                        bool isInt = true;
                        for (int i = srcStart; i < srcEnd; i++)
                        {
                            if ((int)_arr[i] != _arr[i])
                            {
                                isInt = false;
                                break;
                            }
                        }
                        if (isInt)
                        {
                            aEnd -= aStart;
                            int[] arr = new int[(srcEnd - srcStart) + aEnd];
                            if (appendToTail)
                            {
                                for (int i = srcStart; i < srcEnd; i++)
                                {
                                    arr[i - srcStart] = (int)_arr[i];
                                }
                                Array.Copy(((FormulaArray1DInt)append).InnerArray, aStart, arr, srcEnd - srcStart, aEnd);
                            }
                            else
                            {
                                Array.Copy(((FormulaArray1DInt)append).InnerArray, aStart, arr, 0, aEnd);
                                // aEnd, already the appended count, becomes count - srcStart, so
                                // arr[aEnd + i] starts right after the prepended ints.
                                aEnd -= srcStart;
                                for (int i = srcStart; i < srcEnd; i++)
                                {
                                    arr[aEnd + i] = (int)_arr[i];
                                }
                            }
                            return new FormulaArray1DInt(arr);
                        }
                    }

                    srcEnd -= srcStart;
                    double[] dArr2 = new double[srcEnd + aEnd - aStart];
                    int[] iArr = ((FormulaArray1DInt)append).InnerArray;
                    if (appendToTail)
                    {
                        Array.Copy(this._arr, srcStart, dArr2, 0, srcEnd);
                        // srcEnd, now the slice length, minus aStart gives the base, so appended
                        // int i lands at slice length + (i - aStart).
                        srcEnd -= aStart;
                        for (int i = aStart; i < aEnd; i++)
                        {
                            dArr2[srcEnd + i] = iArr[i];
                        }
                    }
                    else
                    {
                        for (int i = aStart; i < aEnd; i++)
                        {
                            dArr2[i - aStart] = iArr[i];
                        }
                        Array.Copy(this._arr, srcStart, dArr2, aEnd - aStart, srcEnd);
                    }
                    return new FormulaArray1DDouble(dArr2);
                // For a Unique wrapper only element 0 is read, and its value fills every slot of
                // the appended range, whose size is aEnd - aStart.
                case FormulaArrayDataType.Unique:
                    if (append.ToCalcNode(0).IsNumericNode)
                    {
                        double value = ((FormulaCalcNodeDouble)append.ToCalcNode(0)).DoubleValue;
                        // An int result needs a partial source slice, a whole fill value and a
                        // whole source slice.
                        if ((srcStart != 0 || srcEnd != _arr.Length) && value == (int)value)
                        {
                            bool isInt = true;
                            for (int i = srcStart; i < srcEnd; i++)
                            {
                                if ((int)_arr[i] != _arr[i])
                                {
                                    isInt = false;
                                    break;
                                }
                            }

                            if (isInt)
                            {
                                aEnd -= aStart;
                                int[] arr = new int[(srcEnd - srcStart) + aEnd];
                                if (appendToTail)
                                {
                                    for (int i = srcStart; i < srcEnd; i++)
                                    {
                                        arr[i - srcStart] = (int)_arr[i];
                                    }
                                    // The fill runs from the end of the copied slice to the end of
                                    // the array, which is exactly the aEnd slots left.
                                    Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, srcEnd - srcStart, arr.Length, (int)value);
                                }
                                else
                                {
                                    Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, 0, aEnd, (int)value);
                                    aEnd -= srcStart;
                                    for (int i = srcStart; i < srcEnd; i++)
                                    {
                                        arr[aEnd + i] = (int)_arr[i];
                                    }
                                }
                                return new FormulaArray1DInt(arr);
                            }
                        }

                        {

                            // Any numeric Unique value that failed the int checks ends up here as
                            // a double fill.
                            srcEnd -= srcStart;
                            aEnd -= aStart;
                            double[] dArr = new double[srcEnd + aEnd];
                            if (appendToTail)
                            {
                                Array.Copy(_arr, srcStart, dArr, 0, srcEnd);
                                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(dArr, srcEnd, dArr.Length, value);
                            }
                            else
                            {
                                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(dArr, 0, aEnd, value);
                                Array.Copy(_arr, srcStart, dArr, aEnd, srcEnd);
                            }
                            return new FormulaArray1DDouble(dArr);
                        }
                    }
                    // A non-numeric Unique value leaves the switch and takes the generic node path
                    // below.
                    break;
            }
            // The generic path converts both sides element by element to calc nodes through
            // ToCalcNodeArray.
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
            // Because aEnd is now the appended count, this test means the whole append wrapper was
            // used; then the nodes are wrapped directly, and otherwise they go through
            // FormulaNodeValueUtil.BuildArray.
            if (aStart == 0 && aEnd == append.Length)
            {
                return new FormulaArray1DCalcNode(arr3);
            }
            return FormulaNodeValueUtil.BuildArray(arr3, 0, arr3.Length, null);
        }
        /// <summary>
        /// Joins the source slice with count copies of one node. A non-numeric node forces a
        /// FormulaArray1DCalcNode whose source values become new FormulaCalcNodeDouble objects. A
        /// numeric node gives an int array when the slice is partial, the node's IsInt is true and
        /// the slice is whole, and a double array otherwise.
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
                    // More than one copy goes through PalArrayUtil.Fill; a single copy is assigned
                    // straight into the last slot.
                    if (count > 1)
                    {
                        Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(dest, dest.Length - count, dest.Length, append);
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
                    // count becomes count - srcStart, so dest[count + i] puts source element i
                    // just after the prepended copies.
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
                if ((srcStart > 0 || srcEnd < _arr.Length) && ((FormulaCalcNodeDouble)append).IsInt)
                {
                    bool isInt = true;
                    for (int i = srcStart; i < srcEnd; i++)
                    {
                        if ((int)_arr[i] != _arr[i])
                        {
                            isInt = false;
                            break;
                        }
                    }

                    if (isInt)
                    {
                        int[] arr = new int[(srcEnd - srcStart) + count];
                        if (appendToTail)
                        {
                            for (int i = srcStart; i < srcEnd; i++)
                            {
                                arr[i - srcStart] = (int)_arr[i];
                            }
                            if (count > 1)
                            {
                                Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, srcEnd - srcStart, arr.Length, ((FormulaCalcNodeDouble)append).IntValue);
                            }
                            else
                            {
                                arr[srcEnd - srcStart] = ((FormulaCalcNodeDouble)append).IntValue;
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
                            count -= srcStart;
                            for (int i = srcStart; i < srcEnd; i++)
                            {
                                arr[count + i] = (int)_arr[i];
                            }
                        }
                        return new FormulaArray1DInt(arr);
                    }
                }

                {

                    // srcEnd is now the slice length, which is also the index where tail copies
                    // start.
                    srcEnd -= srcStart;
                    double[] arr = new double[srcEnd + count];
                    if (appendToTail)
                    {
                        Array.Copy(_arr, srcStart, arr, 0, srcEnd);
                        if (count > 1)
                        {
                            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(arr, srcEnd, arr.Length, ((FormulaCalcNodeDouble)append).DoubleValue);
                        }
                        else
                        {
                            arr[srcEnd] = ((FormulaCalcNodeDouble)append).DoubleValue;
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
                        // In the prepend case, the slice goes after the count copies.
                        Array.Copy(_arr, srcStart, arr, count, srcEnd);
                    }
                    return new FormulaArray1DDouble(arr);
                }
            }
        }
        /// <summary>
        /// A request covering the whole array returns this same instance with no copy; any other
        /// range is copied into a new wrapper.
        /// </summary>
        public IFormulaArray1DWrapper Sub(int offset, int count)
        {
            if (offset == 0 && count == _arr.Length)
            {
                return this;
            }
            double[] arr = new double[count];
            Array.Copy(_arr, offset, arr, 0, count);
            return new FormulaArray1DDouble(arr);
        }
        /// <summary>
        /// Returns from itself when node is not numeric or the element at from differs from it.
        /// Otherwise it returns the first index after the run of equal elements, or -1 when the run
        /// reaches the end; for {1,1,2} and node 1, SkipForward(0) returns 2.
        /// </summary>
        public int SkipForward(int from, IFormulaCalcNode node)
        {
            if (!node.IsNumericNode)
            {
                return from;
            }
            double dv = ((FormulaCalcNodeDouble)node).DoubleValue;
            if (_arr[from] != dv)
            {
                return from;
            }
            from++;
            while (from < _arr.Length)
            {
                if (_arr[from] != dv)
                {
                    return from;
                }
                from++;
            }
            return -1;
        }
        /// <summary>
        /// Works like SkipForward but moves toward index 0, returning -1 when every element from
        /// from down to 0 equals the node.
        /// </summary>
        public int SkipBackward(int from, IFormulaCalcNode node)
        {
            if (!node.IsNumericNode)
            {
                return from;
            }
            double dv = ((FormulaCalcNodeDouble)node).DoubleValue;
            if (_arr[from] != dv)
            {
                return from;
            }
            from--;
            while (from > -1)
            {
                if (_arr[from] != dv)
                {
                    return from;
                }
                from--;
            }
            return -1;
        }
        /// <summary>
        /// Each call allocates a new node, because the wrapper's only state is the array.
        /// </summary>
        public IFormulaCalcNode ToCalcNode(int index)
        {
            return new FormulaCalcNodeDouble(_arr[index]);
        }
        public IFormulaTreeNode ToTreeNode(int index, FormulaBaseRelInfo relInfo)
        {
            return FormulaTreeNodeDouble.CreateInstance(_arr[index]);
        }
        /// <summary>
        /// Custom functions receive the raw double, boxed as object.
        /// </summary>
        public object ToCustomFunctionParam(int index, FormulaCalcRelInfo relInfo)
        {
            return _arr[index];
        }
        /// <summary>
        /// The invariant culture keeps formula text independent of the machine's number format.
        /// </summary>
        public void ToString(int index, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            sb.Append(_arr[index].ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        public void ToCalcNodeArray(int srcOffset, IFormulaCalcNode[] dest, int destOffset, int length)
        {
            for (int i = 0; i < length; i++)
            {
                dest[destOffset + i] = new FormulaCalcNodeDouble(_arr[srcOffset + i]);
            }
        }
        /// <summary>
        /// Copies length values into dest and returns a FormulaCalcNodeDouble holding the number
        /// copied, not an array value; relInfo and options are not used.
        /// </summary>
        public IFormulaCalcNode ToDoubleArray(int srcOffset, double[] dest, int destOffset, int length, FormulaCalcRelInfo relInfo, FormulaValueOptions options)
        {
            Array.Copy(_arr, srcOffset, dest, destOffset, length);
            return new FormulaCalcNodeDouble(length);
        }
    }
}
