internal sealed partial class AlignmentCatalog : IDescriptor, IBindable, IIdentified, IComparableValue
{
    public sealed partial class Alignment : OptionBase
    {
        /// <summary>
        /// Left and Right are shared static instances; Left's resolver argument matches
        /// KeyboardLayout.Preset5's, and Right's matches Mode.Standard's.
        /// </summary>
        public static Alignment Left = new Alignment(StringResolver.cndg(105271478));

        public static Alignment Right = new Alignment(StringResolver.cndg(105271429));
    }
}
