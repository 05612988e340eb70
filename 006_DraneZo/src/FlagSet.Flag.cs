internal abstract partial class FlagSet : ElementBase {
    public sealed partial class Flag : EnumerationBase {
        /// <summary>
        /// Five flags, created in declaration order when Flag is first initialized.
        /// </summary>
        public static FlagSet.Flag Flag1 = new FlagSet.Flag(StringTable.Get(-530981007));
        public static FlagSet.Flag Flag2 = new FlagSet.Flag(StringTable.Get(-530981018));
        /// <summary>
        /// EmptyFlag shares its StringTable key with ErrorKind's KindDelta and the other Empty
        /// values.
        /// </summary>
        public static FlagSet.Flag EmptyFlag = new FlagSet.Flag(StringTable.Get(-530983656));
        public static FlagSet.Flag Flag4 = new FlagSet.Flag(StringTable.Get(-530981031));
        public static FlagSet.Flag Flag5 = new FlagSet.Flag(StringTable.Get(-530981043));
    }
}
