/// <summary>
/// Input source extended with a GetText method that returns a string.
/// </summary>
internal interface IReadableText : IInputSource
{
    string GetText();
}
