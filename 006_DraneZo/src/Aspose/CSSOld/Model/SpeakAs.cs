namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists how content is spoken, Normal at 0 through NoPunctuation at 4.
    /// </summary>
    internal enum SpeakAs
    {
        Normal,
        SpellOut,
        Digits,
        LiteralPunctuation,
        NoPunctuation,
    }
}
