internal sealed partial class SizeCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified, IEnumerable2
{
    public sealed class SizeKind : CodeEnumBase
    {
        #region Constructors
        /// <summary>
        /// Starts with an empty option array; when named is true it replaces that array with one
        /// g28 entry, and Freeze is called in both cases, after any options are set.
        /// </summary>
        private SizeKind(string name, bool named = true) : base(name, new CommandOption[0])
        {
            if (named == true)
            {
                this.SetOptions(new CommandOption[] { new OptionEntry("g28", new OptionValue("PixelsArea")) });
            }

            this.Freeze();
        }
        #endregion

        #region Fields
        /// <summary>
        /// Small and Compact pass false, so they carry no options; Medium, Large and ExtraLarge
        /// each get the single g28 entry.
        /// </summary>
        public static SizeCatalog.SizeKind Small = ((new SizeKind("a400c", false)));
        public static SizeCatalog.SizeKind Medium = ((new SizeKind("Grayscale-2-Comp", true)));
        public static SizeCatalog.SizeKind Large = ((new SizeKind("BwImage-comp-2", true)));
        public static SizeCatalog.SizeKind ExtraLarge = ((new SizeKind("Grayscale-Comp8b", true)));
        public static SizeCatalog.SizeKind Compact = ((new SizeKind("a300bw", false)));
        #endregion
    }
}
