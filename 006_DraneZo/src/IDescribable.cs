/// <summary>
/// Supplies a string description of the implementing object.
/// </summary>
internal interface IDescribable {
    string GetDescription();
}
