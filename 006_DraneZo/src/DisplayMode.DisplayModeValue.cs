internal sealed partial class DisplayMode : ElementBase, IDescribable, IAnnotatable, IMarkable, IMetadataHolder, IBuildable {
    public sealed partial class DisplayModeValue : EnumerationBase {
        /// <summary>
        /// Both modes are built from StringTable names when DisplayModeValue is first initialized,
        /// ModeOne before ModeTwo.
        /// </summary>
        public static DisplayMode.DisplayModeValue ModeOne = new DisplayMode.DisplayModeValue(StringTable.Get(-530985289));
        public static DisplayMode.DisplayModeValue ModeTwo = new DisplayMode.DisplayModeValue(StringTable.Get(-530985328));
    }
}
