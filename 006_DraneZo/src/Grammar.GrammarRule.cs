internal sealed partial class Grammar : ElementBase, IDescribable, IAnnotatable, IMarkable, IMetadataHolder, IBuildable
{
    /// <summary>
    /// Enumeration value that also implements vqp and IArgumentSource. Parts are attached through
    /// eeah, and CreateDefault builds a preset instance with a fixed annotation list.
    /// </summary>
    public sealed class GrammarRule : EnumerationBase, vqp, IArgumentSource, IMarkable
    {
        /// <summary>
        /// Appends the given parts and returns this instance.
        /// </summary>
        /// <param name="options">The parts to append.</param>
        /// <returns>This instance.</returns>
        public GrammarRule WithParts(vqo[] options)
        {
            // The array goes to eeah exactly as given, so handling of null or empty input is left
            // to eeah.
            eeah(options);

            // Returning this lets calls chain: rule.WithParts(a).WithParts(b) passes both arrays
            // to eeah on the same instance.
            return this;
        }

        /// <summary>
        /// Creates the rule with its default entries.
        /// </summary>
        private static GrammarRule CreateDefault()
        {
            // Starts from an empty vqo array and the name key -530989116, which also names one of
            // the NamedValue entries below.
            var e = new GrammarRule(
                clm.aull(-530989116),
                new vqo[0]);

            // Attaches eight annotations in one eeah call: a kto wrapping an hdy, then seven
            // NamedValue entries, each pairing a clm.aull name with a StringValue. They are passed
            // in the order of this array.
            e.eeah(new Annotation[]
            {
                new kto(
                    clm.aull(-530990730),
                    new hdy(
                        clm.aull(-530990737))
                ),
                new NamedValue(
                    clm.aull(-530985749),
                    new StringValue(
                        clm.aull(-530990758))
                ),
                new NamedValue(
                    clm.aull(-530985791),
                    new StringValue(
                        clm.aull(-530990787))
                ),
                new NamedValue(
                    clm.aull(-530990847),
                    new StringValue(
                        clm.aull(-530990603))
                ),
                new NamedValue(
                    clm.aull(-530990634),
                    new StringValue(
                        clm.aull(-530990647))
                ),
                new NamedValue(
                    clm.aull(-530989116),
                    new StringValue(
                        clm.aull(-530990675))
                ),
                new NamedValue(
                    clm.aull(-530992687),
                    new StringValue(
                        clm.aull(-530990707))
                ),
                new NamedValue(
                    clm.aull(-530995631),
                    new StringValue(
                        clm.aull(-530995647))
                ),
            });

            // eeai is called only after every annotation has been attached, so it runs on the
            // complete set.
            e.eeai();
            return e;
        }
    }
}
