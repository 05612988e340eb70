/*
 * Defines shared SeverityLevel and LanguageTag instances whose names come from
 * ResourceLookup.GetString by numeric key, so every name is resolved when the static fields
 * initialize. Most LanguageTag instances are built inline with a true flag. Default and Fallback
 * instead go through factory methods that pass false, attach option name/value pairs, also looked
 * up by key, and then freeze the tag.
 */
using System;
using System.Text;

internal sealed partial class SeverityCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2, IComparable
{
    public sealed partial class SeverityLevel : CodeEnumBase
    {
        #region Fields
        /// <summary>
        /// Initializers run once, in declaration order, the first time the class's statics are
        /// touched; an exception from a lookup here surfaces as a type initialization error.
        /// </summary>
        public static SeverityCatalog.SeverityLevel Info = ((new SeverityLevel(ResourceLookup.GetString(487769625))));
        public static SeverityCatalog.SeverityLevel Warning = ((new SeverityLevel(ResourceLookup.GetString(487783674))));
        public static SeverityCatalog.SeverityLevel Error = ((new SeverityLevel(ResourceLookup.GetString(487783213))));
        public static SeverityCatalog.SeverityLevel Debug = ((new SeverityLevel(ResourceLookup.GetString(487769650))));
        public static SeverityCatalog.SeverityLevel Trace = ((new SeverityLevel(ResourceLookup.GetString(487769633))));
        public static SeverityCatalog.SeverityLevel Verbose = ((new SeverityLevel(ResourceLookup.GetString(487770068))));
        public static SeverityCatalog.SeverityLevel Notice = ((new SeverityLevel(ResourceLookup.GetString(487770062))));
        public static SeverityCatalog.SeverityLevel Alert = ((new SeverityLevel(ResourceLookup.GetString(487783589))));
        public static SeverityCatalog.SeverityLevel Critical = ((new SeverityLevel(ResourceLookup.GetString(487783554))));
        #endregion
    }

    public sealed partial class LanguageTag : CodeEnumBase, SeverityCatalog.ILanguageTagInfo, ILocalizable, IIdentified
    {
        #region Fields
        /// <summary>
        /// These two are built through factory methods because their options must be set before
        /// Freeze is called, which an inline constructor expression cannot do.
        /// </summary>
        public static SeverityCatalog.LanguageTag Default = CreateDefault();
        public static SeverityCatalog.LanguageTag Fallback = CreateFallback();
        /// <summary>
        /// The remaining tags pass true as the second argument, while CreateDefault and
        /// CreateFallback pass false and supply their own options.
        /// </summary>
        public static SeverityCatalog.LanguageTag English = ((new LanguageTag(ResourceLookup.GetString(487769192), true)));
        public static SeverityCatalog.LanguageTag Regional = ((new LanguageTag(ResourceLookup.GetString(487769123), true)));
        public static SeverityCatalog.LanguageTag Extended = ((new LanguageTag(ResourceLookup.GetString(487769588), true)));
        public static SeverityCatalog.LanguageTag Custom = ((new LanguageTag(ResourceLookup.GetString(487769487), true)));
        public static SeverityCatalog.LanguageTag Legacy = ((new LanguageTag(ResourceLookup.GetString(487779730), true)));
        #endregion

        #region Methods
        /// <summary>
        /// Creates the tag with false, sets four option entries, each pairing a looked-up name with
        /// a looked-up value, then calls Freeze last.
        /// </summary>
        private static SeverityCatalog.LanguageTag CreateDefault()
        {
            var localVar_tag = new SeverityCatalog.LanguageTag(ResourceLookup.GetString(487779760), false);
            // The same keys appear in CreateFallback for its first two entries, so a change to
            // either pair affects both tags.
            localVar_tag.SetOptions(new CommandOption[] { new OptionEntry(ResourceLookup.GetString(487769438), new OptionValue(ResourceLookup.GetString(487769456))), new OptionEntry(ResourceLookup.GetString(487769367), new OptionValue(ResourceLookup.GetString(487769352))), new OptionEntry(ResourceLookup.GetString(487769390), new OptionValue(ResourceLookup.GetString(487769793))), new OptionEntry(ResourceLookup.GetString(487769825), new OptionValue(ResourceLookup.GetString(487769755))) });
            localVar_tag.Freeze();
            return localVar_tag;
        }

        /// <summary>
        /// Works like CreateDefault but sets three entries: the first two reuse the same key and
        /// value ids as CreateDefault, and the third uses different ids.
        /// </summary>
        private static SeverityCatalog.LanguageTag CreateFallback()
        {
            var localVar_tag = new SeverityCatalog.LanguageTag(ResourceLookup.GetString(487769786), false);
            localVar_tag.SetOptions(new CommandOption[] { new OptionEntry(ResourceLookup.GetString(487769438), new OptionValue(ResourceLookup.GetString(487769456))), new OptionEntry(ResourceLookup.GetString(487769367), new OptionValue(ResourceLookup.GetString(487769352))), new OptionEntry(ResourceLookup.GetString(487769683), new OptionValue(ResourceLookup.GetString(487769667))) });
            localVar_tag.Freeze();
            return localVar_tag;
        }
        #endregion
    }
}
