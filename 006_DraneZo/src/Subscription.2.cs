/*
 * Read-only value that pairs a ProcessResult with the handlers that attach and detach it, and it
 * supports deconstruction such as var (owner, add, remove) = subscription. Because it is a struct,
 * default(Subscription) holds null in all three fields.
 */
using System;

internal struct Subscription
{
    private readonly ProcessResult owner;
    private readonly Action<ProcessResult> addHandler;
    private readonly Action<ProcessResult> removeHandler;

    public Subscription(ProcessResult owner, Action<ProcessResult> addHandler, Action<ProcessResult> removeHandler)
    {
        this.owner = owner;
        this.addHandler = addHandler;
        this.removeHandler = removeHandler;
    }

    public ProcessResult GetOwner() => owner;

    public Action<ProcessResult> GetAddHandler() => addHandler;

    public Action<ProcessResult> GetRemoveHandler() => removeHandler;

    public void Deconstruct(out ProcessResult result, out Action<ProcessResult> add, out Action<ProcessResult> remove)
    {
        result = GetOwner();
        add = GetAddHandler();
        remove = GetRemoveHandler();
    }
}
