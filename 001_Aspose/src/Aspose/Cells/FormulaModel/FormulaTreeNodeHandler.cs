/*
 * Carries a handler type code that tree nodes check before calling Process; the base Process
 * returns the node unchanged, so subclasses supply any rewriting.
 */
namespace Aspose.Cells.FormulaModel {
    internal class FormulaTreeNodeHandler {
        internal const int HANDLER_TYPE_PROCESS = 0;
        internal const int HANDLER_TYPE_REMOVEBINTOKEN = 1;
        internal const int HANDLER_TYPE_XLPM = 2;

        internal readonly int HandlerType;

        internal FormulaTreeNodeHandler(int type) {
            this.HandlerType = type;
        }

        virtual internal IFormulaTreeNode Process(IFormulaTreeNode node) {
            return node;
        }
    }
}
