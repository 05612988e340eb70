/// <summary>
/// Returns the paragraph styles as an hke array and the character styles as an ahy array.
/// </summary>
internal interface IStyleProvider
{
    hke[] GetParagraphStyles();
    ahy[] GetCharacterStyles();
}
