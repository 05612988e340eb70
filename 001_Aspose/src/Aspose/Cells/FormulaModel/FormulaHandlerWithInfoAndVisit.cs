/*
 * Runs a FormulaTokenVisitor over a range of formula bytes and passes the injected token handler
 * to its Visit call. The Start overloads first prepare the shared relInfo with the worksheet and
 * the owner type.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class FormulaHandlerWithInfoAndVisit : AbstractFormulaHandler
    {
        protected readonly FormulaBaseRelInfo mRelInfo;
        protected readonly FormulaTokenVisitor mVisitor;
        protected readonly IFormulaTokenHandler mTokenHandler;


        internal FormulaHandlerWithInfoAndVisit(FormulaBaseRelInfo relInfo, FormulaTokenVisitor visitor, IFormulaTokenHandler tokenHandler)
        {
            this.mRelInfo = relInfo;
            this.mVisitor = visitor;
            this.mTokenHandler = tokenHandler;
        }

        public override bool Start(Worksheet sheet)
        {
            mRelInfo.Sheet = sheet;
            return true;
        }

        /// <summary>
        /// The relInfo decides whether the owner kind is accepted, and its answer is returned
        /// unchanged.
        /// </summary>
        public override bool Start(FormulaOwnerType ot)
        {
            return mRelInfo.ResetSetOwnerType(ot);
        }

        public override bool Process(byte[] data, int startPos, int endPos)
        {
            // Resetting the visitor to the given range before visiting lets one visitor instance
            // serve successive formulas; Process then returns false after the visit.
            mVisitor.ResetFormula(data, startPos, endPos);
            mVisitor.Visit(mTokenHandler);
            return false;
        }

        public override bool NeedBaseInfo => true;

        public override FormulaBaseRelInfo ProcessRelInfo => mRelInfo;
    }
}
