/// <summary>
/// Merges an array of tokens into one result using a separator token.
/// </summary>
internal interface ISequenceMerger
{
    yvg Merge(Token[] tokens, Token separator);
}
