internal sealed partial class Grammar : ElementBase, IDescribable, IAnnotatable, IMarkable, IMetadataHolder, IBuildable
{
    /// <summary>
    /// Enumeration with two static instances, First and Second, each built from a clm.aull string.
    /// </summary>
    public sealed class GrammarMarker : EnumerationBase
    {
        /// <summary>
        /// The field is not readonly, so other code may replace it.
        /// </summary>
        public static GrammarMarker First = new GrammarMarker(
            clm.aull(-530990959));

        public static GrammarMarker Second = new GrammarMarker(
            clm.aull(-530990973));
    }
}
