/// <summary>
/// Validates an item of a type T that must implement IDisplayLabels.
/// </summary>
internal interface IValidator<T> where T : IDisplayLabels
{
    bool Validate(T item);
}
