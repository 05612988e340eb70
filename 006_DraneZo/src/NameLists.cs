/// <summary>
/// Holds two name lists and a resolved flag for other code to read and replace.
/// </summary>
internal sealed class NameLists {
    private ChainBuilder2 firstChain;
    private ChainBuilder2 secondChain;
    private ChainBuilder2 thirdChain;
    private System.Collections.Generic.List<string> firstNames;
    private System.Collections.Generic.List<string> secondNames;
    private bool isResolved;

    /// <summary>
    /// Returns the stored list itself, so a caller's changes show up here; SetFirstNames likewise
    /// keeps the caller's list rather than copying it.
    /// </summary>
    internal System.Collections.Generic.List<string> GetFirstNames() {
        return firstNames;
    }

    internal void SetFirstNames(System.Collections.Generic.List<string> a) {
        firstNames = a;
    }

    internal System.Collections.Generic.List<string> GetSecondNames() {
        return secondNames;
    }

    internal void SetSecondNames(System.Collections.Generic.List<string> a) {
        secondNames = a;
    }

    internal bool GetIsResolved() {
        return isResolved;
    }

    internal void SetIsResolved(bool a) {
        isResolved = a;
    }
}
