/*
 * Converts formula bytes that hold unparsed formula text into parsed binary form, using a
 * FormulaParseRelInfo that Start resets for the owner kind before Process runs. Process extracts
 * the text and lets FormulaNodeStringUtil build a parser relInfo, which replaces the held one. It
 * keeps the parse output as Result. When no text is found or parsing yields null, Result becomes a
 * cached RefInstance error encoding instead. ProcessRelInfo exposes whichever relInfo is current
 * after these steps.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class FormulaHandlerUnparsed : AbstractFormulaHandler
    {
        private FormulaParseRelInfo mRelInfo;
        /// <summary>
        /// Error encoding built the first time it is needed and reused by later fallback Process
        /// calls on this handler.
        /// </summary>
        private byte[] mErrorData;

        /// <summary>
        /// Output of the last Process call, either the parsed bytes or mErrorData; it is null until
        /// Process runs.
        /// </summary>
        private byte[] mResult;

        internal FormulaHandlerUnparsed(FormulaParseRelInfo relInfo)
        {
            mRelInfo = relInfo;
        }

        /// <summary>
        /// Sparkline and SparklineGroup set OwnerType before resetting to defaults. Any owner kind
        /// not listed returns false and leaves mRelInfo untouched.
        /// </summary>
        public override bool Start(FormulaOwnerType ot)
        {
            switch (ot)
            {
                case FormulaOwnerType.Cell:
                    mRelInfo.ResetForCell();
                    break;
                case FormulaOwnerType.Name:
                    mRelInfo.ResetForName();
                    break;
                case FormulaOwnerType.Chart:
                    mRelInfo.ResetForChart();
                    break;
                case FormulaOwnerType.Shape:
                    mRelInfo.ResetForShape();
                    break;
                case FormulaOwnerType.FormatCondition:
                    mRelInfo.ResetForFormatCondition();
                    break;
                case FormulaOwnerType.Validation:
                    mRelInfo.ResetForValidation();
                    break;
                case FormulaOwnerType.PivotCache:
                    mRelInfo.ResetForPivotCache();
                    break;
                case FormulaOwnerType.PivotSource:
                    mRelInfo.ResetForPivotSource();
                    break;
                case FormulaOwnerType.PivotItem:
                    mRelInfo.ResetForPivotItem();
                    break;
                case FormulaOwnerType.ListColumn:
                    mRelInfo.ResetForListColumn();
                    break;
                case FormulaOwnerType.Sparkline:
                    mRelInfo.OwnerType = FormulaOwnerType.Sparkline;
                    mRelInfo.ResetToDefault();
                    break;
                case FormulaOwnerType.SparklineGroup:
                    mRelInfo.OwnerType = FormulaOwnerType.SparklineGroup;
                    mRelInfo.ResetToDefault();
                    break;
                default:
                    return false;
            }

            return true;
        }

        public override bool Process(byte[] data, int startPos, int endPos)
        {
            var formulaToBeParsed = FormulaNodeStringUtil.ToUnparsedFormula(data);
            // True here means fallback: it stays true unless text was extracted and Parse returned
            // non-null bytes.
            var parsed = true;
            if (formulaToBeParsed != null)
            {
                // The returned relInfo replaces the field, so later Start calls and ProcessRelInfo
                // use it.
                mRelInfo = FormulaNodeStringUtil.BuildParserForUnparsed(data, mRelInfo);
                mResult = mRelInfo.Parse(formulaToBeParsed);
                if (mResult != null)
                {
                    parsed = false;
                }
            }
            if (parsed)
            {
                if (mErrorData == null)
                {
                    mErrorData = mRelInfo.NodeToBin(FormulaNodeError.RefInstance, null, false);
                }

                mResult = mErrorData;
            }

            // Returns true whether parsing succeeded or the error encoding was used.
            return true;
        }

        public override byte[] Result => mResult;

        public override bool NeedBaseInfo => true;

        public override FormulaBaseRelInfo ProcessRelInfo => mRelInfo;
    }
}
