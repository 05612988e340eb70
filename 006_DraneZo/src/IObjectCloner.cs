/// <summary>
/// Minimal cloning contract that returns its clone typed as object.
/// </summary>
internal interface IObjectCloner
{
    object Clone();
}
