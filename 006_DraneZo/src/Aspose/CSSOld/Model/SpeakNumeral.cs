namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Chooses how numerals are spoken: Digits at 0, Continuous at 1.
    /// </summary>
    internal enum SpeakNumeral
    {
        Digits,
        Continuous,
    }
}
