/// <summary>
/// Creates a result handle for a given draw element.
/// </summary>
interface IResultFactory {
    ResultHandle Create(DrawElement element);
}
