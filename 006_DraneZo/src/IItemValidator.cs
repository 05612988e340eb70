/// <summary>
/// Validates an array of items; contravariant in T, so a validator for a base IRangeSource type
/// also serves arrays of a derived type.
/// </summary>
internal interface IItemValidator<in T> where T : IRangeSource {
    void Validate(T[] items);
}
