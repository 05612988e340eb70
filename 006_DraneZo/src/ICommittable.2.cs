/// <summary>
/// Declares a single Commit operation for objects that apply pending changes.
/// </summary>
internal interface ICommittable
{
    void Commit();
}
