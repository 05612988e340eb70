/// <summary>
/// The constructor creates a state pair of (false, −1) and stores the owner and document while a
/// Locks.Scope scope is held. Advance returns false once the second slot of the state is zero.
/// Otherwise it decrements that slot and defers to the subclass's TryAdvance, so starting from −1
/// the count moves further from zero. Dispose does nothing unless it is overridden.
/// </summary>
internal abstract class ScopedIterator<T0> : System.IDisposable
{
    private DisposableBase2 owner;

    private DomDocument document;

    private readonly Pair2<bool, int> state;

    public abstract T0 GetCurrent();

    protected abstract bool TryAdvance();

    protected ScopedIterator(DisposableBase2 owner, DomDocument document, IPrintSession session)
    {
        state = new Pair2<bool, int>(false, -1);
        using (Locks.Scope.Enter(owner, document, state))
        {
            this.owner = owner;
            this.document = document;
        }
    }

    public virtual void Dispose()
    {
    }

    public bool Advance()
    {
        if (state.GetSecond() == 0)
        {
            return false;
        }
        int remaining = state.GetSecond();
        state.SetSecond(remaining - 1);
        return TryAdvance();
    }
}
