/// <summary>
/// Returns a bool verdict for an oke item.
/// </summary>
internal interface IValidator
{
    bool Validate(oke item);
}
