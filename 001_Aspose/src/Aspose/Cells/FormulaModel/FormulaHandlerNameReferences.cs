/*
 * Reports each defined name referenced by a formula to the subclass through ProcessName(int), in
 * token order. The nested token handler skips everything except name tokens. Local name tokens are
 * always reported, while external name tokens are reported only when their extern sheet leads to
 * the workbook's own supbook or to a supbook marked internal. The value ProcessName(int) returns
 * is passed back to the visitor.
 */
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{ 
	internal abstract class FormulaHandlerNameReferences : AbstractFormulaHandler
    {
        protected readonly FormulaTokenVisitor mVisitor;
        private readonly NameReferenceTokenHandler mTokenHandler;

        protected FormulaHandlerNameReferences(WorksheetCollection wss)
        {
            mVisitor = wss.Workbook.CreateFormulaTokenVisitor();
            mTokenHandler = new NameReferenceTokenHandler(wss, wss.InternalSupbook, this, mVisitor);
        }

        /// <summary>
        /// Receives a defined-name index; its result becomes the token handler's return value.
        /// </summary>
        internal abstract bool ProcessName(int index);

        public override bool Process(byte[] data, int startPos, int endPos)
        {
            mVisitor.ResetFormula(data, startPos, endPos);
            mVisitor.Visit(mTokenHandler);
            return false;
        }

        class NameReferenceTokenHandler : AbstractSkipTokenHandler
        {
            [CXXRawPointerMember]
            private readonly FormulaHandlerNameReferences mParent;
            [CXXRawPointerMember]
            private readonly WorksheetCollection mWss;
            private readonly int mInternalSupbook;

            internal NameReferenceTokenHandler(WorksheetCollection wss, int internalSupbook, FormulaHandlerNameReferences p, FormulaTokenVisitor visitor)
                : base(visitor)
            {
                mWss = wss;
                mInternalSupbook = internalSupbook;
                mParent = p;
            }

            public override bool ProcessName()
            {
                mVisitor.Jump();
                return mParent.ProcessName(mVisitor.ReadNameIndex());
            }

            public override bool ProcessNameX()
            {
                mVisitor.Jump();
                int exIndex = mVisitor.ReadExternRefIndex();
                int supIndex = mWss.ExternSheets.FindSupbook(exIndex);
                // Names in other workbooks are passed over with Jump(4), without reading a name
                // index.
                if (supIndex == mInternalSupbook || mWss.SupbookList[supIndex].IsInternal)
                {
                    return mParent.ProcessName(mVisitor.ReadNameIndex());
                }
                mVisitor.Jump(4);
                return false;
            }
        }
    }
}
