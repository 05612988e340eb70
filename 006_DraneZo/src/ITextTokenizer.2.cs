/// <summary>
/// Reads text, maps characters, and exposes the text as lines and as a char buffer.
/// </summary>
internal interface ITextTokenizer { string ReadText(); char MapChar(char c); string[] GetLines(); char[] GetCharBuffer(); }
