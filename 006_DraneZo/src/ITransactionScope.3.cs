/// <summary>
/// Transaction-style contract with Begin, Commit, Rollback and Flush methods.
/// </summary>
internal interface ITransactionScope
{
    void Begin();
    void Commit();
    void Rollback();
    void Flush();
}
