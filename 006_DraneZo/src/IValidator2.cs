/// <summary>
/// Validates an item whose type is constrained to xxn, returning pass or fail.
/// </summary>
internal interface IValidator2<T> where T : xxn
{
    bool Validate(T item);
}
