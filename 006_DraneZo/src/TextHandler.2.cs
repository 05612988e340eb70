/// <summary>
/// Callback receiving a single string of text.
/// </summary>
internal delegate void TextHandler(string text);
