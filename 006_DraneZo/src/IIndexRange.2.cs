/// <summary>
/// Measurable range marked by integer start and end indices.
/// </summary>
internal interface IIndexRange : IMeasurable {
    int Start();
    int End();
}
