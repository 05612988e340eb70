internal sealed partial class StyleCatalog : IStatusCarrier, IKindProvider, IDescribed, IIdentified
{
    public sealed partial class StyleSet : CodeEnumBase, StyleCatalog.IStyleInfo, ILocalizable, IIdentified
    {
        #region Fields
        /// <summary>
        /// Plain attaches one option through WithOption before Freeze, while Bold and Italic freeze
        /// with no options; the cast is needed because Freeze does not return StyleSet statically.
        /// </summary>
        public readonly static StyleCatalog.StyleSet Plain = (StyleCatalog.StyleSet)new StyleSet("ID11478_INFORMATION_FIELD_TYPE_NO_LABEL").WithOption(new OptionEntry("NoLabel1_source", new OptionValue("InformationFieldTypeNoLabel"))).Freeze();
        public readonly static StyleCatalog.StyleSet Bold = (StyleCatalog.StyleSet)new StyleSet("ID11478_INFORMATION_FIELD_TYPE_YEAR10").Freeze();
        public readonly static StyleCatalog.StyleSet Italic = (StyleCatalog.StyleSet)new StyleSet("ID11478_INFORMATION_FIELD_TYPE_TIME").Freeze();
        #endregion
    }
}
