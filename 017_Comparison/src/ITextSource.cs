/// <summary>
/// A comparable, enumerable composite that returns its text as one string.
/// </summary>
internal interface ITextSource : IComposite, IComparable, System.Collections.IEnumerable
{
    string GetText();
}
