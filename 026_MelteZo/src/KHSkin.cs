namespace KHSkins
{
    /// <summary>
    /// The KH windows' look: font and the background colours Skin converts (WPF colour strings).
    /// </summary>
    public static class KHSkin
    {
        public static string FontFamily = "Segoe UI";
        public static double DefaultFontSize = 12;
        public static string bgBodyFill = "#FFF3F5F8";
        public static string bgControlBrushKey = "#FFFFFFFF";
        public static string bgHighlightBrushKey = "#FF3399FF";
    }
}
