internal abstract partial class Operator : ElementBase
{
    /// <summary>
    /// Enumeration of operator sets. The three composite instances pass an operand array to the
    /// constructor, then call eeai and cast its result back to OperatorSet. If that cast fails,
    /// type initialization throws.
    /// </summary>
    public sealed class OperatorSet : EnumerationBase, ryo, IArgumentSource, IMarkable
    {
        // static array used to store the entry names.
        private static readonly string[] EntryNames = new string[]
        {
            clm.aull(-530981057),
            clm.aull(-530980986),
            clm.aull(-530981767),
            clm.aull(-530981807),
            clm.aull(-530981810),
            clm.aull(-530981845),
            clm.aull(-530981880),
            clm.aull(-530980937),
            clm.aull(-530980874)
        };

        /// <summary>
        /// Built from a name alone, with no operands and no eeai call, as Plain is.
        /// </summary>
        public static readonly OperatorSet Empty = new OperatorSet(clm.aull(-531174434));

        #region internal
        /// <summary>
        /// Referencing GroupingOperator.Secondary here makes that nested type initialize before
        /// this field is assigned.
        /// </summary>
        public static readonly OperatorSet Grouped = (OperatorSet)new OperatorSet(
            clm.aull(-530981636),
            new ryp[] { GroupingOperator.Secondary }).eeai();

        public static readonly OperatorSet Delimited = (OperatorSet)new OperatorSet(
            clm.aull(-530981651),
            new ryp[] { DelimiterOperator.Secondary }).eeai();

        /// <summary>
        /// Paired uses DelimiterOperator.Primary, while Delimited uses Secondary.
        /// </summary>
        public static readonly OperatorSet Paired = (OperatorSet)new OperatorSet(
            clm.aull(-530981696),
            new ryp[] { DelimiterOperator.Primary }).eeai();

        public static readonly OperatorSet Plain = new OperatorSet(clm.aull(-530981710));
        #endregion

        /// <summary>
        /// Appends the given entries and returns this instance.
        /// </summary>
        /// <param name="entries"></param>
        /// <returns></returns>
        public OperatorSet WithOperands(ryp[] entries)
        {
            // Same chaining pattern as GrammarRule.WithParts: entries go to eeah, then this is
            // returned.
            eeah(entries);

            return this;
        }
    }
}
