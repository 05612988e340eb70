/// <summary>
/// Transaction with begin, commit and rollback plus suspend and resume, all parameterless and
/// without return values.
/// </summary>
internal interface ITransaction2
{
    void Begin();
    void Commit();
    void Rollback();
    void Suspend();
    void Resume();
}
