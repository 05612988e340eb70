/// <summary>
/// Validates one item of a constrained type and returns pass or fail.
/// </summary>
internal interface IValidator<T> where T : cab {
    bool Validate(T item);
}
