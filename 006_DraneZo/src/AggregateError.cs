/// <summary>
/// An exception that carries a list of inner exceptions, wrapped in a read-only collection and
/// returned by GetInnerErrors. Both constructors store that list through SetInnerErrors, and the
/// second also passes a message to the base exception.
/// </summary>
internal sealed class AggregateError : System.Exception {
    private System.Collections.ObjectModel.ReadOnlyCollection<System.Exception> innerErrors;
    public AggregateError(System.Collections.Generic.IList<System.Exception> innerExceptions) {
        // ReadOnlyCollection wraps the caller's list without copying it, so later changes to that
        // list show through, and a null list throws ArgumentNullException.
        SetInnerErrors(new System.Collections.ObjectModel.ReadOnlyCollection<System.Exception>(innerExceptions));
    }
    public AggregateError(System.Collections.Generic.IList<System.Exception> innerExceptions, string message) : base(message) {
        SetInnerErrors(new System.Collections.ObjectModel.ReadOnlyCollection<System.Exception>(innerExceptions));
    }
    internal System.Collections.ObjectModel.ReadOnlyCollection<System.Exception> GetInnerErrors() {
        return innerErrors;
    }
    private void SetInnerErrors(System.Collections.ObjectModel.ReadOnlyCollection<System.Exception> result) {
        innerErrors = result;
    }
}
