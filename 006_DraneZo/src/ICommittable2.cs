/// <summary>
/// Contract with one parameterless Commit method that returns nothing.
/// </summary>
internal interface ICommittable2
{
    void Commit();
}
