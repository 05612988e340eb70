/// <summary>
/// Updates the state's bcri target from the context token: its color when present, otherwise its
/// index.
/// </summary>
internal sealed class StateRefresher : GuardedOperation {
    protected override void Execute() {
        ResultToken token = GetContext() as ResultToken;
        if (token.HasColor()) {
            GetState().bcri().gqzs(token.GetColor());
        } else {
            GetState().bcri().gqzh(token.GetIndex());
        }
    }
}
