/// <summary>
/// Contract for objects that can return a text description of themselves.
/// </summary>
internal interface IDescribable {
    string GetDescription();
}
