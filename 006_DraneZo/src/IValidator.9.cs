/// <summary>
/// Validates an item of an IStringPair type, returning true or false.
/// </summary>
internal interface IValidator<T> where T : IStringPair {
  bool Validate(T item);
}
