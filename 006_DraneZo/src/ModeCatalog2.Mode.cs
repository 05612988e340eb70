internal sealed partial class ModeCatalog2 : IDescriptor, IBindable, IIdentified, IComparableValue
{
    public sealed partial class Mode : OptionBase
    {
        /// <summary>
        /// Standard shares its resolver argument with Alignment.Right; each mode is a single shared
        /// static instance.
        /// </summary>
        public static Mode Standard = new Mode(StringResolver.cndg(105271429));

        public static Mode Extended = new Mode(StringResolver.cndg(105275390));
    }
}
