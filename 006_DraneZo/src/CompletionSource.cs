/*
 * Wraps one Completion and lets callers finish it with an exception, a cancellation or a plain
 * result.
 */
using System;
using System.Threading;

internal sealed class CompletionSource {
    private readonly Completion completion;

    public CompletionSource() {
        this.completion = new Completion();
    }

    internal Completion GetCompletion() {
        return this.completion;
    }

    /// <summary>
    /// Each of the three finishing methods throws InvalidOperationException when the completion is
    /// already completed, then records its outcome and calls byfg only if IsCompleted is still
    /// false afterwards, so a second attempt to finish is refused up front.
    /// </summary>
    public void SetException(System.Exception exception) {
        if (this.completion.IsCompleted) {
            throw new System.InvalidOperationException(StringTable5.Lookup(-845072018));
        }

        this.completion.byfs(exception);
        if (!completion.IsCompleted) {
            completion.byfg();
        }
    }

    public void Cancel() {
        this.Cancel(CancellationToken.None);
    }

    public void Cancel(System.Threading.CancellationToken token) {
        if (this.completion.IsCompleted) {
            throw new System.InvalidOperationException(StringTable5.Lookup(-845072018));
        }

        // The cancellation is recorded with the given token and a null second argument.
        this.completion.byfp(token, null);
        if (!completion.IsCompleted) {
            completion.byfg();
        }
    }

    public void SetResult() {
        if (this.completion.IsCompleted) {
            throw new System.InvalidOperationException(StringTable5.Lookup(-845072018));
        }

        this.completion.byfi();
        if (!completion.IsCompleted) {
            completion.byfg();
        }
    }
}
