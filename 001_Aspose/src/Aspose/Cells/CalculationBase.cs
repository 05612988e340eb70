/*
 * Abstract formula-copy node that keeps the evaluation context it was built for, along with an
 * enabled flag, an index starting at -1, a numeric value and a current scope. Kind always reports
 * Function, IsValid and IsEmpty always return true, and the IsValid setter discards its argument.
 * Subclasses supply Transform.
 */
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    internal abstract class CalculationBase : global::Aspose.Cells.FormulaCopy
    {
        protected readonly EvalContext3 Node;

        protected bool enabled = true;

        protected int index = -1;

        protected double value;

        protected FormulaValue2 CurrentScope;

        [SpecialName]
        public bool IsValid()
        {
            return true;
        }

        [SpecialName]
        public void IsValid(bool value)
        {
        }

        /// <summary>
        /// Copies only the span bounds from another context into Node, and does nothing when given
        /// Node itself.
        /// </summary>
        public void CopySpan(EvalContext3 context)
        {
            if (context != this.Node)
            {
                this.Node.SpanStart = context.SpanStart;
                this.Node.SpanEnd = context.SpanEnd;
            }
        }

        [SpecialName]
        public ValueKind4 Kind()
        {
            return ValueKind4.Function;
        }

        public int GetIndex()
        {
            return this.index;
        }

        [SpecialName]
        public FormulaValue2 Peek()
        {
            return this.CurrentScope;
        }

        [SpecialName]
        public bool IsEmpty()
        {
            return true;
        }

        protected CalculationBase(EvalContext3 node)
        {
            this.Node = node;
        }

        public abstract global::Aspose.Cells.FormulaCopy Transform(EvalContext3 context);
    }
}
