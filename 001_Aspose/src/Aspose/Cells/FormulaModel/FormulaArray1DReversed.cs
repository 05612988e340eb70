/*
 * Presents another one-dimensional formula array in reverse order without copying it. Each
 * single-cell read maps index i to Length - 1 - i on the source and forwards the call. Range reads
 * fetch the mirrored block from the source and then reverse it in place in the destination.
 * Forward and backward skips trade places, and results are mapped back into this wrapper's index
 * space. Every Splice overload throws, so the view can be read and sliced but never joined.
 */
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaArray1DReversed : IFormulaArray1DWrapper
    {
        private readonly IFormulaArray1DWrapper _source;
        private readonly int _maxIndex;

        internal FormulaArray1DReversed(IFormulaArray1DWrapper source)
        {
            _source = source;
            // Fixed when the wrapper is built, and every mapped index is this value minus the
            // caller's index, so position 0 reads the source's last element.
            _maxIndex = source.Length - 1;
        }

        public FormulaArrayDataType DataType
        {
            get
            {
                return _source.DataType;
            }
        }

        public int Length
        {
            get
            {
                return _source.Length;
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            this.ToString(sb);
            return sb.ToString();
        }

        public void ToString(StringBuilder sb)
        {
            sb.Append("Reversed of ");
            _source.ToString(sb);
        }

        public bool EqualsValue(int index, IFormulaCalcNode value)
        {
            return _source.EqualsValue(_maxIndex - index, value);
        }

        /// <summary>
        /// A reversed view cannot be spliced; all three overloads throw a formula CellsException
        /// instead.
        /// </summary>
        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode[] append, int aStart, int aEnd, bool appendToTail)
        {
            throw new CellsException(ExceptionType.Formula, "Invalid inner model of Array");
        }

        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaArray1DWrapper append, int aStart, int aEnd, bool appendToTail)
        {
            throw new CellsException(ExceptionType.Formula, "Invalid inner model of Array");
        }

        public IFormulaArray1DWrapper Splice(int srcStart, int srcEnd, IFormulaCalcNode append, int count, bool appendToTail)
        {
            throw new CellsException(ExceptionType.Formula, "Invalid inner model of Array");
        }

        /// <summary>
        /// Takes the mirrored range from the source and wraps it again. Example: with length 10,
        /// offset 2 and count 3, this takes source 5..7, and reversing that gives source 7, 6 and 5
        /// at new positions 0, 1 and 2.
        /// </summary>
        public IFormulaArray1DWrapper Sub(int offset, int count)
        {
            return new FormulaArray1DReversed(_source.Sub(_maxIndex - offset - count + 1, count));
        }

        /// <summary>
        /// A forward skip here is a backward skip on the source, and the answer is mapped back; a
        /// -1 from the source becomes _maxIndex + 1, which equals Length, one past the last index.
        /// </summary>
        public int SkipForward(int from, IFormulaCalcNode node)
        {
            return _maxIndex - _source.SkipBackward(_maxIndex - from, node);
        }

        public int SkipBackward(int from, IFormulaCalcNode node)
        {
            return _maxIndex - _source.SkipForward(_maxIndex - from, node);
        }

        public IFormulaCalcNode ToCalcNode(int index)
        {
            return _source.ToCalcNode(_maxIndex - index);
        }

        public IFormulaTreeNode ToTreeNode(int index, FormulaBaseRelInfo relInfo)
        {
            return _source.ToTreeNode(_maxIndex - index, relInfo);
        }

        public object ToCustomFunctionParam(int index, FormulaCalcRelInfo relInfo)
        {
            return _source.ToCustomFunctionParam(_maxIndex - index, relInfo);
        }

        public void ToString(int index, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _source.ToString(_maxIndex - index, sb, relInfo);
        }

        /// <summary>
        /// Example: srcOffset 0 and length 3 on a length-5 source copy source 2..4 as s2,s3,s4, and
        /// one swap turns that into s4,s3,s2. Only length / 2 swaps are needed, because the middle
        /// of an odd block stays where it is.
        /// </summary>
        public void ToCalcNodeArray(int srcOffset, IFormulaCalcNode[] dest, int destOffset, int length)
        {
            _source.ToCalcNodeArray(_maxIndex - srcOffset - length + 1, dest, destOffset, length);
            if (length > 1)
            {
                for (int i = 0; i < length / 2; i++)
                {
                    var tmp = dest[destOffset + i];
                    dest[destOffset + i] = dest[destOffset + length - i - 1];
                    dest[destOffset + length - i - 1] = tmp;
                }
            }
        }

        /// <summary>
        /// An error node from the source is passed straight back. A numeric node carries the count
        /// actually written, which can be below length when the source shrinks the array, so only
        /// that many slots are reversed.
        /// </summary>
        public IFormulaCalcNode ToDoubleArray(int srcOffset, double[] dest, int destOffset, int length, FormulaCalcRelInfo relInfo, FormulaValueOptions options)
        {
            var ret = _source.ToDoubleArray(_maxIndex - srcOffset - length + 1, dest, destOffset, length, relInfo, options);
            if (ret.IsErrorNode)
            {
                return ret;
            }
            if (ret.IsNumericNode)
            {
                length = ((FormulaCalcNodeDouble)ret).IntValue;
            }
            if (length > 1)
            {
                for (int i = 0; i < length / 2; i++)
                {
                    var tmp = dest[destOffset + i];
                    dest[destOffset + i] = dest[destOffset + length - i - 1];
                    dest[destOffset + length - i - 1] = tmp;
                }
            }
            return ret;
        }
    }
}
