internal static class BorderHelpers
{
    private enum BorderSettingKind : byte
    {
        None,
        Width,
        Style,
        Color
    }

    private struct BorderSetting
    {
        private readonly BorderSettingKind kind;

        private readonly ValueMode width;

        private readonly KindValue style;

        private readonly CssColor color;

        public BorderSetting(ValueMode widthValue)
        {
            width = widthValue;
            kind = BorderSettingKind.Width;
            style = KindValue.Unknown;
            color = CssColor.CurrentColorInstance;
        }

        public BorderSetting(KindValue styleValue)
        {
            style = styleValue;
            kind = BorderSettingKind.Style;
            width = ValueMode.Default;
            color = CssColor.CurrentColorInstance;
        }

        public BorderSetting(CssColor colorValue)
        {
            color = colorValue;
            kind = BorderSettingKind.Color;
            style = KindValue.Unknown;
            width = ValueMode.Default;
        }
    }
}
