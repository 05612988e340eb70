/*
 * Holds an array constant of a parsed formula as a jagged array of rows of element nodes, and
 * turns it into binary tokens, a calculation node or text. During parsing, AttachChild fills a
 * single row from one child, flattening a right-nested chain of token-16 operator nodes; the array
 * constructor can supply several rows directly. Binary output takes two passes: ToSize adds byte
 * counts to buffer.DataSize (a fixed lead record) and buffer.AdditionalSize (header and element
 * values), and ToBinary writes those same bytes, so the two must agree element by element. Both
 * pick one of two layouts from relInfo.Is2003 and may replace elements in place, so encoding
 * changes the rows. A space attribute value, merged by CombineAttrSpace, is emitted before the
 * array in ToSize, ToBinary and both text forms.
 */
using Aspose.Cells.Calculate;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Utility;
using System;
using System.Collections;
using System.Text;
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// mItemArray stays null until the array constructor or AttachChild sets it; IsClosed reports
    /// this, and ProcessChildren, ToSize, ToBinary and ToFormulaCalcNode index it directly, so they
    /// expect it to be set.
    /// </summary>
    class FormulaTreeNodeArray : AbstractFormulaTreeNode
    {
        public FormulaTreeNodeArray()
        {
        }
        /// <summary>
        /// The rows are stored as given, not copied, so later in-place element replacement also
        /// shows in the caller's arrays.
        /// </summary>
        public FormulaTreeNodeArray(IFormulaTreeNode[][] arr) : base()
        {
            this.mItemArray = arr;
        }    
        public IFormulaTreeNode[][] ItemArray
        {
            get { return mItemArray; }
        }
        public override byte TokenId
        {
            get
            {
                // The same id is reported for every array node, whatever its contents; the lead
                // byte written to the binary stream is chosen separately in ToBinary.
                return 32;
            }
        }
        public override bool IsClosed
        {
            get
            {
                // True once rows exist, either from the array constructor with a non-null argument
                // or from a successful AttachChild.
                return mItemArray != null;
            }
        }
        public override RefMode RetMode
        {
            get
            {
                return RefMode.Array;
            }
        }
        /// <summary>
        /// Builds exactly one row from the parsed content: a token-16 child is flattened by
        /// ListToArray, and any other child becomes a one-element row. A null child reports an
        /// error through relInfo and returns false, leaving mItemArray unchanged. Earlier rows are
        /// replaced, not appended to.
        /// </summary>
        public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
        {
            if (child == null)
            {
                relInfo.OnFormulaError("Array cannot be empty");
                return false;
            }
            if (child.TokenId == 16)
            {
                mItemArray = new IFormulaTreeNode[][] { ListToArray((FormulaTreeNodeOperatorTwo)child) };
            }
            else
            {
                IFormulaTreeNode[] arr = new IFormulaTreeNode[] { child };
                mItemArray = new IFormulaTreeNode[][] { arr };
            }
            return true;
        }
        /// <summary>
        /// Walks down the Right links while they are token-16 operator nodes, collecting each Left,
        /// then appends the last Right that is not such a node. Only the right side is followed, so
        /// a Left that is itself such an operator stays one element. Example: op(1, op(2, 3)) gives
        /// [1, 2, 3], while op(op(1, 2), 3) gives [op(1, 2), 3].
        /// </summary>
        internal static IFormulaTreeNode[] ListToArray(FormulaTreeNodeOperatorTwo opr)
        {
            ArrayList ls = new ArrayList();
            while (true)
            {
                ls.Add(opr.Left);
                IFormulaTreeNode right = opr.Right;
                if (right.TokenId != 16)
                {
                    ls.Add(right);
                    break;
                }
                else
                {
                    opr = (FormulaTreeNodeOperatorTwo)right;
                }
            }
            IFormulaTreeNode[] na = new IFormulaTreeNode[ls.Count];
            for (int i = 0; i < na.Length; i++)
            {
                na[i] = (IFormulaTreeNode)ls[i];
            }
            return na;
        }
        /// <summary>
        /// Only a handler of type 0 receives the array node itself; any other handler gets the node
        /// back unchanged, and its elements are not visited here.
        /// </summary>
        public override IFormulaTreeNode Process(FormulaTreeNodeHandler visitor)
        {
            if (visitor.HandlerType == 0)
            {
                return visitor.Process(this);
            }
            return this;
        }
        /// <summary>
        /// Passes every element to the handler and stores the returned node in the same slot, so a
        /// handler can replace elements in place; row lengths do not change.
        /// </summary>
        public override void ProcessChildren(FormulaTreeNodeHandler visitor)
        {
            foreach (IFormulaTreeNode[] na in mItemArray)
            {
                for (int i = 0; i < na.Length; i++)
                {
                    na[i] = na[i].Process(visitor);
                }
            }
        }
        /// <summary>
        /// Adds the fixed lead record to buffer.DataSize and the header plus every element to
        /// buffer.AdditionalSize, matching byte for byte what ToBinary writes. Returns null after
        /// reporting through relInfo when an element cannot be stored in the non-Is2003 layout, and
        /// returns this otherwise.
        /// </summary>
        public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            if (this._attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToSize(this._attrSpaceValue, buffer);
            }
            if (relInfo.Is2003)
            {
                // The lead record is 8 bytes (1 + 7). The 3 additional header bytes hold one byte
                // for the first row's length minus one and two bytes for the row count minus one,
                // as ToBinary writes them.
                buffer.DataSize += 1 + 7;
                buffer.AdditionalSize += 1 + 2;
                foreach (IFormulaTreeNode[] row in mItemArray)
                {
                    for (int i = 0; i < row.Length; i++)
                    {
                        // A string element is sized by the string node itself; DataSize is saved
                        // and restored so that size lands in AdditionalSize, plus one byte for the
                        // type marker. Every other element is counted as 9 bytes, which is what
                        // ToBinary writes for numbers, errors and booleans in this layout, so
                        // unresolved 255 nodes are not parsed here.
                        if (row[i].TokenId == 23)
                        {
                            int pos = buffer.DataSize;
                            row[i] = row[i].ToSize(cs, relInfo, buffer);
                            buffer.AdditionalSize += 1 + (buffer.DataSize - pos);
                            buffer.DataSize = pos;
                        }
                        else
                        {
                            buffer.AdditionalSize += 1 + 8;
                        }
                    }
                }
            }
            else
            {
                // The lead record is 15 bytes (1 + 2 * 7), plus 8 additional header bytes for the
                // row and column counts, each written as an int.
                buffer.DataSize += 1 + 2 * 7;
                buffer.AdditionalSize += 8;
                foreach (var row in mItemArray)
                {
                    for (int i = 0; i < row.Length; i++)
                    {
                        // Per-element sizes in this layout: numbers take 9 (type byte and 8-byte
                        // double), errors 5 (type, code and 3 skipped bytes), and booleans 2 (type
                        // and value).
                        switch (row[i].TokenId)
                        {
                            case 30:
                            case 31:
                                buffer.AdditionalSize += 1 + 8;
                                break;
                            case 28:
                                buffer.AdditionalSize += 1 + 4;
                                break;
                            case 29:
                                buffer.AdditionalSize += 1 + 1;
                                break;
                            // The string's own size moves into AdditionalSize with no extra byte,
                            // because ToBinary overwrites the first byte of the string node's
                            // output with the type marker instead of adding one.
                            case 23:
                                int pos = buffer.DataSize;
                                row[i] = row[i].ToSize(cs, relInfo, buffer);
                                buffer.AdditionalSize += buffer.DataSize - pos;
                                buffer.DataSize = pos;
                                break;
                            // Nodes with token 255 are parsed now so their final kind is known;
                            // the parsed node replaces the element, and only a boolean (29) or
                            // error (28) result is accepted. If Parse returns null, sizing stops
                            // with null.
                            case 255:
                                IFormulaTreeNode name = row[i].Parse(cs, relInfo);
                                if (name == null)
                                {
                                    return null;
                                }
                                row[i] = name;
                                if (name.TokenId == 29)
                                {
                                    buffer.AdditionalSize += 1 + 1;
                                }
                                else if (name.TokenId == 28)
                                {
                                    buffer.AdditionalSize += 1 + 4;
                                }
                                else
                                {
                                    StringBuilder sr = new StringBuilder();
                                    sr.Append("Unsupported token for Array: ");
                                    row[i].ToString(cs, relInfo, sr);
                                    relInfo.OnFormulaError(sr);
                                    return null;
                                }
                                break;
                            // Any other element kind is reported through relInfo.OnFormulaError
                            // together with its text, and sizing stops with null.
                            default:
                                {
                                    StringBuilder sr = new StringBuilder();
                                    sr.Append("Unsupported token for Array: ");
                                    row[i].ToString(cs, relInfo, sr);
                                    relInfo.OnFormulaError(sr);
                                    return null;
                                }
                        }
                    }
                }
            }
            return this;
        }    
        /// <summary>
        /// Writes the lead byte at buffer.DataSize and advances DataSize past the whole lead record
        /// without filling the rest of it, then writes the header and the elements at
        /// buffer.AdditionalSize. Its byte counts equal those ToSize adds, so the two must be
        /// changed together. Elements with token 255 are parsed again here and replaced; failures
        /// report through relInfo and return null, possibly after some bytes have already been
        /// written.
        /// </summary>
        public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            if (this._attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToBinary(this._attrSpaceValue, buffer, 0);
            }
            // The lead byte keeps only the bits in 96 of the token supplied by relInfo; for
            // example 97 & 96 = 96 and 64 & 96 = 64. When relInfo carries 255, 64 is used only
            // outside InRefModeR with a Value ref mode, and 96 otherwise.
            if (relInfo.TokenId != 255)
            {
                buffer.Buffer[buffer.DataSize] = (byte)(relInfo.TokenId & 96);
            }
            else if (!relInfo.InRefModeR && relInfo.RefMode == RefMode.Value)
            {
                buffer.Buffer[buffer.DataSize] = 64;
            }
            else
            {
                buffer.Buffer[buffer.DataSize] = 96;
            }//Create a binary data for array, only lead token was different.
            if (relInfo.Is2003)
            {
                buffer.DataSize += 1 + 7;
                // The header takes the first row's length minus one as a byte, then the row count
                // minus one as a short; {1,2;3,4} gives 1 then 1. It reads mItemArray[0], so at
                // least one row is needed.
                buffer.Buffer[buffer.AdditionalSize++] = (byte)(mItemArray[0].Length - 1);
                buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (short)(mItemArray.Length - 1));
                foreach (IFormulaTreeNode[] row in mItemArray)
                {
                    for (int i = 0; i < row.Length; i++)
                    {
                        switch (row[i].TokenId)
                        {
                            case 30:
                            case 31:
                                // Each element record here is 9 bytes: a type byte, then 8 more. A
                                // number is type 1 and the double; an error or boolean is the type
                                // byte and one value byte, then 7 skipped bytes (3 + 4).
                                buffer.Buffer[buffer.AdditionalSize++] = 1;
                                buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, ((FormulaTreeNodeDouble)row[i]).DoubleValue);
                                break;
                            case 28:
                                buffer.Buffer[buffer.AdditionalSize++] = 16;
                                buffer.Buffer[buffer.AdditionalSize++] = ((FormulaNodeError)row[i]).ErrorValue;
                                buffer.AdditionalSize += 3 + 4;
                                break;
                            case 29:
                                buffer.Buffer[buffer.AdditionalSize++] = 4;
                                if (row[i] == FormulaNodeBoolean.TrueInstance)
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 1;
                                }
                                else
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 0;
                                }
                                buffer.AdditionalSize += 3 + 4;
                                break;
                            // For a string, type byte 2 is written, then DataSize is pointed at
                            // AdditionalSize so the string node writes its own bytes into the
                            // additional area. StringLength is then written as a short at the
                            // start of that output, AdditionalSize jumps to where the string node
                            // stopped, and DataSize is restored.
                            case 23:
                                buffer.Buffer[buffer.AdditionalSize++] = 2;
                                int pos = buffer.DataSize;
                                buffer.DataSize = buffer.AdditionalSize;
                                row[i] = row[i].ToBinary(cs, relInfo, buffer);
                                PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (short)((FormulaTreeNodeString)row[i]).StringLength);
                                buffer.AdditionalSize = buffer.DataSize;
                                buffer.DataSize = pos;
                                break;
                            // Elements still at token 255 are parsed and replaced, then written as
                            // boolean or error records exactly like the 29 and 28 cases; any other
                            // result is reported as an error.
                            case 255:
                                IFormulaTreeNode name = row[i].Parse(cs, relInfo);
                                if (name == null)
                                {
                                    return null;
                                }
                                row[i] = name;
                                if (name.TokenId == 29)
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 4;
                                    if (name == FormulaNodeBoolean.TrueInstance)
                                    {
                                        buffer.Buffer[buffer.AdditionalSize++] = 1;
                                    }
                                    else
                                    {
                                        buffer.Buffer[buffer.AdditionalSize++] = 0;
                                    }
                                    buffer.AdditionalSize += 3 + 4;
                                }
                                else if (name.TokenId == 28)
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 16;
                                    buffer.Buffer[buffer.AdditionalSize++] = ((FormulaNodeError)name).ErrorValue;
                                    buffer.AdditionalSize += 3 + 4;
                                }
                                else
                                {
                                    StringBuilder sr = new StringBuilder();
                                    sr.Append("Unsupported token for Array: ");
                                    row[i].ToString(cs, relInfo, sr);
                                    relInfo.OnFormulaError(sr);
                                    return null;
                                }
                                break;
                            default:
                                {
                                    StringBuilder sr = new StringBuilder();
                                    sr.Append("Unsupported token for Array: ");
                                    row[i].ToString(cs, relInfo, sr);
                                    relInfo.OnFormulaError(sr);
                                    return null;
                                }
                        }
                    }
                }
            }
            else
            {
                // The header is the row count, then the first row's column count, each as an int,
                // with 0 columns when there are no rows; {1,2;3,4} gives 2 and 2.
                buffer.DataSize += 1 + 2 * 7;
                buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (int)mItemArray.Length);
                buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, (int)(mItemArray.Length != 0 ? mItemArray[0].Length : 0));
                foreach (IFormulaTreeNode[] row in mItemArray)
                {
                    for (int i = 0; i < row.Length; i++)
                    {
                        switch (row[i].TokenId)
                        {
                            // Element records in this layout: a number is type 0 and the 8-byte
                            // double (9 bytes), an error is type 4, the code and 3 skipped bytes
                            // (5), and a boolean is type 2 and 1 or 0 (2).
                            case 30:
                            case 31:
                                buffer.Buffer[buffer.AdditionalSize++] = 0;
                                buffer.AdditionalSize += PalConvertUtil.ToBytes(buffer.Buffer, buffer.AdditionalSize, ((FormulaTreeNodeDouble)row[i]).DoubleValue);
                                break;
                            case 28:
                                buffer.Buffer[buffer.AdditionalSize++] = 4;
                                buffer.Buffer[buffer.AdditionalSize++] = ((FormulaNodeError)row[i]).ErrorValue;
                                buffer.AdditionalSize += 3;
                                break;
                            case 29:
                                buffer.Buffer[buffer.AdditionalSize++] = 2;
                                if (row[i] == FormulaNodeBoolean.TrueInstance)
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 1;
                                }
                                else
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 0;
                                }
                                break;
                            // The string node writes into the additional area through a redirected
                            // DataSize, and the first byte of its output is then replaced by the
                            // type marker 1. That is why ToSize adds no extra byte for strings in
                            // this layout.
                            case 23:
                                int pos = buffer.DataSize;
                                buffer.DataSize = buffer.AdditionalSize;
                                row[i] = row[i].ToBinary(cs, relInfo, buffer);
                                buffer.Buffer[buffer.AdditionalSize] = 1;
                                buffer.AdditionalSize = buffer.DataSize;
                                buffer.DataSize = pos;
                                break;
                            case 255:
                                IFormulaTreeNode name = row[i].Parse(cs, relInfo);
                                if (name == null)
                                {
                                    return null;
                                }
                                row[i] = name;
                                if (name.TokenId == 29)
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 2;
                                    if (name == FormulaNodeBoolean.TrueInstance)
                                    {
                                        buffer.Buffer[buffer.AdditionalSize++] = 1;
                                    }
                                    else
                                    {
                                        buffer.Buffer[buffer.AdditionalSize++] = 0;
                                    }
                                }
                                else if (name.TokenId == 28)
                                {
                                    buffer.Buffer[buffer.AdditionalSize++] = 4;
                                    buffer.Buffer[buffer.AdditionalSize++] = ((FormulaNodeError)name).ErrorValue;
                                    buffer.AdditionalSize += 3;
                                }
                                else
                                {
                                    StringBuilder sr = new StringBuilder();
                                    sr.Append("Unsupported token for Array: ");
                                    row[i].ToString(cs, relInfo, sr);
                                    relInfo.OnFormulaError(sr);
                                    return null;
                                }
                                break;
                            default:
                                {
                                    StringBuilder sr = new StringBuilder();
                                    sr.Append("Unsupported token for Array: ");
                                    row[i].ToString(cs, relInfo, sr);
                                    relInfo.OnFormulaError(sr);
                                    return null;
                                }
                        }
                    }
                }
            }
            return this;
        }
        public override int AttrSpaceValue
        {
            get { return _attrSpaceValue; }
        }

        /// <summary>
        /// Zero leaves the current value untouched; any other value is merged with it by
        /// FormulaAttrSpace.Combine.
        /// </summary>
        public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
        {
            if (attrSpaceValue != 0)
            {
                this._attrSpaceValue = FormulaAttrSpace.Combine(this._attrSpaceValue, attrSpaceValue);
            }
            return this;
        }

        public override IFormulaTreeNode RemoveAttrSpace()
        {
            this._attrSpaceValue = 0;
            return this;
        }
        /// <summary>
        /// Chooses the result's shape from the rows: one row gives a horizontal one-dimensional
        /// array, one column gives a vertical one, and anything else a two-dimensional array of row
        /// arrays. A 1×1 array takes the first branch. Each element is converted by its own
        /// ToFormulaCalcNode. Example: {1,2,3} is horizontal with 3 items; {1;2;3} has three
        /// one-element rows and becomes vertical with 3 items.
        /// </summary>
        public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
        {
            if (mItemArray.Length == 1)
            {
                //1D horizental array.
                IFormulaTreeNode[] row = mItemArray[0];
                IFormulaCalcNode[] tree = new IFormulaCalcNode[row.Length];
                for (int i = 0; i < tree.Length; i++)
                {
                    tree[i] = row[i].ToFormulaCalcNode(cs, relInfo);
                }
                return new FormulaCalcNodeArray1D(FormulaNodeValueUtil.BuildArray(tree, 0, tree.Length, FormulaCalcNodeNull.Instance),
                    false, 0, tree.Length, 0, 1, FormulaCalcNodeNull.Instance, RefMode.Array, FormulaNodeType.Array, true);
            }
            else if (mItemArray[0].Length == 1)
            {
                //1D vertical array.
                IFormulaCalcNode[] tree = new IFormulaCalcNode[mItemArray.Length];
                for (int i = 0; i < tree.Length; i++)
                {
                    IFormulaTreeNode[] row = mItemArray[i];
                    tree[i] = row[0].ToFormulaCalcNode(cs, relInfo);
                }
                return new FormulaCalcNodeArray1D(FormulaNodeValueUtil.BuildArray(tree, 0, tree.Length, FormulaCalcNodeNull.Instance),
                    true, 0, tree.Length, 0, 1, FormulaCalcNodeNull.Instance, RefMode.Array, FormulaNodeType.Array, true);
            }
            else
            {
                //2D array.
                IFormulaArray1DWrapper[] array = new IFormulaArray1DWrapper[mItemArray.Length];


                // Each row is built with its own length, so rows of different lengths keep those
                // lengths in the two-dimensional result.
                for (int i = 0; i < array.Length; i++)
                {
                    IFormulaTreeNode[] row = mItemArray[i];
                    IFormulaCalcNode[] tree = new IFormulaCalcNode[row.Length];
                    for (int j = 0; j < row.Length; j++)
                    {
                        tree[j] = row[j].ToFormulaCalcNode(cs, relInfo);
                    }
                    array[i] = FormulaNodeValueUtil.BuildArray(tree, 0, tree.Length, FormulaCalcNodeNull.Instance);
                }
                return new FormulaCalcNodeArray2D(new FormulaArray2DOf1Ds(array), RefMode.Array, FormulaNodeType.Array, true);
            }
        }

        /// <summary>
        /// Writes '{' and each element followed by ',', then turns each row's last ',' into ';' and
        /// the final ';' into '}'. Rows [1,2] and [3,4] grow '{1,2,' → '{1,2;' → '{1,2;3,4;' →
        /// '{1,2;3,4}'. A null array or one with no rows prints '{}'.
        /// </summary>
        public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
        {
            if (_attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(_attrSpaceValue, res);
            }
            if (mItemArray == null || mItemArray.Length < 1)
            {
                res.Append("{}");
            }
            else
            {
                res.Append('{');
                foreach (IFormulaTreeNode[] row in mItemArray)
                {
                    foreach (IFormulaTreeNode obj in row)
                    {
                        obj.ToString(cs, relInfo, res);
                        res.Append(',');
                    }
                    res[res.Length - 1] = ';';
                }
                res[res.Length - 1] = '}';
            }
        }

        /// <summary>
        /// Same layout, but each element is appended as its own object text, for debugging.
        /// </summary>
        public override void ToString(StringBuilder res)
        {
            if (_attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(_attrSpaceValue, res);
            }
            if (mItemArray == null || mItemArray.Length < 1)
            {
                res.Append("{}");
            }
            else
            {
                res.Append('{');
                foreach (IFormulaTreeNode[] row in mItemArray)
                {
                    foreach (IFormulaTreeNode obj in row)
                    {
                        res.Append(obj);
                        res.Append(',');
                    }
                    res[res.Length - 1] = ';';
                }
                res[res.Length - 1] = '}';
            }
        }
        private IFormulaTreeNode[][] mItemArray;
        private int _attrSpaceValue = 0;
        /// <summary>
        /// Debug text uses the shared debug character sequence and relation info held by
        /// FormulaParseRelInfo.
        /// </summary>
        public override string ToString()
        {
            StringBuilder res = new StringBuilder();
            ToString(FormulaParseRelInfo.DEBUG_CHARSEQUENCE, FormulaParseRelInfo.DEBUG_RELINFO, res);
            return res.ToString();
        }
    }
}
