namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Chooses punctuation speech: Code at 0 or None at 1.
    /// </summary>
    internal enum SpeakPunctuation
    {
        Code,
        None,
    }
}
