/// <summary>
/// Declares a disposable reader that returns its text as one string.
/// </summary>
internal interface ITextReader : IResolvedType, System.IDisposable {
    string GetText();
}
