/// <summary>
/// Single Validate call returning whether the object passes.
/// </summary>
interface IValidatable {
    bool Validate();
}
