/*
 * Maps one string, passed in as decrypted, to another string.
 */
#pragma warning disable

internal interface ITextTransformer3
{
    string Transform(string decrypted);
}
