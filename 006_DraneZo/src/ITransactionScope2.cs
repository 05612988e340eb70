/// <summary>
/// Transaction scope with a state query, begin, commit and an active flag.
/// </summary>
internal interface ITransactionScope2
{
    TransactionState GetState();
    void Begin();
    void Commit();
    void SetActive(bool active);
}
