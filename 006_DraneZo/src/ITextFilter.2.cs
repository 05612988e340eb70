/// <summary>
/// Maps one string to another through a single Filter call.
/// </summary>
internal interface ITextFilter {
    string Filter(string text);
}
