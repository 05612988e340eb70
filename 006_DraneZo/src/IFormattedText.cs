/// <summary>
/// Pairs a text string with its format, each of which can be read and replaced, on top of a text
/// container.
/// </summary>
internal interface IFormattedText : ITextContainer
{
string GetText();
void SetText(string value);
TextFormat GetFormat();
void SetFormat(TextFormat value);
} // END interface
