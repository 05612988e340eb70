/*
 * Drives one CompletionArgs instance, created with the wrapper, into a final state: an exception,
 * a cancellation or plain completion. Each setter throws InvalidOperationException once the
 * instance reports IsCompleted, so only the first finishing call succeeds.
 */
using System;
using System.Threading;

internal sealed class CompletionWrapper
{
    private readonly CompletionArgs completion;

    public CompletionWrapper()
    {
        completion = new CompletionArgs();
    }

    internal CompletionArgs GetCompletion()
    {
        return completion;
    }

    public void SetException(Exception exception)
    {
        // The guard runs before any change, so a second finishing call leaves the first outcome
        // untouched.
        if (completion.IsCompleted)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580262553));
        }

        completion.beud(exception);
        // Checking IsCompleted again means betr runs only when the preceding call did not already
        // finish the instance.
        if (!completion.IsCompleted)
        {
            completion.betr();
        }
    }

    public void SetCanceled()
    {
        // Delegates to the token overload with CancellationToken.None.
        SetCanceled(CancellationToken.None);
    }

    public void SetCanceled(CancellationToken cancellationToken)
    {
        if (completion.IsCompleted)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580262553));
        }

        completion.beua(cancellationToken, null);
        if (!completion.IsCompleted)
        {
            completion.betr();
        }
    }

    public void Complete()
    {
        if (completion.IsCompleted)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580262553));
        }

        completion.bett();
        if (!completion.IsCompleted)
        {
            completion.betr();
        }
    }
}
