/// <summary>
/// Declares one method that turns a string into a single char.
/// </summary>
internal interface ICharDecoder
{
    char DecodeFirstChar(string text);
}
