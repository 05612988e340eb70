/// <summary>
/// Declares Commit and Rollback as its two completion operations.
/// </summary>
internal interface ITransaction
{
    void Commit();

    void Rollback();
}
