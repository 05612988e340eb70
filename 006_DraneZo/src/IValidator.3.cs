/// <summary>
/// Validates an item whose type implements INamedValue and returns pass or fail.
/// </summary>
internal interface IValidator<T> where T : INamedValue
{
    bool Validate(T item);
}
