/*
 * Forwards formula-token callbacks of IFormulaTokenHandler to one FormulaTokenVisitor, so a
 * subclass can override only the token kinds it needs and let the rest pass straight through. The
 * visitor is fixed at construction, and every forwarding method calls that same instance. Header
 * methods return true after forwarding. Operator, operand, function and reference methods return
 * false after forwarding. ProcessUnknown returns true without touching the visitor.
 */
namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Not abstract, so it can be created directly as a handler that forwards tokens and changes
    /// nothing.
    /// </summary>
    class AbstractSkipTokenHandler : IFormulaTokenHandler
    {
        /// <summary>
        /// Readonly, so the visitor cannot be swapped after construction; nothing checks it for
        /// null, so a null visitor throws on the first forwarded call.
        /// </summary>
        internal readonly FormulaTokenVisitor mVisitor;
        public AbstractSkipTokenHandler(FormulaTokenVisitor visitor)
        {
            this.mVisitor = visitor;
        }
        /// <summary>
        /// Returns the same instance as mVisitor, so code holding the handler can reach the visitor
        /// it feeds.
        /// </summary>
        internal FormulaTokenVisitor TokenVisitor
        {
            get
            {
                return mVisitor;
            }
        }
        /// <summary>
        /// The two header methods are the only forwarding methods here that return true; an
        /// override that returns false changes what the caller receives for headers.
        /// </summary>
        virtual public bool ProcessHeaderExp()
        {
            mVisitor.ProcessHeaderExp();
            return true;
        }
        virtual public bool ProcessHeaderTbl()
        {
            mVisitor.ProcessHeaderTbl();
            return true;
        }

        /// <summary>
        /// Each binary operator token makes one visitor call of the same name and returns false; an
        /// override that skips the base call must make that visitor call itself, or the visitor
        /// never sees the token.
        /// </summary>
        virtual public bool ProcessOprAdd()
        {
            mVisitor.ProcessOprAdd();
            return false;
        }
        virtual public bool ProcessOprMinus()
        {
            mVisitor.ProcessOprMinus();
            return false;
        }
        virtual public bool ProcessOprMultiply()
        {
            mVisitor.ProcessOprMultiply();
            return false;
        }
        virtual public bool ProcessOprDiv()
        {
            mVisitor.ProcessOprDiv();
            return false;
        }
        virtual public bool ProcessOprPower()
        {
            mVisitor.ProcessOprPower();
            return false;
        }
        virtual public bool ProcessOprConcat()
        {
            mVisitor.ProcessOprConcat();
            return false;
        }
        virtual public bool ProcessOprLT()
        {
            mVisitor.ProcessOprLT();
            return false;
        }
        virtual public bool ProcessOprLE()
        {
            mVisitor.ProcessOprLE();
            return false;
        }
        virtual public bool ProcessOprEQ()
        {
            mVisitor.ProcessOprEQ();
            return false;
        }
        virtual public bool ProcessOprGE()
        {
            mVisitor.ProcessOprGE();
            return false;
        }
        virtual public bool ProcessOprGT()
        {
            mVisitor.ProcessOprGT();
            return false;
        }
        virtual public bool ProcessOprNE()
        {
            mVisitor.ProcessOprNE();
            return false;
        }
        virtual public bool ProcessOprIntersect()
        {
            mVisitor.ProcessOprIntersect();
            return false;
        }
        virtual public bool ProcessOprList()
        {
            mVisitor.ProcessOprList();
            return false;
        }
        virtual public bool ProcessOprRange()
        {
            mVisitor.ProcessOprRange();
            return false;
        }

        /// <summary>
        /// Unary and parenthesis operators follow the same pattern: one visitor call of the same
        /// name, then false.
        /// </summary>
        virtual public bool ProcessOprUplus()
        {
            mVisitor.ProcessOprUplus();
            return false;
        }
        virtual public bool ProcessOprUminus()
        {
            mVisitor.ProcessOprUminus();
            return false;
        }
        virtual public bool ProcessOprParen()
        {
            mVisitor.ProcessOprParen();
            return false;
        }
        virtual public bool ProcessOprPercent()
        {
            mVisitor.ProcessOprPercent();
            return false;
        }

        /// <summary>
        /// Operand tokens from ProcessMiss through ProcessArray are forwarded one to one, each with
        /// a false result.
        /// </summary>
        virtual public bool ProcessMiss()
        {
            mVisitor.ProcessMiss();
            return false;
        }
        virtual public bool ProcessString()
        {
            mVisitor.ProcessString();
            return false;
        }
        virtual public bool ProcessElf()
        {
            mVisitor.ProcessElf();
            return false;
        }
        virtual public bool ProcessAttr()
        {
            mVisitor.ProcessAttr();
            return false;
        }
        virtual public bool ProcessErr()
        {
            mVisitor.ProcessErr();
            return false;
        }
        virtual public bool ProcessBool()
        {
            mVisitor.ProcessBool();
            return false;
        }
        virtual public bool ProcessInt()
        {
            mVisitor.ProcessInt();
            return false;
        }
        virtual public bool ProcessDouble()
        {
            mVisitor.ProcessDouble();
            return false;
        }
        virtual public bool ProcessArray()
        {
            mVisitor.ProcessArray();
            return false;
        }

        /// <summary>
        /// Fixed and variable function tokens go to their visitor methods of the same name; nothing
        /// here reads the token bytes.
        /// </summary>
        virtual public bool ProcessFunctionFix()
        {
            mVisitor.ProcessFunctionFix();
            return false;
        }
        virtual public bool ProcessFunctionVar()
        {
            mVisitor.ProcessFunctionVar();
            return false;
        }

        /// <summary>
        /// Name, reference, area and Mem tokens are forwarded unchanged and return false.
        /// </summary>
        virtual public bool ProcessName()
        {
            mVisitor.ProcessName();
            return false;
        }
        virtual public bool ProcessRef()
        {
            mVisitor.ProcessRef();
            return false;
        }
        virtual public bool ProcessArea()
        {
            mVisitor.ProcessArea();
            return false;
        }
        virtual public bool ProcessMemArea()
        {
            mVisitor.ProcessMemArea();
            return false;
        }
        virtual public bool ProcessMemErr()
        {
            mVisitor.ProcessMemErr();
            return false;
        }
        virtual public bool ProcessMemNo()
        {
            mVisitor.ProcessMemNo();
            return false;
        }
        virtual public bool ProcessMemFunc()
        {
            mVisitor.ProcessMemFunc();
            return false;
        }
        virtual public bool ProcessRefErr()
        {
            mVisitor.ProcessRefErr();
            return false;
        }
        virtual public bool ProcessAreaErr()
        {
            mVisitor.ProcessAreaErr();
            return false;
        }
        /// <summary>
        /// The N variants go to their own visitor methods rather than through ProcessRef or
        /// ProcessArea, so an override of ProcessRef alone does not see them.
        /// </summary>
        virtual public bool ProcessRefN()
        {
            mVisitor.ProcessRefN();
            return false;
        }
        virtual public bool ProcessAreaN()
        {
            mVisitor.ProcessAreaN();
            return false;
        }
        virtual public bool ProcessMemAreaN()
        {
            mVisitor.ProcessMemAreaN();
            return false;
        }
        virtual public bool ProcessMemNoN()
        {
            mVisitor.ProcessMemNoN();
            return false;
        }
        virtual public bool ProcessNameX()
        {
            mVisitor.ProcessNameX();
            return false;
        }
        /// <summary>
        /// Likewise, the 3D reference and area tokens and their error forms reach only their own
        /// visitor methods.
        /// </summary>
        virtual public bool ProcessRef3D()
        {
            mVisitor.ProcessRef3D();
            return false;
        }
        virtual public bool ProcessArea3D()
        {
            mVisitor.ProcessArea3D();
            return false;
        }
        virtual public bool ProcessRefErr3D()
        {
            mVisitor.ProcessRefErr3D();
            return false;
        }
        virtual public bool ProcessAreaErr3D()
        {
            mVisitor.ProcessAreaErr3D();
            return false;
        }
        /// <summary>
        /// The only method that does not call the visitor: an unrecognised token is not forwarded
        /// and gets true, like the header methods rather than the operand ones.
        /// </summary>
        virtual public bool ProcessUnknown()
        {
            return true;
        }
    }
}
