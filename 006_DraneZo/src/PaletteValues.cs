/// <summary>
/// Palette's nested static class holds three shared read-only wgt instances, each constructed once
/// from a clm.aull string.
/// </summary>
internal sealed class Palette
{
    internal static class PaletteValues
    {
        public static readonly wgt First = new wgt(clm.aull(-532498332));

        public static readonly wgt Second = new wgt(clm.aull(-532498368));

        public static readonly wgt Third = new wgt(clm.aull(-532498372));
    }
}
