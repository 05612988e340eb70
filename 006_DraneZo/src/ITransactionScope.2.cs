/// <summary>
/// Brackets work between a Begin call and a matching End call.
/// </summary>
internal interface ITransactionScope {
    void Begin();
    void End();
}
