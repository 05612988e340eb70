/*
 * Represents two-operand formula operators as syntax-tree nodes: arithmetic, comparison,
 * concatenation, intersection, list, range and the "!" sheet qualifier. Each is a private nested
 * subclass that fixes its token byte, priority, sign and calculation-node counterpart, and each is
 * obtained through a static factory. Once tree building has filled the left and right children,
 * the same node serves several passes: Parse validates and often rewrites the subtree into a new
 * root, ToSize adds to a FormulaBinaryBuffer's sizes, ToBinary writes postfix bytes,
 * ToFormulaCalcNode builds a calculation node, and ToString renders text. Callers must keep the
 * node each pass returns, because Range, "!", List and Blocks nodes replace themselves during
 * Parse. The passes share mode flags on FormulaParseRelInfo (RefMode, InMem, InRefModeR), which
 * nodes switch before visiting children and set back afterwards.
 */
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Base for every binary operator node. It holds the two operand children and the
    /// attribute-space value, and its default pass implementations visit left before right and
    /// return null as soon as a child returns null.
    /// </summary>
    internal abstract class FormulaTreeNodeOperatorTwo : AbstractFormulaTreeNode
    {
        /// <summary>
        /// Attribute-space value attached to this operator; 0 means none. ToSize, ToBinary and
        /// ToString emit it only when non-zero, after both operands and before the operator's own
        /// token or sign.
        /// </summary>
        internal int _attrSpaceValue;
        /// <summary>
        /// Operand children. They are set while the tree is built (SetLeft, SetRight, AttachChild,
        /// SetParsedLeft/Right) and then overwritten by Parse, ToSize, ToBinary and ProcessChildren
        /// with whatever node those calls return.
        /// </summary>
        internal IFormulaTreeNode _left;
        internal IFormulaTreeNode _right;

        /// <summary>
        /// Supplies the calculation node for this operator, whose Left and Right the base
        /// ToFormulaCalcNode then fills. The "!" subclass returns null here and overrides
        /// ToFormulaCalcNode, so this hook is never reached for it.
        /// </summary>
        protected abstract FormulaCalcNodeOperatorTwo CreateCalcNodeInstance();

        /// <summary>
        /// Binding rank used when List and Range parsing regroup trees. Lower values go with
        /// tighter-binding operators: "!" is 0, ":" 1, intersection 2, "^" 3, "*" and "/" 4, "+"
        /// and "-" 5, "&amp;" 6, comparisons 7, "," 8 and the block operator 9. The regrouping code
        /// tests Priority &gt; 2 to find operators that bind looser than intersection.
        /// </summary>
        public abstract int Priority { get; }

        /// <summary>
        /// Operator text that ToString writes between the operands and that parse error messages
        /// quote.
        /// </summary>
        public abstract string Sign { get; }

        #region Instances factory
        /// <summary>
        /// Each factory returns a new node with no children and no attribute space. The nested
        /// classes are private, so code outside this class obtains operator nodes only through
        /// these methods.
        /// </summary>
        public static FormulaTreeNodeOperatorTwo CreateInstanceAdd()
        {
            return new FormulaTreeNodeOperatorAdd();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceConcat()
        {
            return new FormulaTreeNodeOperatorConcat();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceDiv()
        {
            return new FormulaTreeNodeOperatorDiv();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceEQ()
        {
            return new FormulaTreeNodeOperatorEQ();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceGE()
        {
            return new FormulaTreeNodeOperatorGE();
        }


        public static FormulaTreeNodeOperatorTwo CreateInstanceGT()
        {
            return new FormulaTreeNodeOperatorGT();
        }


        /// <summary>
        /// The intersection node derives from FormulaTreeNodeWithMem, so unlike the arithmetic
        /// operators it insists on reference operands and returns a reference.
        /// </summary>
        public static FormulaTreeNodeOperatorTwo CreateInstanceIntersect()
        {
            return new FormulaTreeNodeOperatorIntersect();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceLE()
        {
            return new FormulaTreeNodeOperatorLE();
        }

        /// <summary>
        /// The list node (",") also derives from FormulaTreeNodeWithMem, and its Parse regroups the
        /// tree so that the comma joins its nearest reference operands.
        /// </summary>
        public static FormulaTreeNodeOperatorTwo CreateInstanceList()
        {
            return new FormulaTreeNodeOperatorList();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceLT()
        {
            return new FormulaTreeNodeOperatorLT();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceMinus()
        {
            return new FormulaTreeNodeOperatorMinus();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceMultiply()
        {
            return new FormulaTreeNodeOperatorMultiply();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstanceNE()
        {
            return new FormulaTreeNodeOperatorNE();
        }

        public static FormulaTreeNodeOperatorTwo CreateInstancePower()
        {
            return new FormulaTreeNodeOperatorPower();
        }

        /// <summary>
        /// Returns an unresolved ":" node. Its Parse later turns the pair of operands into a
        /// reference node from ReferenceParser or into a FormulaTreeNodeOperatorRangeBinary.
        /// </summary>
        public static FormulaTreeNodeOperatorTwo CreateInstanceRange()
        {
            return new FormulaTreeNodeOperatorRange();
        }

        /// <summary>
        /// Returns the "!" node, which joins a sheet or workbook part on the left with an address,
        /// name, bracket or error on the right and resolves itself through ParseRefPart in Parse.
        /// </summary>
        public static FormulaTreeNodeOperatorTwo CreateInstanceExtRef()
        {
            return new FormulaTreeNodeOperatorExtRef();
        }

        /// <summary>
        /// Returns the space-separated block node. It shares the intersection token 15 but has
        /// priority 9, and it converts itself to a list node when parsed.
        /// </summary>
        public static FormulaTreeNodeOperatorTwo CreateInstanceBlocks()
        {
            return new FormulaTreeNodeOperatorBlocks();
        }
        #endregion

        #region IFormulaTreeNode's implements

        /// <summary>
        /// Converts left before right. A null from either child makes this return null at once, so
        /// a failure anywhere below reaches the caller and CreateCalcNodeInstance runs only after
        /// both children succeed.
        /// </summary>
        public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
        {
            var left = _left.ToFormulaCalcNode(cs, relInfo);
            if (left == null)
            {
                return null;
            }

            var right = _right.ToFormulaCalcNode(cs, relInfo);
            if (right == null)
            {
                return null;
            }

            var res = CreateCalcNodeInstance();
            res.Left = left;
            res.Right = right;
            return res;
        }

        #endregion

        #region AbstractFormulaTreeNode's implements

        /// <summary>
        /// Lets callers such as GetMemToken and the list regrouping in
        /// FormulaTreeNodeOperatorList.Parse test for this class and cast to it.
        /// </summary>
        public override bool IsOperatorTwo => true;

        /// <summary>
        /// The node counts as complete only once both operands are present; while the right side is
        /// still null, the builder can keep attaching to it.
        /// </summary>
        public override bool IsClosed => _left != null && _right != null;

        /// <summary>
        /// Attaches the next parsed operand as the right child only, so the left operand must
        /// already be in place. A null child, as at the end of "1+", reports "Absent operand for
        /// '+'" through relInfo.OnFormulaError and returns false with _right unchanged.
        /// </summary>
        public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
        {
            if (child == null)
            {
                relInfo.OnFormulaError("Absent operand for '" + Sign + "'");
                return false;
            }

            _right = child;

            return true;
        }

        public override int AttrSpaceValue => _attrSpaceValue;

        /// <summary>
        /// Plain arithmetic, comparison and concatenation nodes produce values.
        /// FormulaTreeNodeWithMem, Range and "!" override this to Reference, which WithMem and List
        /// check when they validate operands.
        /// </summary>
        public override RefMode RetMode => RefMode.Value;

        /// <summary>
        /// Merges another attribute-space value into this node with FormulaAttrSpace.Combine. A 0
        /// argument is skipped, so nodes without spacing keep 0, and the method returns this
        /// because callers use the returned node.
        /// </summary>
        public override IFormulaTreeNode CombineAttrSpace(int attrSpaceValue)
        {
            if (attrSpaceValue != 0)
            {
                _attrSpaceValue = FormulaAttrSpace.Combine(_attrSpaceValue, attrSpaceValue);
            }

            return this;
        }

        /// <summary>
        /// Clears the attribute space so that later writes and renders omit it; the node itself is
        /// kept.
        /// </summary>
        public override IFormulaTreeNode RemoveAttrSpace()
        {
            _attrSpaceValue = 0;
            return this;
        }

        /// <summary>
        /// A visitor may return a replacement node, so each child is reassigned with the result,
        /// left first and then right.
        /// </summary>
        public override void ProcessChildren(FormulaTreeNodeHandler visitor)
        {
            _left = _left.Process(visitor);
            _right = _right.Process(visitor);
        }

        /// <summary>
        /// The default parse keeps this node and only parses its children in order; a null left
        /// returns null before the right side is parsed. Subclasses with structural work (WithMem,
        /// List, Range, "!", Blocks) override this.
        /// </summary>
        public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
        {
            _left = _left.Parse(cs, relInfo);
            if (_left == null)
            {
                return null;
            }

            _right = _right.Parse(cs, relInfo);

            if (_right == null)
            {
                return null;
            }

            return this;
        }

        #endregion

        #region FormulaTreeNodeOperatorTwo's public methods && properties && fields

        /// <summary>
        /// Read-only views of the operands for code outside the nested classes.
        /// </summary>
        public IFormulaTreeNode Left => _left;


        public IFormulaTreeNode Right => _right;


        /// <summary>
        /// Assigns an operand without the checks that SetLeft and SetRight perform in the
        /// subclasses, for callers that already hold a parsed operand.
        /// </summary>
        public void SetParsedLeft(IFormulaTreeNode v)
        {
            _left = v;
        }


        public void SetParsedRight(IFormulaTreeNode v)
        {
            _right = v;
        }

        #endregion

        #region FormulaTreeNodeOperatorTwo's internal methods && properties && fields

        /// <summary>
        /// The base accepts any operand and reports success. FormulaTreeNodeWithMem, Range, "!" and
        /// RangeBinary override these to validate or refuse operands, reporting through
        /// relInfo.OnFormulaError and returning false; List and Blocks accept anything again.
        /// </summary>
        public virtual bool SetLeft(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
        {
            _left = v;
            return true;
        }

        public virtual bool SetRight(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
        {
            _right = v;
            return true;
        }

        /// <summary>
        /// Adds this subtree's byte count to buffer.DataSize in the order ToBinary writes it: left
        /// operand, right operand, optional attribute space, then one byte for the operator token.
        /// Children may be replaced by the node their ToSize returns, and a null stops sizing and
        /// returns null.
        /// </summary>
        public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            _left = _left.ToSize(cs, relInfo, buffer);
            if (_left == null)
            {
                return null;
            }

            _right = _right.ToSize(cs, relInfo, buffer);

            if (_right == null)
            {
                return null;
            }

            if (_attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
            }

            // One byte for the TokenId that ToBinary appends after the operands.
            buffer.DataSize++;

            return this;
        }

        /// <summary>
        /// Writes the operator in postfix form: both operands, then the attribute space if any,
        /// then TokenId. relInfo.RefMode tells each operand how to encode itself, so the branches
        /// below choose the mode for the operands and set it back afterwards.
        /// </summary>
        public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
        {
            // With CheckArrayWrapper set, the operands are written in Array mode, and the caller's
            // mode is restored once both succeed.
            if (relInfo.CheckArrayWrapper)
            {
                var t1 = relInfo.RefMode;
                relInfo.RefMode = RefMode.Array;

                _left = _left.ToBinary(cs, relInfo, buffer);
                if (_left == null)
                {
                    return null;
                }

                _right = _right.ToBinary(cs, relInfo, buffer);
                if (_right == null)
                {
                    return null;
                }

                relInfo.RefMode = t1;
            }
            else if (relInfo.RefMode == RefMode.Reference)
            {
                // In reference context a value-producing operator does not pass Reference mode on
                // to its operands. With InRefModeR set outside array mode, each operand is parsed
                // in Value mode before it is written so that its token is known, and a parsed
                // token of 250 or 251 clears InRefModeR while that operand is written. InRefModeR
                // is set back to true after both operands.
                if (relInfo.InRefModeR && !relInfo.ArrayMode)
                {
                    relInfo.RefMode = RefMode.Value;
                    _left = _left.Parse(cs, relInfo);
                    if (_left == null)
                    {
                        return null;
                    }

                    if (_left.TokenId == 251 ||
                        _left.TokenId == 250)
                    {
                        relInfo.InRefModeR = false;
                    }

                    _left = _left.ToBinary(cs, relInfo, buffer);
                    if (_left == null)
                    {
                        return null;
                    }

                    _right = _right.Parse(cs, relInfo);
                    if (_right == null)
                    {
                        return null;
                    }

                    // The right operand's flag is recomputed from its own token, so a false set
                    // for the left operand does not carry over.
                    relInfo.InRefModeR = !(_right.TokenId == 251 ||
                                           _right.TokenId == 250);

                    _right = _right.ToBinary(cs, relInfo, buffer);
                    if (_right == null)
                    {
                        return null;
                    }

                    relInfo.InRefModeR = true;
                }
                else
                {
                    // Without InRefModeR, or under ArrayMode, the operands are written in Array
                    // mode when ArrayMode is set and in Value mode otherwise.
                    relInfo.RefMode = relInfo.ArrayMode ? RefMode.Array : RefMode.Value;
                    _left = _left.ToBinary(cs, relInfo, buffer);
                    if (_left == null)
                    {
                        return null;
                    }

                    _right = _right.ToBinary(cs, relInfo, buffer);
                    if (_right == null)
                    {
                        return null;
                    }

                }

                // Reference mode is put back for the caller whichever of the two branches ran.
                relInfo.RefMode = RefMode.Reference;
            }
            else
            {
                // Outside reference context, the caller's RefMode passes unchanged to both
                // operands.
                _left = _left.ToBinary(cs, relInfo, buffer);
                if (_left == null)
                {
                    return null;
                }

                _right = _right.ToBinary(cs, relInfo, buffer);
                if (_right == null)
                {
                    return null;
                }
            }

            if (_attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
            }

            // The operator token is written last, after its operands, which is why ToSize counted
            // one extra byte.
            buffer.Buffer[buffer.DataSize++] = TokenId;

            return this;
        }

        /// <summary>
        /// Renders left, attribute space, Sign, then right. A missing child is skipped, so a
        /// half-built "1+" node still prints as "1+", and the overload without cs and relInfo
        /// follows the same order.
        /// </summary>
        public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
        {
            if (_left != null)
            {
                _left.ToString(cs, relInfo, res);
            }

            if (_attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(_attrSpaceValue, res);
            }

            res.Append(Sign);

            if (_right != null)
            {
                _right.ToString(cs, relInfo, res);
            }
        }

        public override void ToString(StringBuilder res)
        {
            if (_left != null)
            {
                _left.ToString(res);
            }

            if (_attrSpaceValue != 0)
            {
                FormulaAttrSpace.ToString(_attrSpaceValue, res);
            }

            res.Append(Sign);

            if (_right != null)
            {
                _right.ToString(res);
            }
        }

        /// <summary>
        /// Uses the debug char sequence and rel info held by FormulaParseRelInfo, so a node can be
        /// rendered without a live parse context.
        /// </summary>
        public override string ToString()
        {
            var buf = new StringBuilder();
            ToString(FormulaParseRelInfo.DEBUG_CHARSEQUENCE, FormulaParseRelInfo.DEBUG_RELINFO, buf);
            return buf.ToString();
        }

        /// <summary>
        /// Builds the ExternRefPart for the part before "!" from the left operand node. Some inputs
        /// return a part directly: token 22, a DDE form, text found by
        /// relInfo.CheckExternReference, or revision mode. Otherwise the text a and a split index
        /// k1 go to relInfo.GetExternReference, where k1 is the index of the ':' separating two
        /// names in a, or -1 for no split. isForAddress lets a plain literal be split at its last
        /// ':'. The method returns null for an IsOD literal made only of '$'.
        /// </summary>
        internal static ExternRefPart ParseRefPart(IFormulaTreeNode left, char[] cs, FormulaParseRelInfo relInfo,
            bool isForAddress)
        {
            string a;
            int k1;

            switch (left.TokenId)
            {
                // Token 22 maps straight to relInfo.GetRefPartSame(false).
                case 22:
                    return relInfo.GetRefPartSame(false);
                case 255:
                    var litNode = (FormulaTreeNodeLiteral) left;
                    // In IsOD mode a run of leading '$' is dropped first: "$Sheet1" gives count 1
                    // and "$$Sheet1" count 2, both leaving "Sheet1". When count reaches the
                    // literal's length, as for "$", no name remains and null is returned.
                    if (relInfo.IsOD && litNode.CharAt(cs, 0) == '$')
                    {
                        int len = litNode.ContentLength;
                        int count = 1;
                        if (len > 1 && litNode.CharAt(cs, 1) == '$')
                        {
                            count = 2;
                            while (count < len && litNode.CharAt(cs, count) == '$')
                            {
                                count++;
                            }
                        }

                        if (count == len)
                        {
                            return null;
                        }

                        // The trimmed text is wrapped in a new literal at the same start index, so
                        // the original node in the tree is not modified.
                        litNode = FormulaTreeNodeLiteral.CreateInstance(litNode.StartIndex,
                            litNode.GetContent(cs, count));
                    }

                    // A DDE form found by GetDDE takes precedence over name lookups.
                    var dde = litNode.GetDDE(cs);
                    if (dde != null)
                    {
                        return relInfo.GetRefPartDDE(dde, false);
                    }

                    a = litNode.GetContent(cs);
                    // The whole text is first tried as a known external reference, before any
                    // split is looked for.
                    var ret = relInfo.CheckExternReference(a);
                    if (ret != null)
                    {
                        return ret;
                    }

                    // A ':' split is searched for only after the last ']' and at least two
                    // characters past it: in "[Book1]S1:S2" the ']' is at 6, the search starts at
                    // 8 and k1 becomes 9. If no ']' lies past index 0, or it sits in the last two
                    // characters, the rules below decide k1.
                    k1 = a.LastIndexOf(']');
                    if (k1 > 0 && k1 < a.Length - 2)
                    {
                        k1 = a.IndexOf(':', k1 + 2);
                    }
                    else
                    {
                        // In revision mode the text is used unsplit as both names in the internal
                        // supbook.
                        if (relInfo.Revision)
                        {
                            return ExternRefPart.CreateInstance(a, relInfo.Worksheets.InternalSupbook, a, a);
                        }

                        // For an address, the last ':' splits the text, e.g. "S1:S2" gives k1 2,
                        // unless the character after it is '/' or '\\', which means no split.
                        // LastIndexOf returns -1 when no ':' exists, which also means no split.
                        if (isForAddress)
                        {
                            k1 = a.LastIndexOf(':');
                            if (k1 > 0 && k1 < (a.Length - 1))
                            {
                                var ch = a[k1 + 1];
                                if (ch == '/' || ch == '\\')
                                {
                                    k1 = -1;
                                }
                            }
                        }
                        else
                        {
                            // Outside an address context a literal is not split.
                            k1 = -1;
                        }
                    }

                    // In IsOD mode a '$' right after the split colon is removed and the lookup
                    // retried, so "S1:$S2" is looked up as "S1:S2". If that still fails, the
                    // modified text goes on to GetExternReference.
                    if (relInfo.IsOD && k1 > 0 && a[k1 + 1] == '$')
                    {
                        a = a.Substring(0, k1 + 1) + a.Substring(k1 + 2);
                        ret = relInfo.CheckExternReference(a);
                        if (ret != null)
                        {
                            return ret;
                        }
                    }

                    break;
                // For a range node on the left, its two sides are rendered with ':' between them
                // and k1 at that colon. In IsOD mode each side's leading '$' run is removed, and a
                // left side made only of '$' leaves no left part and k1 -1. For example,
                // "$S1:$$S2" becomes "S1:S2" with k1 2.
                case 17:
                    var buf = new StringBuilder();
                    ((FormulaTreeNodeOperatorTwo) left)._left.ToString(cs, relInfo, buf);
                    if (relInfo.IsOD && buf[0] == '$')
                    {
                        int len = 1;
                        if (buf.Length > 1 && buf[1] == '$')
                        {
                            len = 2;
                            while (len < buf.Length && buf[len] == '$')
                            {
                                len++;
                            }
                        }

                        if (len == buf.Length)
                        {
                            buf.Length = 0;
                            k1 = -1;
                        }
                        else
                        {
                            buf.Remove(0, len);
                            k1 = buf.Length;
                            buf.Append(':');
                        }
                    }
                    else
                    {
                        k1 = buf.Length;
                        buf.Append(':');
                    }

                    ((FormulaTreeNodeOperatorTwo) left)._right.ToString(cs, relInfo, buf);
                    // Checks the character after the colon; len scans past the right side's '$'
                    // run, and Remove deletes exactly that run while keeping the colon.
                    if (relInfo.IsOD && buf[k1 + 1] == '$')
                    {
                        int len = k1 + 2;
                        if (buf.Length > len && buf[len] == '$')
                        {
                            len++;
                            while (len < buf.Length && buf[len] == '$')
                            {
                                len++;
                            }
                        }

                        if (len == buf.Length)
                        {
                            buf.Length = k1;
                            k1 = -1;
                        }
                        else
                        {
                            buf.Remove(k1 + 1, len - k1 - 1);
                        }
                    }

                    a = buf.ToString();
                    break;
                // A bracket node on the left is rebuilt as text: its left part, "[", content, "]",
                // then its right part. k1 is -1 with no right part. When the right part is a
                // range, k1 is the colon between that range's sides. Otherwise k1 is the last ':'
                // lying past the start of the right part, ignoring one followed by '/' or '\\'.
                case 253:
                    var bnode = (FormulaTreeNodeBracket) left;
                    var buf3 = new StringBuilder();
                    IFormulaTreeNode t = bnode.Left;
                    if (t != null)
                    {
                        t.ToString(cs, relInfo, buf3);
                    }

                    buf3.Append('[');
                    t = bnode.Content;
                    if (t != null)
                    {
                        t.ToString(cs, relInfo, buf3);
                    }

                    buf3.Append(']');
                    t = bnode.Right;
                    if (t == null)
                    {
                        k1 = -1;
                        a = buf3.ToString();
                    }
                    else if (t.TokenId == 17)
                    {
                        ((FormulaTreeNodeOperatorTwo) t)._left.ToString(cs, relInfo, buf3);
                        k1 = buf3.Length;
                        buf3.Append(':');
                        ((FormulaTreeNodeOperatorTwo) t)._right.ToString(cs, relInfo, buf3);
                        a = buf3.ToString();
                    }
                    else
                    {
                        int k = buf3.Length;
                        t.ToString(cs, relInfo, buf3);
                        a = buf3.ToString();
                        k1 = a.LastIndexOf(':');
                        if (k1 <= k)
                        {
                            k1 = -1;
                        }
                        else if (k1 < (a.Length - 1))
                        {
                            char ch = a[k1 + 1];
                            if (ch == '/' || ch == '\\')
                            {
                                k1 = -1;
                            }
                        }

                        a = buf3.ToString();
                    }

                    break;
                // Token 28 is sent as the text "#REF!" with no split.
                case 28:
                    a = "#REF!";
                    k1 = -1;
                    break;
                // Any other node is rendered as text and used without a split.
                default:
                    var buf2 = new StringBuilder();
                    left.ToString(cs, relInfo, buf2);
                    a = buf2.ToString();
                    k1 = -1;
                    break;
            }

            return relInfo.GetExternReference(a, k1, false);
        }

        #endregion

        #region FormulaTreeNodeOperatorAdd

        /// <summary>
        /// Each plain operator subclass only fixes TokenId (the byte ToBinary writes), Priority,
        /// Sign and its calc node; parsing, sizing and writing come unchanged from the base class.
        /// Add and Minus share priority 5.
        /// </summary>
        private class FormulaTreeNodeOperatorAdd : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 3;

            public override int Priority => 5;

            public override string Sign => "+";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceAdd();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorMinus

        private class FormulaTreeNodeOperatorMinus : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 4;

            public override int Priority => 5;

            public override string Sign => "-";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceMinus();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorMultiply

        /// <summary>
        /// Multiply and Div share priority 4, binding tighter than Add and Minus at 5.
        /// </summary>
        private class FormulaTreeNodeOperatorMultiply : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 5;

            public override int Priority => 4;

            public override string Sign => "*";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceMultiply();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorDiv

        private class FormulaTreeNodeOperatorDiv : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 6;

            public override int Priority => 4;

            public override string Sign => "/";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceDiv();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorPower

        /// <summary>
        /// Power has priority 3, the tightest of the arithmetic operators here.
        /// </summary>
        private class FormulaTreeNodeOperatorPower : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 7;

            public override int Priority => 3;

            public override string Sign => "^";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstancePower();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorConcat

        /// <summary>
        /// Concat ("&amp;", priority 6) ranks between the arithmetic operators and the comparisons.
        /// </summary>
        private class FormulaTreeNodeOperatorConcat : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 8;

            public override int Priority => 6;

            public override string Sign => "&";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceConcat();
            }
        }


        #endregion

        #region FormulaTreeNodeOperatorIntersect

        /// <summary>
        /// Intersection is written as a single space, with token 15 and priority 2. Its operand
        /// checks, Reference result and header encoding come from FormulaTreeNodeWithMem.
        /// </summary>
        [CXXSeparateInnerClass]
        private class FormulaTreeNodeOperatorIntersect : FormulaTreeNodeWithMem
        {
            public override byte TokenId => 15;

            public override int Priority => 2;

            public override string Sign => " ";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceIntersect();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorGT

        /// <summary>
        /// The comparison subclasses all have priority 7 and take their calc nodes from
        /// FormulaCalcNodeOperatorCompare instead of FormulaCalcNodeOperatorTwo.
        /// </summary>
        private class FormulaTreeNodeOperatorGT : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 13;

            public override int Priority => 7;

            public override string Sign => ">";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorCompare.CreateInstanceGT();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorGE

        private class FormulaTreeNodeOperatorGE : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 12;

            public override int Priority => 7;

            public override string Sign => ">=";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorCompare.CreateInstanceGE();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorLT

        private class FormulaTreeNodeOperatorLT : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 9;

            public override int Priority => 7;

            public override string Sign => "<";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorCompare.CreateInstanceLT();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorLE

        private class FormulaTreeNodeOperatorLE : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 10;

            public override int Priority => 7;

            public override string Sign => "<=";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorCompare.CreateInstanceLE();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorEQ

        private class FormulaTreeNodeOperatorEQ : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 11;

            public override int Priority => 7;

            public override string Sign => "=";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorCompare.CreateInstanceEQ();
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorNE

        private class FormulaTreeNodeOperatorNE : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 14;

            public override int Priority => 7;

            public override string Sign => "<>";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorCompare.CreateInstanceNE();
            }
        }

        #endregion

        #region FormulaTreeNodeWithMem

        /// <summary>
        /// Base for operators that combine references (intersection, list and parsed range):
        /// operands must be references and the result is a reference. The binary form takes one of
        /// three routes: a shortcut for token-28 operands, plain writing inside an enclosing header
        /// (relInfo.InMem), or opening a header whose two-byte length is filled in after the
        /// operands are written. ToSize and ToBinary test the same conditions in the same order.
        /// </summary>
        [CXXSeparateInnerClass]
        private abstract class FormulaTreeNodeWithMem : FormulaTreeNodeOperatorTwo
        {
            /// <summary>
            /// Header kind from GetMemToken, computed on the first ToSize or ToBinary and then
            /// reused; 0 means not computed yet.
            /// </summary>
            private byte _memToken;
            /// <summary>
            /// Only an operand whose RetMode is Reference is stored. Anything else reports "Invalid
            /// reference for sign" with this Sign and returns false, leaving the old operand in
            /// place, and SetRight below applies the same rule.
            /// </summary>
            public override bool SetLeft(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                if (v.RetMode == RefMode.Reference)
                {
                    _left = v;
                    return true;
                }

                OnInvalid(relInfo);

                return false;
            }

            public override bool SetRight(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                if (v.RetMode == RefMode.Reference)
                {
                    _right = v;
                    return true;
                }

                OnInvalid(relInfo);

                return false;
            }

            public override RefMode RetMode => RefMode.Reference;

            /// <summary>
            /// Parses left then right, and each must be a reference unless it reports IsBinary. A
            /// failing left operand stops the parse before the right one is touched; on success the
            /// node itself is returned.
            /// </summary>
            public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
            {
                _left = _left.Parse(cs, relInfo);
                if (_left == null)
                {
                    return null;
                }

                if (!_left.IsBinary && _left.RetMode != RefMode.Reference)
                {
                    OnInvalid(relInfo);
                    return null;
                }

                _right = _right.Parse(cs, relInfo);

                if (_right == null)
                {
                    return null;
                }

                if (!_right.IsBinary && _right.RetMode != RefMode.Reference)
                {
                    OnInvalid(relInfo);
                    return null;
                }

                return this;
            }

            private void OnInvalid(FormulaParseRelInfo relInfo)
            {
                var buf = new StringBuilder();
                buf.Append("Invalid reference for sign '");
                buf.Append(Sign);
                buf.Append("'");
                relInfo.OnFormulaError(buf);
            }

            /// <summary>
            /// Parses first, and if Parse hands back another node, that node is sized instead.
            /// Otherwise one of four cases adds this node's bytes, following the same conditions as
            /// ToBinary.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                if (node != this)
                {
                    return node.ToSize(cs, relInfo, buffer);
                }

                // Outside Name formulas a token-28 left operand is not sized through the child:
                // each such operand counts 5 bytes (Is2003) or 7, so two give 10 or 14, and the
                // final 1 is the operator token. When only the left operand is token 28, the right
                // operand is sized normally.
                if (_left.TokenId == 28 &&
                    relInfo.OwnerType != FormulaOwnerType.Name)
                {
                    if (_left.AttrSpaceValue != 0)
                    {
                        FormulaAttrSpace.ToSize(_left.AttrSpaceValue, buffer);
                    }

                    if (_right.TokenId == 28)
                    {
                        if (_right.AttrSpaceValue != 0)
                        {
                            FormulaAttrSpace.ToSize(_right.AttrSpaceValue, buffer);
                        }

                        buffer.DataSize += relInfo.Is2003 ? 10 : 14;
                    }
                    else
                    {
                        buffer.DataSize += relInfo.Is2003 ? 5 : 7;

                        _right = _right.ToSize(cs, relInfo, buffer);
                    }

                    buffer.DataSize += 1;
                }
                else if (_right.TokenId == 28 &&
                         relInfo.OwnerType != FormulaOwnerType.Name)
                {
                    // When only the right operand is token 28, the left is sized normally, and 6
                    // or 8 covers the right operand's 5 or 7 bytes plus the operator token.
                    if (_right.AttrSpaceValue != 0)
                    {
                        FormulaAttrSpace.ToSize(_right.AttrSpaceValue, buffer);
                    }

                    _left = _left.ToSize(cs, relInfo, buffer);

                    buffer.DataSize += relInfo.Is2003 ? 6 : 8;
                }
                else if (relInfo.InMem)
                {
                    // Already inside an enclosing header, so only the operands and one token byte
                    // are counted.
                    _left = _left.ToSize(cs, relInfo, buffer);
                    if (_left == null)
                    {
                        return null;
                    }

                    _right = _right.ToSize(cs, relInfo, buffer);
                    if (_right == null)
                    {
                        return null;
                    }

                    buffer.DataSize++;
                }
                else
                {
                    // Otherwise this node opens a header: 4 bytes for kind 9, 8 bytes plus 20
                    // bytes of AdditionalSize for kind 6, and 8 bytes for any other kind. InMem is
                    // set while the operands are sized, so nested nodes of this family do not
                    // count headers of their own, and it is cleared afterwards.
                    if (_memToken == 0)
                    {
                        _memToken = GetMemToken(this);
                    }

                    if (_memToken == 9)
                    {
                        buffer.DataSize += 4;
                    }
                    else if (_memToken == 6)
                    {
                        buffer.DataSize += 8;
                        buffer.AdditionalSize += 20;
                    }
                    else
                    {
                        buffer.DataSize += 8;
                    }

                    relInfo.InMem = true;

                    _left = _left.ToSize(cs, relInfo, buffer);
                    if (_left == null)
                    {
                        return null;
                    }

                    _right = _right.ToSize(cs, relInfo, buffer);
                    if (_right == null)
                    {
                        return null;
                    }

                    relInfo.InMem = false;
                }

                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToSize(_attrSpaceValue, buffer);
                }

                return this;
            }

            /// <summary>
            /// Writes the forms that ToSize counted. The operands are written in Reference mode,
            /// while the caller's RefMode is saved in t1, restored at the end and also ORed into
            /// the header byte.
            /// </summary>
            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var parsed = Parse(cs, relInfo);
                if (parsed == null)
                {
                    return null;
                }

                if (parsed != this)
                {
                    return parsed.ToBinary(cs, relInfo, buffer);
                }

                var t1 = relInfo.RefMode;
                relInfo.RefMode = RefMode.Reference;

                // Outside Name formulas, each token-28 operand is written as its own attribute
                // space, then byte 42, followed by 4 (Is2003) or 6 bytes that DataSize skips over
                // without writing.
                if (_left.TokenId == 28 &&
                    relInfo.OwnerType != FormulaOwnerType.Name)
                {
                    if (_left.AttrSpaceValue != 0)
                    {
                        FormulaAttrSpace.ToBinary(_left.AttrSpaceValue, buffer, 0);
                    }

                    buffer.Buffer[buffer.DataSize++] = 42;
                    buffer.DataSize += relInfo.Is2003 ? 4 : 6;

                    if (_right.TokenId == 28)
                    {
                        if (_right.AttrSpaceValue != 0)
                        {
                            FormulaAttrSpace.ToBinary(_right.AttrSpaceValue, buffer, 0);
                        }

                        buffer.Buffer[buffer.DataSize++] = 42;
                        buffer.DataSize += relInfo.Is2003 ? 4 : 6;
                    }
                    else
                    {
                        // A right operand that is not token 28 is written normally after the left
                        // operand's fixed bytes.
                        _right = _right.ToBinary(cs, relInfo, buffer);
                    }
                }
                else if (_right.TokenId == 28 &&
                         relInfo.OwnerType != FormulaOwnerType.Name)
                {
                    // The left operand is written normally, then the right operand's attribute
                    // space and fixed bytes.
                    _left = _left.ToBinary(cs, relInfo, buffer);

                    if (_right.AttrSpaceValue != 0)
                    {
                        FormulaAttrSpace.ToBinary(_right.AttrSpaceValue, buffer, 0);
                    }

                    buffer.Buffer[buffer.DataSize++] = 42;
                    buffer.DataSize += relInfo.Is2003 ? 4 : 6;
                }
                else if (relInfo.InMem)
                {
                    // Inside an enclosing header the operands are written plainly, and the token
                    // follows at the end.
                    _left = _left.ToBinary(cs, relInfo, buffer);
                    if (_left == null)
                    {
                        return null;
                    }

                    _right = _right.ToBinary(cs, relInfo, buffer);
                    if (_right == null)
                    {
                        return null;
                    }
                }
                else
                {
                    if (_memToken == 0)
                    {
                        _memToken = GetMemToken(this);
                    }

                    // k1 first marks the header byte and then moves to the two-byte length field.
                    // Kind 9 writes a header byte with the length at k1+1, 3 bytes in all. Other
                    // kinds write a header byte, a 23 in the next byte for kind 7, and the length
                    // at k1+5, 7 bytes in all, leaving the bytes between as they are. Kind 6 also
                    // writes 1 at the current AdditionalSize and moves it 20 on.
                    var k1 = buffer.DataSize;

                    if (_memToken == 9)
                    {
                        buffer.Buffer[k1] = (byte) (9 | (int) t1);
                        buffer.DataSize += 3;
                        k1 += 1;
                    }
                    else
                    {
                        buffer.Buffer[k1] = (byte) (_memToken | (int) t1);
                        if (_memToken == 7)
                        {
                            buffer.Buffer[k1 + 1] = 23;
                        }
                        else if (_memToken == 6)
                        {
                            buffer.Buffer[buffer.AdditionalSize] = 1;
                            buffer.AdditionalSize += 20;
                        }

                        buffer.DataSize += 7;
                        k1 += 5;
                    }

                    // Nested operands see InMem, so the WithMem nodes among them take the plain
                    // branch instead of opening headers.
                    relInfo.InMem = true;

                    _left = _left.ToBinary(cs, relInfo, buffer);
                    if (_left == null)
                    {
                        return null;
                    }

                    _right = _right.ToBinary(cs, relInfo, buffer);
                    if (_right == null)
                    {
                        return null;
                    }

                    relInfo.InMem = false;

                    relInfo.RefMode = t1;

                    if (_attrSpaceValue != 0)
                    {
                        FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
                    }

                    // The length covers every byte after the two-byte field through the token byte
                    // about to be written, which is why it is stored before the token. For
                    // example, a kind-9 header at 100 sets k1 to 101 and DataSize to 103; operands
                    // add 10 bytes to reach 113, so the length is 113 - 101 - 1 = 11, the 10
                    // operand bytes plus the token.
                    PalConvertUtil.ToBytes(buffer.Buffer, k1, (short) (buffer.DataSize - k1 - 1));

                    buffer.Buffer[buffer.DataSize++] = TokenId;

                    return this;
                }

                // Shared exit for the three branches above: the mode is restored, then the
                // attribute space and token are written.
                relInfo.RefMode = t1;

                if (_attrSpaceValue != 0)
                {
                    FormulaAttrSpace.ToBinary(_attrSpaceValue, buffer, 0);
                }

                buffer.Buffer[buffer.DataSize++] = TokenId;

                return this;
            }

            /// <summary>
            /// Chooses the header kind from the subtree. Any listed token gives 9, and a unary node
            /// (21) is looked through to its child. Tokens 250 or 251 give 9 when
            /// ReferenceParser.GetExternPart finds a part and 6 otherwise, and token 28 gives 7.
            /// Another two-operand node takes its left operand's kind unless that is 6, in which
            /// case it takes its right's; anything else gives 6. For example, a left operand of 251
            /// without an extern part (6) and a right literal 255 (9) yield 9.
            /// </summary>
            private byte GetMemToken(IFormulaTreeNode node)
            {
                switch (node.TokenId)
                {
                    case 33:
                    case 34:
                    case 35:
                    case 57:
                    case 58:
                    case 59:
                    case 65:
                    case 66:
                    case 67:
                    case 89:
                    case 90:
                    case 91:
                    case 97:
                    case 98:
                    case 99:
                    case 121:
                    case 122:
                    case 123:
                    case 248:
                    case 249:
                    case 252:
                    case 255:
                        return 9;
                    case 21:
                        return GetMemToken(((FormulaTreeNodeOperatorUnary) node).Child);
                    case 250:
                    case 251:
                        if (ReferenceParser.GetExternPart(node) != null)
                        {
                            return 9;
                        }

                        return 6;
                    case 28:
                        return 7;
                }

                if (node.IsOperatorTwo)
                {
                    var t1 = GetMemToken(((FormulaTreeNodeOperatorTwo) node)._left);
                    if (t1 != 6)
                    {
                        return t1;
                    }

                    return GetMemToken(((FormulaTreeNodeOperatorTwo) node)._right);
                }

                return 6;
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorList

        /// <summary>
        /// The ',' union node (token 16, priority 8). Its Parse regroups trees in which the comma
        /// ended up above operators that should have held it, so the list comes to sit between the
        /// nearest reference operands.
        /// </summary>
        [CXXSeparateInnerClass]
        private class FormulaTreeNodeOperatorList : FormulaTreeNodeWithMem
        {
            internal FormulaTreeNodeOperatorList()
            {
            }

            /// <summary>
            /// Used by the block node to carry its attribute space into the list it becomes.
            /// </summary>
            internal FormulaTreeNodeOperatorList(int attrSpaceValue)
            {
                _attrSpaceValue = attrSpaceValue;
            }

            public override byte TokenId => 16;

            public override int Priority => 8;

            public override string Sign => ",";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceList();
            }

            /// <summary>
            /// Unlike its WithMem base, this accepts any operand; the reference checks wait until
            /// Parse, which can regroup the tree first.
            /// </summary>
            public override bool SetLeft(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                _left = v;
                return true;
            }

            public override bool SetRight(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                _right = v;
                return true;
            }

            /// <summary>
            /// Regroups the tree so that each comma joins references, then validates the operands.
            /// The result can be a different root node, so callers must use the returned node.
            /// </summary>
            public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
            {
                _left = _left.Parse(cs, relInfo);
                if (_left == null)
                {
                    relInfo.OnFormulaError("Invalid reference for list");
                    return null;
                }

                // A left operand that is neither binary nor a reference means an enclosing
                // operator was grouped under the comma. The walk follows right operands of
                // operators with priority above 2, and children of unary nodes 18 or 19, until it
                // meets a reference; that reference becomes this list's left, and the list takes
                // its place. For example, List(Add(1, A1), B1) becomes Add(1, List(A1, B1)), and
                // Add is returned.
                if (!_left.IsBinary && _left.RetMode != RefMode.Reference)
                {
                    var t2 = _left;
                    var t1 = _left;
                    for (;;)
                    {
                        if (t1.IsOperatorTwo)
                        {
                            var o = (FormulaTreeNodeOperatorTwo) t1;
                            if (o.Priority > 2)
                            {
                                if (o._right.RetMode == RefMode.Reference)
                                {
                                    _left = o._right;
                                    o._right = Parse(cs, relInfo);
                                    return o._right != null ? t2 : null;
                                }

                                // The right operand was not a reference either, so the search
                                // continues one level down its right side.
                                t1 = o._right;
                                continue;
                            }
                        }
                        else if (t1.TokenId == 18 ||
                                 t1.TokenId == 19)
                        {
                            // For unary 18 or 19 the list takes the child. If that child is a
                            // reference, the parsed list replaces it; otherwise the search
                            // continues into the child.
                            var un = (FormulaTreeNodeOperatorUnary) t1;
                            _left = un.Child;
                            if (_left.RetMode == RefMode.Reference)
                            {
                                t1 = Parse(cs, relInfo);
                                if (t1 != null)
                                {
                                    un.Child = t1;
                                    return t2;
                                }

                                return null;
                            }

                            t1 = _left;
                            continue;
                        }

                        // Any other shape, including an operator with priority 2 or less, cannot
                        // be regrouped and is reported.
                        relInfo.OnFormulaError("Invalid reference for list");
                        return null;
                    }
                }

                // A list in the right operand comes from right-nested commas. Each pass turns
                // List(A, List(B, C)) into List(List(A, B), C), parsing B and requiring a
                // reference or binary node, until the right operand is no longer a list. If B is a
                // non-list operator with priority above 2, the tree is instead rotated so that
                // operator becomes the root: List(A1, List(Add(B1, 1), C1)) becomes Add(List(A1,
                // B1), List(1, C1)), which is then parsed.
                if (_right.TokenId == 16)
                {
                    for (;;)
                    {
                        var o = (FormulaTreeNodeOperatorTwo) _right;
                        if (o._left.IsOperatorTwo && o._left.TokenId != 16)
                        {
                            var t2 = (FormulaTreeNodeOperatorTwo) o._left;
                            if (t2.Priority > 2)
                            {
                                _right = t2._left;
                                t2._left = this;
                                o._left = t2._right;
                                t2._right = o;

                                return t2.Parse(cs, relInfo);
                            }
                        }

                        _right = o._right;
                        o._right = o._left.Parse(cs, relInfo);
                        if (o._right == null)
                        {
                            return null;
                        }

                        if (!o._right.IsBinary && o._right.RetMode != RefMode.Reference)
                        {
                            relInfo.OnFormulaError("Invalid reference for list");
                            return null;
                        }

                        o._left = _left;
                        _left = o;

                        if (_right.TokenId != 16)
                        {
                            break;
                        }
                    }
                }

                // A right operand that is an operator with priority above 2 takes this list as its
                // left: List(A1, Add(B1, 1)) becomes Add(List(A1, B1), 1). Parsing that root
                // parses the list again through its left child.
                if (_right.IsOperatorTwo)
                {
                    var o = (FormulaTreeNodeOperatorTwo) _right;
                    if (o.Priority > 2)
                    {
                        _right = o._left;
                        o._left = this;

                        return o.Parse(cs, relInfo);
                    }
                }

                // The remaining right operand must be a reference unless it is binary.
                _right = _right.Parse(cs, relInfo);
                if (_right == null)
                {
                    return null;
                }

                if (!_right.IsBinary && _right.RetMode != RefMode.Reference)
                {
                    relInfo.OnFormulaError("Invalid reference for list");
                    return null;
                }

                return this;
            }

            /// <summary>
            /// Parses first because regrouping may move this list under another root; the base
            /// conversion runs only when the list stays the root.
            /// </summary>
            public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                if (node != this)
                {
                    return node.ToFormulaCalcNode(cs, relInfo);
                }

                return base.ToFormulaCalcNode(cs, relInfo);
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorRange

        /// <summary>
        /// The unresolved ':' node (token 17, priority 1) acts as a placeholder. ToSize, ToBinary
        /// and ToFormulaCalcNode parse it and act on the node Parse returns, while SetLeft and
        /// SetRight screen operands as they are attached.
        /// </summary>
        private class FormulaTreeNodeOperatorRange : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 17;

            public override RefMode RetMode => RefMode.Reference;

            public override int Priority => 1;

            public override string Sign => ":";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceRange();
            }

            /// <summary>
            /// Binary operands pass at once. Token 28 is accepted only when it is the shared
            /// FormulaNodeError.RefInstance, and a number (30) only when its IntValue is from 1
            /// through MaxRowIndex + 1, so 5 passes but 0 does not. The listed tokens are rejected
            /// with "Invalid data before range sign ':'", and every other token is accepted.
            /// </summary>
            public override bool SetLeft(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                if (v.IsBinary)
                {
                    _left = v;
                    return true;
                }

                switch (v.TokenId)
                {
                    case 28:
                        if (v == FormulaNodeError.RefInstance)
                        {
                            _left = v;
                            return true;
                        }

                        break;
                    case 30:
                        int k = ((FormulaTreeNodeDouble) v).IntValue;
                        if (k > 0 && k <= relInfo.MaxRowIndex + 1)
                        {
                            _left = v;
                            return true;
                        }

                        break;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 18:
                    case 19:
                    case 20:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 29:
                    case 31:
                    case 32:
                    case 64:
                    case 96:
                    case 247:
                        break;
                    default:
                        _left = v;
                        return true;
                }

                var buf = new StringBuilder();
                buf.Append("Invalid data before range sign ':': ");
                v.ToString(buf);
                relInfo.OnFormulaError(buf);

                return false;
            }

            /// <summary>
            /// Applies the same screening to the right operand, except that a number is accepted
            /// only when the left operand is a number, a literal (255) or a "!" node whose right
            /// side is a number, so "3:5" passes. A null operand is reported.
            /// </summary>
            public override bool SetRight(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                if (v == null)
                {
                    relInfo.OnFormulaError("Absent reference after '!'");
                    return false;
                }

                if (v.IsBinary)
                {
                    _right = v;
                    return true;
                }

                switch (v.TokenId)
                {
                    case 28:
                        if (v == FormulaNodeError.RefInstance)
                        {
                            _right = v;
                            return true;
                        }

                        break;
                    case 30:
                        var k = ((FormulaTreeNodeDouble) v).IntValue;
                        if (k > 0 && k <= relInfo.MaxRowIndex + 1 && (_left.TokenId == 30 ||
                                                                      _left.TokenId == 255 ||
                                                                      _left.TokenId == 252 &&
                                                                      ((FormulaTreeNodeOperatorTwo) _left)._right
                                                                      .TokenId == 30))
                        {
                            _right = v;
                            return true;
                        }

                        break;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 18:
                    case 19:
                    case 20:
                    case 22:
                    case 23:
                    case 24:
                    case 25:
                    case 29:
                    case 31:
                    case 32:
                    case 64:
                    case 96:
                    case 247:
                        break;
                    default:
                        _right = v;
                        return true;
                }

                var buf = new StringBuilder();
                buf.Append("Invalid data after range sign ':': ");
                v.ToString(buf);
                relInfo.OnFormulaError(buf);

                return false;
            }

            /// <summary>
            /// Attaching goes through SetRight, so attached operands are screened too.
            /// </summary>
            public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
            {
                return SetRight(child, relInfo);
            }

            /// <summary>
            /// Sizes whatever Parse produces, so this placeholder is not counted itself; ToBinary
            /// and ToFormulaCalcNode below follow the same pattern.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                return node.ToSize(cs, relInfo, buffer);
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                return node.ToBinary(cs, relInfo, buffer);
            }

            public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                return node.ToFormulaCalcNode(cs, relInfo);
            }

            public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
            {
                return Parse(cs, relInfo, false);
            }

            /// <summary>
            /// When raw is true, the branches that would otherwise parse the right operand skip it.
            /// The case-17 branch uses this for a nested left range, whose right side is then
            /// parsed together with this node's right operand. The switch looks at the left
            /// operand's token.
            /// </summary>
            private IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo, bool raw)
            {
                switch (_left.TokenId)
                {
                    case 255:
                        long t1 = ((FormulaTreeNodeLiteral) _left).ParseAddress(cs, relInfo);
                        // The literal is parsed as an address and compared against the constant
                        // 13510798882111488L. When they differ, the right side is parsed to an
                        // address in t2 as far as its token allows, and the masked bits of t1 and
                        // t2 decide which node is built below.
                        if (t1 != 13510798882111488L)
                        {
                            long t2 = 13510798882111488L;
                            switch (_right.TokenId)
                            {
                                case 255:
                                    t2 = ((FormulaTreeNodeLiteral) _right).ParseAddress(cs, relInfo);
                                    break;
                                // A number after an address literal is refused in RC mode. When t1
                                // has the 4503599627370496L bit, the number goes through
                                // BuildSingleRow with IntValue - 1, so a typed 5 becomes index 4,
                                // and either one reference or a pair is built, depending on
                                // whether both ends are equal.
                                case 30:
                                    if (relInfo.IsRC)
                                    {
                                        OnParseError(cs, relInfo);
                                        return null;
                                    }

                                    if ((t1 & 4503599627370496L) != 0)
                                    {
                                        t2 = ReferenceParser.BuildSingleRow(
                                            ((FormulaTreeNodeDouble) _right).IntValue - 1, true);
                                        IFormulaTreeNode o = t1 == t2
                                            ? ReferenceParser.CreateInstance(t1)
                                            : ReferenceParser.CreateInstance(t1, t2);
                                        if (_left.AttrSpaceValue != 0)
                                        {
                                            o = o.CombineAttrSpace(_left.AttrSpaceValue);
                                        }

                                        return o;
                                    }

                                    break;
                                // A bracketed right operand is parsed to an address only in RC
                                // mode; otherwise t2 keeps the constant.
                                case 253:
                                    if (relInfo.IsRC)
                                    {
                                        t2 = ((FormulaTreeNodeBracket) _right).ParseAddress(cs, relInfo);
                                    }

                                    break;
                                // When both literals pass relInfo.IsSheetName, Range(S1, "!"(S2,
                                // X)) is rotated into "!"(Range(S1, S2), X) and parsed, so the
                                // pair of sheet names qualifies X.
                                case 252:
                                    var t3 = (FormulaTreeNodeOperatorTwo) _right;
                                    if (t3._left.TokenId == 255)
                                    {
                                        if (relInfo.IsSheetName(((FormulaTreeNodeLiteral) _left).GetContent(cs)) &&
                                            relInfo.IsSheetName(((FormulaTreeNodeLiteral) t3._left).GetContent(cs)))
                                        {
                                            _right = t3._left;
                                            t3._left = this;
                                            var t4 = t3.Parse(cs, relInfo);
                                            return t4;
                                        }
                                    }

                                    break;
                                case 254:
                                    break;
                            }

                            IFormulaTreeNode node;
                            IFormulaTreeNode node2;
                            // Equal addresses with any masked bit set give a single reference, and
                            // matching masked bits give a two-ended reference. The left operand's
                            // attribute space is carried over to the new node.
                            if (t1 == t2 && (t1 & 13510798882111488L) != 0)
                            {
                                node = ReferenceParser.CreateInstance(t1);
                                if (_left.AttrSpaceValue != 0)
                                {
                                    node = node.CombineAttrSpace(_left.AttrSpaceValue);
                                }

                                return node;
                            }

                            if ((t1 & 13510798882111488L) == (t2 & 13510798882111488L))
                            {
                                node2 = ReferenceParser.CreateInstance(t1, t2);
                                if (_left.AttrSpaceValue != 0)
                                {
                                    node2 = node2.CombineAttrSpace(_left.AttrSpaceValue);
                                }

                                return node2;
                            }

                            // Mismatched kinds where t1 has the 4503599627370496L bit are
                            // rejected.
                            if ((t1 & 4503599627370496L) != 0)
                            {
                                OnParseError(cs, relInfo);
                                return null;
                            }

                            if (!raw)
                            {
                                _right = _right.Parse(cs, relInfo);
                                if (_right == null)
                                {
                                    return null;
                                }
                            }

                            // Otherwise the right side, unless raw, is parsed and joined in a
                            // RangeBinary. With the 9007199254740992L bit, the left literal is
                            // first turned into a name or table node by
                            // ReferenceParser.CreateNameOrTable, and a null from that aborts.
                            if ((t1 & 9007199254740992L) != 0)
                            {
                                node = ReferenceParser.CreateNameOrTable(null, ((FormulaTreeNodeLiteral) _left).GetContent(cs),
                                    relInfo);
                                if (node == null)
                                {
                                    return null;
                                }

                                node2 = (new FormulaTreeNodeOperatorRangeBinary(node.CombineAttrSpace(_left.AttrSpaceValue),
                                    _right).CombineAttrSpace(_attrSpaceValue));
                                return node2;
                            }

                            var n2 = new FormulaTreeNodeOperatorRangeBinary(
                                ReferenceParser.CreateInstance(t1).CombineAttrSpace(_left.AttrSpaceValue), _right)
                                .CombineAttrSpace(_attrSpaceValue);
                            return n2;
                        }

                        // The literal is not an address, so the same sheet-range rotation as above
                        // is tried before falling through.
                        if (_right.TokenId == 252)
                        {
                            var t3 = (FormulaTreeNodeOperatorTwo) _right;
                            if (t3._left.TokenId == 255)
                            {
                                if (relInfo.IsSheetName(((FormulaTreeNodeLiteral) _left).GetContent(cs)) &&
                                    relInfo.IsSheetName(((FormulaTreeNodeLiteral) t3._left).GetContent(cs)))
                                {
                                    _right = t3._left;
                                    t3._left = this;
                                    var t4 = t3.Parse(cs, relInfo);
                                    return t4;
                                }
                            }
                        }

                        break;
                    // A bracketed left operand is parsed as an address only in RC mode, using the
                    // same masked-bit comparison as literals.
                    case 253:
                        if (relInfo.IsRC)
                        {
                            long t1a = ((FormulaTreeNodeBracket) _left).ParseAddress(cs, relInfo);
                            if (t1a != 13510798882111488L)
                            {
                                long t2a = 13510798882111488L;
                                if (_right.TokenId == 255)
                                {
                                    t2a = ((FormulaTreeNodeLiteral) _right).ParseAddress(cs, relInfo);
                                }
                                else if (_right.TokenId == 253)
                                {
                                    t2a = ((FormulaTreeNodeBracket) _right).ParseAddress(cs, relInfo);
                                }

                                if ((t1a & 13510798882111488L) ==
                                    (t2a & 13510798882111488L))
                                {
                                    IFormulaTreeNode node2 = ReferenceParser.CreateInstance(t1a, t2a)
                                        .CombineAttrSpace(_left.AttrSpaceValue);
                                    return node2;
                                }

                                if (!raw)
                                {
                                    _right = _right.Parse(cs, relInfo);
                                    if (_right == null)
                                    {
                                        return null;
                                    }
                                }

                                var n3 = new FormulaTreeNodeOperatorRangeBinary(
                                    ReferenceParser.CreateInstance(t1a).CombineAttrSpace(_left.AttrSpaceValue), _right);
                                return n3;
                            }
                        }

                        // While loading, a bracketed left operand that has a right part and is
                        // followed by a "!" node with a literal qualifier is rotated like a sheet
                        // range, without the IsSheetName check.
                        if (relInfo.ProcessType == CellsProcessType.Loading &&
                            _right.TokenId == 252 &&
                            ((FormulaTreeNodeBracket) _left).Right != null)
                        {
                            var t3 = (FormulaTreeNodeOperatorTwo) _right;
                            if (t3._left.TokenId == 255)
                            {
                                _right = t3._left;
                                t3._left = this;
                                var t4 = t3.Parse(cs, relInfo);
                                return t4;
                            }
                        }

                        break;
                    // A number on the left is refused in RC mode. Otherwise 5:7 becomes a
                    // reference built from BuildSingleRow(4) and BuildSingleRow(6), and a number
                    // followed by an address literal with the 4503599627370496L bit is combined in
                    // the same way; anything else is reported as an invalid reference.
                    case 30:
                        if (relInfo.IsRC)
                        {
                            var buf = new StringBuilder();
                            buf.Append("Invalid data for range sign ':': ");
                            _left.ToString(cs, relInfo, buf);
                            relInfo.OnFormulaError(buf);
                            return null;
                        }

                        if (_right.TokenId == 30)
                        {
                            IFormulaTreeNode node2 = ReferenceParser.CreateInstance(
                                ReferenceParser.BuildSingleRow(((FormulaTreeNodeDouble) _left).IntValue - 1, true),
                                ReferenceParser.BuildSingleRow(((FormulaTreeNodeDouble) _right).IntValue - 1, true));
                            if (_left.AttrSpaceValue != 0)
                            {
                                node2 = node2.CombineAttrSpace(_left.AttrSpaceValue);
                            }

                            return node2;
                        }

                        if (_right.TokenId == 255)
                        {
                            long t2 = ((FormulaTreeNodeLiteral) _right).ParseAddress(cs, relInfo);
                            if (t2 != 13510798882111488L && (t2 & 4503599627370496L) != 0)
                            {
                                IFormulaTreeNode node = ReferenceParser.CreateInstance(
                                    ReferenceParser.BuildSingleRow(((FormulaTreeNodeDouble) _left).IntValue - 1, true),
                                    t2);
                                if (_left.AttrSpaceValue != 0)
                                {
                                    node = node.CombineAttrSpace(_left.AttrSpaceValue);
                                }

                                return node;
                            }
                        }

                        OnParseError(cs, relInfo);

                        return null;
                    // Handles a "!" node on the left, as in S!A1:B1: the range takes that node's
                    // right side as its own left, resolves itself there, and places the result
                    // back under the "!" node. In IsOD chart formulas, a repeated identical sheet
                    // literal on the right, as in S!A1:S!B1, is dropped so that both ends share
                    // one qualifier.
                    case 252:
                        var lna = (FormulaTreeNodeOperatorExtRef) _left;
                        _left = lna._right;
                        if (relInfo.IsOD && _right.TokenId == 252 &&
                            relInfo.OwnerType == FormulaOwnerType.Chart && lna._left.TokenId == 255)
                        {
                            var lnb = (FormulaTreeNodeOperatorExtRef) _right;
                            if (lnb._left.TokenId == 255)
                            {
                                var expect = (FormulaTreeNodeLiteral) lna._left;
                                var actual = (FormulaTreeNodeLiteral) lnb._left;
                                if (expect.ContentLength == actual.ContentLength &&
                                    expect.GetContent(cs).Equals(actual.GetContent(cs)))
                                {
                                    _right = lnb._right;
                                }
                            }
                        }

                        lna._right = Parse(cs, relInfo, false);
                        if (lna._right == null)
                        {
                            return null;
                        }

                        // If the resolved range became token 250 or 251, it stays under the "!"
                        // node, and that node's parse result is returned.
                        if (lna._right.TokenId == 251 ||
                            lna._right.TokenId == 250)
                        {
                            var n = lna.Parse(cs, relInfo);
                            return n;
                        }

                        // Otherwise the "!" node takes back the operand held in this node's left,
                        // is parsed on its own, and is joined with this node's right operand in a
                        // RangeBinary.
                        lna._right = _left;
                        if (!raw)
                        {
                            _right = _right.Parse(cs, relInfo);
                            if (_right == null)
                            {
                                return null;
                            }
                        }

                        IFormulaTreeNode node3 = lna.Parse(cs, relInfo);
                        if (node3 == null)
                        {
                            return null;
                        }

                        node3 = new FormulaTreeNodeOperatorRangeBinary(node3, _right);
                        if (_attrSpaceValue != 0)
                        {
                            node3 = node3.CombineAttrSpace(_attrSpaceValue);
                        }

                        return node3;
                    // Handles a range on the left, as for S1:S2!A1:B1, which is built as
                    // Range(Range(S1, "!"(S2, A1)), B1). When both sheet literals pass
                    // IsSheetName, it is rebuilt as "!"(Range(S1, S2), Range(A1, B1)).
                    case 17:
                        var r2 = (FormulaTreeNodeOperatorTwo) _left;
                        if (r2._right.TokenId == 252)
                        {
                            var ln2 = (FormulaTreeNodeOperatorTwo) r2._right;
                            if (ln2._left.TokenId == 255 && _right.TokenId != 252)
                            {
                                if (r2._left.TokenId == 255)
                                {
                                    if (relInfo.IsSheetName(((FormulaTreeNodeLiteral) r2._left).GetContent(cs)) &&
                                        relInfo.IsSheetName(((FormulaTreeNodeLiteral) ln2._left).GetContent(cs)))
                                    {
                                        r2._right = ln2._left;
                                        ln2._left = r2;
                                        _left = ln2._right;
                                        ln2._right = this;
                                        IFormulaTreeNode n = ln2.Parse(cs, relInfo);
                                        return n;
                                    }
                                }
                                else if (r2._left.IsOperatorTwo)
                                {
                                    // When the first sheet literal sits as the right operand of an
                                    // enclosing operator fb whose priority is at least this one's,
                                    // the same rebuild happens under fb, and fb is parsed as the
                                    // new root.
                                    var fb = (FormulaTreeNodeOperatorTwo) r2._left;
                                    if (fb.Priority >= Priority)
                                    {
                                        if (fb._right.TokenId == 255)
                                        {
                                            if (relInfo.IsSheetName(((FormulaTreeNodeLiteral) fb._right).GetContent(cs)) &&
                                                relInfo.IsSheetName(((FormulaTreeNodeLiteral) ln2._left).GetContent(cs)))
                                            {
                                                r2._right = ln2._left;
                                                r2._left = fb._right;
                                                ln2._left = r2;
                                                _left = ln2._right;
                                                ln2._right = this;
                                                fb._right = ln2;
                                                var n = fb.Parse(cs, relInfo);
                                                return n;
                                            }
                                        }
                                        else if (relInfo.ProcessType == CellsProcessType.Loading &&
                                                 fb._right.TokenId == 253)
                                        {
                                            // While loading, a bracket whose right part is a
                                            // literal takes the sheet range as its right part, so
                                            // [B]S1:S2!A1:B1 becomes "!"(bracket holding Range(S1,
                                            // S2), Range(A1, B1)).
                                            var b = (FormulaTreeNodeBracket) fb._right;
                                            IFormulaTreeNode n = b.Right;
                                            if (n != null && n.TokenId == 255)
                                            {
                                                r2._right = ln2._left;
                                                r2._left = n;
                                                b.Right = r2;
                                                ln2._left = b;
                                                _left = ln2._right;
                                                ln2._right = this;
                                                fb._right = ln2;
                                                n = fb.Parse(cs, relInfo);
                                                return n;
                                            }
                                        }
                                    }
                                }
                                else if (relInfo.ProcessType == CellsProcessType.Loading &&
                                         r2._left.TokenId == 253)
                                {
                                    // Performs the same bracket rebuild when the bracket is the
                                    // inner range's own left operand.
                                    var b = (FormulaTreeNodeBracket) r2._left;
                                    IFormulaTreeNode n = b.Right;
                                    if (n != null && n.TokenId == 255)
                                    {
                                        r2._right = ln2._left;
                                        r2._left = n;
                                        b.Right = r2;
                                        ln2._left = b;
                                        _left = ln2._right;
                                        ln2._right = this;
                                        n = ln2.Parse(cs, relInfo);
                                        return n;
                                    }
                                }

                                // With no sheet-range match, the "!" node takes this range as its
                                // right operand, the parsed result replaces the inner range's
                                // right side, and the inner range is then parsed.
                                _left = ln2._right;
                                ln2._right = this;
                                r2._right = ln2.Parse(cs, relInfo);
                                if (r2._right == null)
                                {
                                    return null;
                                }

                                IFormulaTreeNode n2 = r2.Parse(cs, relInfo);
                                return n2;
                            }
                        }

                        // Any other left range is resolved first with raw true, so its right side
                        // stays unparsed.
                        _left = ((FormulaTreeNodeOperatorRange) _left).Parse(cs, relInfo, true);
                        if (_left == null)
                        {
                            return null;
                        }

                        // If the left is still a range, its right end is joined with this node's
                        // right operand first. When that produces another two-operand node, the
                        // pieces are rotated into a left-leaning chain, RangeBinary(X(inner left,
                        // middle), right).
                        if (_left.TokenId == 17)
                        {
                            r2 = (FormulaTreeNodeOperatorTwo) _left;
                            _left = r2._right;
                            r2._right = Parse(cs, relInfo, false);
                            if (r2._right == null)
                            {
                                return null;
                            }

                            if (!r2._right.IsOperatorTwo)
                            {
                                return r2;
                            }

                            _left = r2._left;
                            r2 = (FormulaTreeNodeOperatorTwo) r2._right;
                            _right = r2._right;
                            r2._right = r2._left;
                            r2._left = _left;
                            _left = r2;
                        }

                        break;
                    case 254:
                        break;
                }

                // Default: the right operand is parsed unless raw, and both sides are wrapped in a
                // RangeBinary carrying this node's attribute space.
                if (!raw)
                {
                    _right = _right.Parse(cs, relInfo);
                    if (_right == null)
                    {
                        return null;
                    }
                }

                IFormulaTreeNode node4 = new FormulaTreeNodeOperatorRangeBinary(_left, _right);
                if (_attrSpaceValue != 0)
                {
                    node4 = node4.CombineAttrSpace(_attrSpaceValue);
                }

                return node4;
            }

            /// <summary>
            /// Reports the range as "Invalid reference: left:right", rendering whichever operands
            /// are present.
            /// </summary>
            private void OnParseError(char[] cs, FormulaParseRelInfo relInfo)
            {
                var buf = new StringBuilder();
                buf.Append("Invalid reference: ");
                if (_left != null)
                {
                    _left.ToString(cs, relInfo, buf);
                }

                buf.Append(':');
                if (_right != null)
                {
                    _right.ToString(cs, relInfo, buf);
                }

                relInfo.OnFormulaError(buf);
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorExtRef

        /// <summary>
        /// The "!" node (token 252, priority 0) joins a qualifier on the left with an address,
        /// name, bracket or error on the right. ToSize, ToBinary and ToFormulaCalcNode all act on
        /// what Parse returns, which is why CreateCalcNodeInstance can return null.
        /// </summary>
        private class FormulaTreeNodeOperatorExtRef : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 252;

            public override RefMode RetMode => RefMode.Reference;

            public override int Priority => 0;

            public override string Sign => "!";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return null;
            }

            /// <summary>
            /// Accepts binary operands, tokens 22, 31, 253 and 255, the shared RefInstance error,
            /// and positive numbers; anything else is reported and refused.
            /// </summary>
            public override bool SetLeft(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                if (v.IsBinary)
                {
                    _left = v;
                    return true;
                }

                switch (v.TokenId)
                {
                    case 22:
                    case 31:
                    case 253:
                    case 255:
                        _left = v;
                        return true;
                    case 28:
                        if (v == FormulaNodeError.RefInstance)
                        {
                            _left = v;
                            return true;
                        }

                        break;
                    case 30:
                        int intValue = ((FormulaTreeNodeDouble) v).IntValue;
                        if (intValue > 0)
                        {
                            _left = v;
                            return true;
                        }

                        break;
                }

                var buf = new StringBuilder();
                buf.Append("Invalid data before reference sign '!': ");
                v.ToString(buf);
                relInfo.OnFormulaError(buf);

                return false;
            }

            /// <summary>
            /// The right side accepts binary operands, numbers, brackets, literals and the shared
            /// RefInstance error; null and other tokens are reported.
            /// </summary>
            public override bool SetRight(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                if (v == null)
                {
                    relInfo.OnFormulaError("Absent reference after reference sign");
                    return false;
                }

                if (v.IsBinary)
                {
                    _right = v;
                    return true;
                }

                switch (v.TokenId)
                {
                    case 30:
                    case 253:
                    case 255:
                        _right = v;
                        return true;
                    case 28:
                        if (v == FormulaNodeError.RefInstance)
                        {
                            _right = v;
                            return true;
                        }

                        break;
                }

                var buf = new StringBuilder();
                buf.Append("Invalid data before reference sign: ");
                v.ToString(buf);
                relInfo.OnFormulaError(buf);

                return false;
            }

            public override bool AttachChild(IFormulaTreeNode value, FormulaParseRelInfo relInfo)
            {
                return SetRight(value, relInfo);
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                return node.ToSize(cs, relInfo, buffer);
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var node = Parse(cs, relInfo);

                if (node == null)
                {
                    return null;
                }

                return node.ToBinary(cs, relInfo, buffer);
            }

            public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                return node.ToFormulaCalcNode(cs, relInfo);
            }

            /// <summary>
            /// Builds the qualifier from the left operand with ParseRefPart and applies it
            /// according to the right operand's token. When no qualifier can be built, OnNotRefPart
            /// gets a chance to regroup, and the left operand's attribute space goes to the
            /// resulting node.
            /// </summary>
            public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
            {
                switch (_right.TokenId)
                {
                    case 255:
                        // needAddress is true when the literal parses to something other than the
                        // constant and either no masked bit is set, or IsNumbers holds and the
                        // 4503599627370496L bit is clear. It also tells ParseRefPart whether the
                        // qualifier text may be split at ':'.
                        long t1 = ((FormulaTreeNodeLiteral) _right).ParseAddress(cs, relInfo);
                        var needAddress =
                            t1 != 13510798882111488L &&
                            ((t1 & 13510798882111488L) == 0 ||
                             relInfo.IsNumbers && (t1 & 4503599627370496L) == 0);
                        var part = ParseRefPart(_left, cs, relInfo, needAddress);
                        if (part == null)
                        {
                            return OnNotRefPart(cs, relInfo);
                        }

                        if (needAddress)
                        {
                            // Under IsNumbers with masked bits set, the address is passed as both
                            // ends of a two-ended reference; otherwise a single reference is
                            // built.
                            IFormulaTreeNode n2 =
                                !(relInfo.IsNumbers && (t1 & 13510798882111488L) != 0)
                                    ? ReferenceParser.CreateInstance(part, t1)
                                    : ReferenceParser.CreateInstance(part, t1, t1);
                            n2 = n2.CombineAttrSpace(_left.AttrSpaceValue);
                            return n2;
                        }
                        else
                        {
                            // When the literal is not an address, it parses itself against the
                            // qualifier, and a null result aborts.
                            IFormulaTreeNode n3 = ((FormulaTreeNodeLiteral) _right).Parse(part, cs, relInfo);
                            if (n3 == null)
                            {
                                return null;
                            }

                            n3 = n3.CombineAttrSpace(_left.AttrSpaceValue);
                            return n3;
                        }
                    // A token-28 right operand yields a 3D reference error node for the qualifier.
                    case 28:
                        var partr = ParseRefPart(_left, cs, relInfo, false);
                        if (partr == null)
                        {
                            return OnNotRefPart(cs, relInfo);
                        }

                        IFormulaTreeNode rn3 =
                            ReferenceParser.CreateRefErr3D(partr).CombineAttrSpace(_left.AttrSpaceValue);
                        return rn3;
                    // A bracket on the right is handled like a literal, with the address used only
                    // when no masked bit is set.
                    case 253:
                        var t12 = ((FormulaTreeNodeBracket) _right).ParseAddress(cs, relInfo);
                        var needBracket = (t12 & 13510798882111488L) == 0;
                        part = ParseRefPart(_left, cs, relInfo, needBracket);
                        if (part == null)
                        {
                            return OnNotRefPart(cs, relInfo);
                        }

                        if (needBracket)
                        {
                            IFormulaTreeNode n2 = ReferenceParser.CreateInstance(part, t12)
                                .CombineAttrSpace(_left.AttrSpaceValue);
                            return n2;
                        }
                        else
                        {
                            IFormulaTreeNode n3 = ((FormulaTreeNodeBracket) _right).Parse(part, cs, relInfo);
                            if (n3 == null)
                            {
                                return null;
                            }

                            n3 = n3.CombineAttrSpace(_left.AttrSpaceValue);
                            return n3;
                        }
                }

                // Any other right operand is parsed and handed with the qualifier to
                // ReferenceParser.CreateInstance; a null result is reported as an invalid
                // reference.
                var part3 = ParseRefPart(_left, cs, relInfo, false);
                if (part3 == null)
                {
                    return OnNotRefPart(cs, relInfo);
                }

                IFormulaTreeNode n = ReferenceParser.CreateInstance(part3, _right.Parse(cs, relInfo));
                if (n != null)
                {
                    n = n.CombineAttrSpace(_left.AttrSpaceValue);
                    return n;
                }

                OnParseError(cs, relInfo);
                return null;
            }

            /// <summary>
            /// When the left operand is a range, as in A1:S!B1 built as "!"(Range(A1, S), B1), the
            /// "!" is retried with only S as its qualifier, and the result is joined with A1 in a
            /// RangeBinary. Other left operands are reported.
            /// </summary>
            private IFormulaTreeNode OnNotRefPart(char[] cs, FormulaParseRelInfo relInfo)
            {
                if (_left.TokenId == 17)
                {
                    var l = (FormulaTreeNodeOperatorTwo) _left;
                    _left = l._right;
                    IFormulaTreeNode n = Parse(cs, relInfo);

                    if (n == null)
                    {
                        return null;
                    }

                    return new FormulaTreeNodeOperatorRangeBinary(l._left, n);
                }

                OnParseError(cs, relInfo);
                return null;
            }

            /// <summary>
            /// Writes the qualifier, '!' and the right operand. No '!' follows a token-28 left
            /// operand, and with no left operand the text starts with '!'.
            /// </summary>
            public override void ToString(char[] cs, FormulaParseRelInfo relInfo, StringBuilder res)
            {
                if (_left != null)
                {
                    _left.ToString(cs, relInfo, res);
                    if (_left.TokenId != 28)
                    {
                        res.Append('!');
                    }
                }
                else
                {
                    res.Append('!');
                }

                if (_right != null)
                {
                    _right.ToString(cs, relInfo, res);
                }
            }

            public override void ToString(StringBuilder res)
            {
                if (_left != null)
                {
                    _left.ToString(res);
                    if (_left.TokenId != 28)
                    {
                        res.Append('!');
                    }
                }
                else
                {
                    res.Append('!');
                }

                if (_right != null)
                {
                    _right.ToString(res);
                }
            }

            /// <summary>
            /// Builds the error text "Invalid reference: left!right" from whichever operands are
            /// present.
            /// </summary>
            private void OnParseError(char[] cs, FormulaParseRelInfo relInfo)
            {
                var buf = new StringBuilder();
                buf.Append("Invalid reference: ");
                if (_left != null)
                {
                    _left.ToString(cs, relInfo, buf);
                }

                buf.Append('!');
                if (_right != null)
                {
                    _right.ToString(cs, relInfo, buf);
                }

                relInfo.OnFormulaError(buf);
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorRangeBinary

        /// <summary>
        /// The resolved ':' node (token 17, priority 1), created by Range and "!" parsing over
        /// already parsed operands. Its operands cannot be changed through SetLeft, SetRight or
        /// AttachChild, and it is written through the WithMem encoding.
        /// </summary>
        [CXXSeparateInnerClass]
        private class FormulaTreeNodeOperatorRangeBinary : FormulaTreeNodeWithMem
        {
            public override byte TokenId => 17;

            public override int Priority => 1;

            public override string Sign => ":";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceRange();
            }

            internal FormulaTreeNodeOperatorRangeBinary(IFormulaTreeNode left, IFormulaTreeNode right)
            {
                _left = left;
                _right = right;
            }

            public override bool SetLeft(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                relInfo.OnFormulaError("Data of parsed range operand should not be changed.");
                return false;
            }

            public override bool SetRight(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                relInfo.OnFormulaError("Data of parsed range operand should not be changed.");
                return false;
            }

            public override bool AttachChild(IFormulaTreeNode child, FormulaParseRelInfo relInfo)
            {
                relInfo.OnFormulaError("Data of parsed range operand should not be changed.");
                return false;
            }

            /// <summary>
            /// A number operand cannot be written as part of a range, so ToSize and ToBinary report
            /// the range and return null before any bytes are counted or written.
            /// </summary>
            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (_left.TokenId == 30 || _right.TokenId == 30)
                {
                    OnError(cs, relInfo);
                    return null;
                }

                return base.ToSize(cs, relInfo, buffer);
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                if (_left.TokenId == 30 || _right.TokenId == 30)
                {
                    OnError(cs, relInfo);
                    return null;
                }

                return base.ToBinary(cs, relInfo, buffer);
            }

            private void OnError(char[] cs, FormulaParseRelInfo relInfo)
            {
                var buf = new StringBuilder();
                buf.Append("Invalid reference: ");
                _left.ToString(cs, relInfo, buf);
                buf.Append(':');
                _right.ToString(cs, relInfo, buf);
                relInfo.OnFormulaError(buf);
            }
        }

        #endregion

        #region FormulaTreeNodeOperatorBlocks

        /// <summary>
        /// The block node has the same token 15 and space sign as intersection but priority 9;
        /// Parse rebuilds it as a list.
        /// </summary>
        private class FormulaTreeNodeOperatorBlocks : FormulaTreeNodeOperatorTwo
        {
            public override byte TokenId => 15;

            public override int Priority => 9;

            public override string Sign => " ";

            protected override FormulaCalcNodeOperatorTwo CreateCalcNodeInstance()
            {
                return FormulaCalcNodeOperatorTwo.CreateInstanceList();
            }

            public override bool SetLeft(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                _left = v;
                return true;
            }

            public override bool SetRight(IFormulaTreeNode v, FormulaParseRelInfo relInfo)
            {
                _right = v;
                return true;
            }

            public override IFormulaTreeNode ToSize(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                return node.ToSize(cs, relInfo, buffer);
            }

            public override IFormulaTreeNode ToBinary(char[] cs, FormulaParseRelInfo relInfo, FormulaBinaryBuffer buffer)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                return node.ToBinary(cs, relInfo, buffer);
            }

            /// <summary>
            /// Parses both operands, then builds a list node over them with this node's attribute
            /// space and returns that list's Parse result, so the caller's tree gets the list,
            /// possibly regrouped, in place of this node.
            /// </summary>
            public override IFormulaTreeNode Parse(char[] cs, FormulaParseRelInfo relInfo)
            {
                _left = _left.Parse(cs, relInfo);
                if (_left == null)
                {
                    return null;
                }

                _right = _right.Parse(cs, relInfo);
                if (_right == null)
                {
                    return null;
                }

                var buf = new FormulaTreeNodeOperatorList(_attrSpaceValue);
                buf._left = _left;
                buf._right = _right;
                return buf.Parse(cs, relInfo);
            }

            /// <summary>
            /// Converts whatever Parse returns; the base conversion runs only if Parse returned
            /// this node.
            /// </summary>
            public override IFormulaCalcNode ToFormulaCalcNode(char[] cs, FormulaParseRelInfo relInfo)
            {
                var node = Parse(cs, relInfo);
                if (node == null)
                {
                    return null;
                }

                if (node != this)
                {
                    return node.ToFormulaCalcNode(cs, relInfo);
                }

                return base.ToFormulaCalcNode(cs, relInfo);
            }
        }

        #endregion
    }
}
