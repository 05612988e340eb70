/*
 * Base class for node handlers such as the visitor passed to ProcessChildren. Subclasses supply
 * Process; by default a handler reports HANDLER_TYPE_NONE, no Result, and never asks to terminate.
 */
namespace Aspose.Cells.FormulaModel
{
    internal abstract class AbstractFormulaCalcNodeHandler : IFormulaCalcNodeHandler
    {
        internal const int HANDLER_TYPE_NONE = 0;

        internal const int HANDLER_TYPE_DETECT_STATICARRAY = 6;

        public abstract bool Process(IFormulaCalcNode node);

        public virtual int HandlerType
        {
            get { return (HANDLER_TYPE_NONE); }
        }

        public virtual IFormulaCalcNode Result
        {
            get { return (null); }
        }

        public virtual bool Terminate
        {
            get { return (false); }
        }
    }
}
