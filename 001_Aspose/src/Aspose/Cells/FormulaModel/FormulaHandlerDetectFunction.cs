/*
 * Scans a binary formula token by token and reports whether it calls a function chosen by a
 * subclass, stopping as soon as one is found. Process resets the per-formula state and hands this
 * object to the visitor, which calls back one Process* method per token. Each callback lets the
 * visitor consume the token and keeps mStack, a rough operand stack, in step. That lets function
 * tokens discard their arguments and, for user-defined calls, peek at the name node that names the
 * callee. Subclasses decide what counts as a match through CheckMatchFix, CheckMatchVar and
 * CheckMatch. When names are checked, the formulas of defined names are scanned by derived copies
 * that share one cache of results.
 */
using System.Collections;
using Aspose.Cells.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Properties;
using Aspose.Cells.Utility;
using System;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class FormulaHandlerDetectFunction : AbstractFormulaHandler, IFormulaTokenHandler
    {
        /// <summary>
        /// Set when a match is found in the current formula; cleared by Process and read through
        /// Matched and Terminate.
        /// </summary>
        private bool mMatched = false;
        protected readonly FormulaBaseRelInfo mRelInfo;
        protected readonly FormulaTokenVisitor mVisitor;
        /// <summary>
        /// Stands in for the evaluation stack: each operand token pushes one entry, each binary
        /// operator pops one (two operands become one result), and functions pop all but one of
        /// their arguments. Most entries are FormulaCalcNodeNull; only name nodes and reference
        /// errors carry information.
        /// </summary>
        protected Stack mStack = new Stack();
        private readonly bool mCheckName;
        /// <summary>
        /// Per-name cache indexed like m_Names. Undefined means the name's formula has not been
        /// scanned, true means it contains a match, and false means it does not or is still being
        /// scanned. The same object is shared by every derived instance.
        /// </summary>
        private readonly TriStateArray mNames;

        internal FormulaHandlerDetectFunction(FormulaBaseRelInfo relInfo, FormulaTokenVisitor visitor, bool checkName)
        {
            mRelInfo = relInfo;
            mVisitor = visitor;
            // Name checking is switched off when the workbook has no defined names, so mNames is
            // only allocated when there is something to cache.
            if (checkName && relInfo.GetWorksheets().m_Names.Count > 0)
            {
                mCheckName = true;
                mNames = TriStateArray.CreateTriStateArray(relInfo.GetWorksheets().m_Names.Count);
            }
            else
            {
                mCheckName = false;
                mNames = null;
            }
        }

        /// <summary>
        /// Copies the configuration for a nested scan. The visitor is derived so the nested formula
        /// gets its own read position, while mNames is the same object, so results found inside a
        /// name are visible to the outer scan. mMatched and mStack start fresh.
        /// </summary>
        protected FormulaHandlerDetectFunction(FormulaHandlerDetectFunction source)
        {
            mRelInfo = source.mRelInfo;
            mVisitor = source.mVisitor.DeriveInstance();
            mCheckName = source.mCheckName;
            mNames = source.mNames;
        }
        /// <summary>
        /// Returns a new handler of the concrete type built from this one; ProcessName uses it to
        /// scan a defined name's formula without disturbing the current visit.
        /// </summary>
        internal abstract FormulaHandlerDetectFunction DeriveInstance();

        internal bool Matched
        {
            get { return mMatched; }
        }

        /// <summary>
        /// CheckMatchFix and CheckMatchVar get the function index of a fixed- or variable-argument
        /// function token; CheckMatch gets the name of a user-defined function taken from a name
        /// node.
        /// </summary>
        protected abstract bool CheckMatchFix(int functionIndex);
        protected abstract bool CheckMatchVar(int functionIndex);
        protected abstract bool CheckMatch(string funcName);
        /// <summary>
        /// NeedName makes ProcessName push real FormulaCalcNodeName nodes so USER_DEFINED calls can
        /// be resolved; BreakOnMatchedName decides whether a reference to a name whose formula
        /// matches counts as a match of this formula.
        /// </summary>
        protected abstract bool NeedName { get; }
        protected abstract bool BreakOnMatchedName { get; }

        /// <summary>
        /// Base info is requested whenever names must be read, either to scan their formulas or to
        /// build name nodes.
        /// </summary>
        public override bool NeedBaseInfo
        {
            get { return mCheckName || NeedName; }
        }

        public override FormulaBaseRelInfo ProcessRelInfo
        {
            get { return mRelInfo; }
        }

        public override bool Start(Worksheet sheet)
        {
            base.Start(sheet);
            if (mRelInfo != null)
            {
                mRelInfo.ResetSheet(sheet);
            }
            return true;
        }

        /// <summary>
        /// Returns whatever ResetSetOwnerType reports, so the rel info can reject an owner type;
        /// without rel info every owner type is accepted.
        /// </summary>
        public override bool Start(FormulaOwnerType ot)
        {

            base.Start(ot);
            if (mRelInfo != null)
            {
                return mRelInfo.ResetSetOwnerType(ot);
            }
            else
                return true;
        }
        /// <summary>
        /// Clears the match flag and the stack before each formula, so nothing from a previous
        /// formula carries over. It returns false; the outcome is read from Matched.
        /// </summary>
        public override bool Process(byte[] data, int startPos, int endPos)
        {
            mMatched = false;
            mStack.Clear();
            mVisitor.ResetFormula(data, startPos, endPos);
            mVisitor.Visit(this);
            return false;
        }

        #region IFormulaTokenHandler Members

        public bool ProcessHeaderExp()
        {
            return true;
        }

        public bool ProcessHeaderTbl()
        {
            return true;
        }

        /// <summary>
        /// A binary operator replaces its two operands with one result, so one entry is popped;
        /// every operator handler from here through ProcessOprRange does the same.
        /// </summary>
        public bool ProcessOprAdd()
        {
            mVisitor.ProcessOprAdd();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprMinus()
        {
            mVisitor.ProcessOprMinus();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprMultiply()
        {
            mVisitor.ProcessOprMultiply();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprDiv()
        {
            mVisitor.ProcessOprDiv();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprPower()
        {
            mVisitor.ProcessOprPower();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprConcat()
        {
            mVisitor.ProcessOprConcat();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprLT()
        {
            mVisitor.ProcessOprLT();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprLE()
        {
            mVisitor.ProcessOprLE();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprEQ()
        {
            mVisitor.ProcessOprEQ();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprGE()
        {
            mVisitor.ProcessOprGE();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprGT()
        {
            mVisitor.ProcessOprGT();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprNE()
        {
            mVisitor.ProcessOprNE();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprIntersect()
        {
            mVisitor.ProcessOprIntersect();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprList()
        {
            mVisitor.ProcessOprList();
            mStack.Pop();
            return false;
        }

        public bool ProcessOprRange()
        {
            mVisitor.ProcessOprRange();
            mStack.Pop();
            return false;
        }

        /// <summary>
        /// Parentheses, unary plus and minus, and percent take one operand and leave one result, so
        /// the stack is unchanged.
        /// </summary>
        public bool ProcessOprParen()
        {
            mVisitor.ProcessOprParen();
            return false;
        }

        public bool ProcessOprUminus()
        {
            mVisitor.ProcessOprUminus();
            return false;
        }

        public bool ProcessOprUplus()
        {
            mVisitor.ProcessOprUplus();
            return false;
        }

        public bool ProcessOprPercent()
        {
            mVisitor.ProcessOprPercent();
            return false;
        }

        /// <summary>
        /// Operand tokens push a placeholder so later operators and functions can pop the right
        /// number of entries.
        /// </summary>
        public bool ProcessMiss()
        {
            mVisitor.ProcessMiss();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessString()
        {
            mVisitor.ProcessString();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessElf()
        {
            mVisitor.ProcessElf();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        /// <summary>
        /// Attribute tokens are not operands and leave the stack unchanged.
        /// </summary>
        public bool ProcessAttr()
        {
            mVisitor.ProcessAttr();
            return false;
        }

        public bool ProcessErr()
        {
            mVisitor.ProcessErr();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessBool()
        {
            mVisitor.ProcessBool();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessInt()
        {
            mVisitor.ProcessInt();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessDouble()
        {
            mVisitor.ProcessDouble();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessArray()
        {
            mVisitor.ProcessArray();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        /// <summary>
        /// The function index is read before CheckMatchFix. An unknown index returns true without
        /// setting mMatched, so Matched stays false.
        /// </summary>
        public bool ProcessFunctionFix()
        {
            int functionIndex = mVisitor.ReadInt();
            Function func = Function.GetFunction(functionIndex);
            if (func == null)
            {
                PalDebugUtil.Debug("Unknow function in handler[DetectFunction]");
                return true;
            }

            if (CheckMatchFix(functionIndex))
            {
                mMatched = true;
                return true;
            }

            // The argument count of a fixed function is taken from MinParam. With zero arguments a
            // result entry is pushed. If the stack holds fewer entries than there are arguments,
            // the token stream cannot be followed and true is returned.
            int parmCount = func.ParamProperties.MinParam;

            if (parmCount == 0)
            {
                mStack.Push(FormulaCalcNodeNull.Instance);
                return false;
            }

            if (mStack.Count < parmCount)
            {
                return true;
            }

            // remove parameters
            if (parmCount > 1)
            {
                // All arguments but one are popped, and the remaining entry stands for the result;
                // three arguments pop two, and a single argument leaves the stack unchanged.
                parmCount--;
                while (parmCount > 0) { mStack.Pop(); parmCount--; }
            }
            return false;
        }

        public bool ProcessFunctionVar()
        {
            // The function index is read straight from the token bytes before ProcessFunctionVar
            // moves the visitor past the token.
            int functionIndex = BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 2);
            int parmCount = mVisitor.GetArgsCountOfFuncVar();
            // More arguments than stack entries means the formula cannot be followed; true is
            // returned without a match.
            if (parmCount > mStack.Count)
            {
                PalDebugUtil.Debug("Formula may be corrupted. More parameters required in handler[DetectFunction]");
                return true;
            }
            mVisitor.ProcessFunctionVar();
            if (CheckMatchVar(functionIndex))
            {
                // For USER_DEFINED the callee is the deepest argument entry. Popping parmCount-1
                // entries leaves it on top, and the call matches only if it is a name node whose
                // name passes CheckMatch. If it does not match, that entry stays as the call's
                // result.
                if (functionIndex == (int)FunctionIndex.USER_DEFINED)
                {
                    while (parmCount > 1)
                    {
                        mStack.Pop();
                        parmCount--;
                    }

                    IFormulaCalcNode fcn = (IFormulaCalcNode)mStack.Peek();
                    if (fcn.NodeType == FormulaNodeType.Name && CheckMatch(((FormulaCalcNodeName)fcn).NameProps.Name))
                    {
                        mMatched = true;
                        return true;
                    }

                    return false;
                }

                mMatched = true;
                return true;
            }

            // Same bookkeeping as a fixed function: zero arguments push a result, and more than
            // one pops all but one, so four arguments pop three.
            if (parmCount == 0)
            {
                mStack.Push(FormulaCalcNodeNull.Instance);
            }
            else if (parmCount > 1)
            {
                while (true)
                {
                    mStack.Pop();
                    parmCount--;
                    if (parmCount == 1)
                    {
                        break;
                    }
                }
            }
            return false;
        }

        public bool ProcessName()
        {
            // With name checking, the formula of each defined name is scanned at most once per
            // mNames cache.
            if (mCheckName)
            {
                mVisitor.Jump();
                int index = mVisitor.ReadNameIndex();
                // A cached true counts as a match only when BreakOnMatchedName allows it. A cached
                // false, including a name still being scanned further up, is passed over.
                if (mNames.IsDefined(index))
                {
                    if (mNames.GetValue(index) && BreakOnMatchedName)
                    {
                        mMatched = true;
                        return true;
                    }
                }
                else
                {
                    // Marking the name false before the nested scan means a name that refers back
                    // to itself, directly or through other names, finds a defined entry instead of
                    // being scanned again.
                    mNames.SetValue(index, false);
                    Name name = mRelInfo.GetWorksheets().m_Names[index];
                    if (name.Props.BinaryFormula != null)
                    {
                        // The nested scan uses a derived handler, so the outer visitor position
                        // and mStack are left intact.
                        FormulaHandlerDetectFunction inner = DeriveInstance();
                        inner.Process(name.Props.BinaryFormula, 0, -1);
                        if (inner.Matched)
                        {
                            // True is cached even when BreakOnMatchedName is false, so later
                            // references to the name reuse the result.
                            mNames.SetValue(index, true);
                            if (BreakOnMatchedName)
                            {
                                mMatched = true;
                                return true;
                            }
                        }
                    }
                }
                // The stack still needs one entry for the name: a real name node when USER_DEFINED
                // calls must be resolved, otherwise a placeholder.
                if (NeedName)
                {
                    mStack.Push(new FormulaCalcNodeName(RefMode.Value, mRelInfo.GetWorksheets().m_Names[index], -1));
                }
                else
                {
                    mStack.Push(FormulaCalcNodeNull.Instance);
                }
                return false;
            }
            // Without name checking, the name token is either read into a node or only consumed.
            if (NeedName)
            {
                FormulaCalcNodeName name = mVisitor.ReadName(mRelInfo.GetWorkbook());
                mStack.Push(name);
            }
            else
            {
                mVisitor.ProcessName();
                mStack.Push(FormulaCalcNodeNull.Instance);
            }
            return false;
        }

        public bool ProcessNameX()
        {
            mVisitor.ProcessNameX();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessRef()
        {
            mVisitor.ProcessRef();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessArea()
        {
            mVisitor.ProcessArea();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessRefN()
        {
            mVisitor.ProcessRefN();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessAreaN()
        {
            mVisitor.ProcessAreaN();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessRef3D()
        {
            mVisitor.ProcessRef3D();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        public bool ProcessArea3D()
        {
            mVisitor.ProcessArea3D();
            mStack.Push(FormulaCalcNodeNull.Instance);
            return false;
        }

        /// <summary>
        /// Error references push FormulaNodeError.RefInstance instead of the null placeholder,
        /// still one entry per operand.
        /// </summary>
        public bool ProcessRefErr()
        {
            mStack.Push(FormulaNodeError.RefInstance);
            mVisitor.ProcessRefErr();
            return false;
        }

        public bool ProcessAreaErr()
        {
            mStack.Push(FormulaNodeError.RefInstance);
            mVisitor.ProcessAreaErr();
            return false;
        }

        public bool ProcessRefErr3D()
        {
            mStack.Push(FormulaNodeError.RefInstance);
            mVisitor.ProcessRefErr3D();
            return false;
        }

        public bool ProcessAreaErr3D()
        {
            mStack.Push(FormulaNodeError.RefInstance);
            mVisitor.ProcessAreaErr3D();
            return false;
        }

        /// <summary>
        /// Mem tokens are consumed without touching the stack; these handlers are virtual so
        /// subclasses can change that.
        /// </summary>
        public virtual bool ProcessMemAreaN()
        {
            mVisitor.ProcessMemAreaN();
            return false;
        }

        public virtual bool ProcessMemNoN()
        {
            mVisitor.ProcessMemNoN();
            return false;
        }

        public virtual bool ProcessMemArea()
        {
            mVisitor.ProcessMemArea();
            return false;
        }

        public virtual bool ProcessMemErr()
        {
            mVisitor.ProcessMemErr();
            return false;
        }

        public virtual bool ProcessMemNo()
        {
            mVisitor.ProcessMemNo();
            return false;
        }

        public virtual bool ProcessMemFunc()
        {
            mVisitor.ProcessMemFunc();
            return false;
        }

        /// <summary>
        /// An unknown token cannot be interpreted, so true is returned.
        /// </summary>
        public virtual bool ProcessUnknown()
        {
            return true;
        }

        /// <summary>
        /// Once a match has been found, the handler asks for processing to terminate.
        /// </summary>
        public override bool Terminate
        {
            get
            {
                return mMatched;
            }
        }
        #endregion
    }
}
