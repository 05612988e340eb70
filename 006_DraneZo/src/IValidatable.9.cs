/// <summary>
/// Reports validity, read-only state and a collection of errors.
/// </summary>
interface IValidatable
{
    bool IsValid();
    bool IsReadOnly();
    IDomCollection GetErrors();
}
