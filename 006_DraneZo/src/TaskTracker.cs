/*
 * Runs asynchronous work with at most four items running at once, and can hold some items until a
 * start gate opens. Start wraps each item in RunAsync and records its task. DrainAsync opens the
 * gate and awaits every recorded task, while Shutdown first cancels the linked source and the
 * gate. One failing item cancels the shared source, so items still queued give up.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

internal sealed class TaskTracker
{
    private readonly CancellationTokenSource cancellation;
    private CancellationToken callerToken;
    /// <summary>
    /// DrainAsync completes this gate and Shutdown cancels it; a canceled gate makes waiting items
    /// fail before they reach the throttle.
    /// </summary>
    private readonly TaskCompletionSource<bool> startGate = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly List<Task> tasks = new List<Task>();
    private readonly SemaphoreSlim throttle = new SemaphoreSlim(4);

    internal CancellationToken GetCallerToken() { return this.callerToken; }
    private void SetCallerToken(CancellationToken token) { this.callerToken = token; }

    public TaskTracker(CancellationToken token)
    {
        this.SetCallerToken(token);
        // Because this source is linked, a cancel from the caller also stops queued items, while
        // cancelling it here leaves the caller's token untouched.
        this.cancellation = CancellationTokenSource.CreateLinkedTokenSource(token);
    }

    public Task Start(Func<CancellationToken, Task> work)
    {
        return this.Start(work, false);
    }

    public Task Start(Func<CancellationToken, Task> work, bool waitForStop)
    {
        var task = Task.Run(() => this.RunAsync(work, waitForStop));
        this.tasks.Add(task);
        return task;
    }

    public void Track(Task task)
        { this.tasks.Add(task); }

    public async Task DrainAsync()
    {
        this.startGate.TrySetResult(true);
        try
        {
            await Task.WhenAll(this.tasks).ConfigureAwait(false);
        }
        finally
        {
            this.cancellation.Dispose();
        }
	}

    public Task Shutdown()
    {
        this.cancellation.Cancel();
        this.startGate.TrySetCanceled();
        // The continuation runs whether the tasks succeed, fail or are canceled.
        return Task.WhenAll(this.tasks).ContinueWith(OnAllCompleted, CancellationToken.None,
            TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
    }

    private async Task RunAsync(Func<CancellationToken, Task> work, bool waitForStop)
    {
        if (waitForStop)
        {
            await this.startGate.Task.ConfigureAwait(false);
        }

        // A cancel during this wait throws before the try block, so no slot is released that was
        // never taken.
        await this.throttle.WaitAsync(this.cancellation.Token).ConfigureAwait(false);

        try
        {
            this.cancellation.Token.ThrowIfCancellationRequested();

            // Work receives the caller's token, not the linked one.
            await work(this.GetCallerToken()).ConfigureAwait(false);
        }
        catch (Exception)
        {
            // Cancels the shared source, so items still waiting for a slot throw instead of
            // running.
            this.cancellation.Cancel();
            throw;
        }
        finally
        {
            this.throttle.Release();
            }
    }

    public static Task WaitForReadyAsync(Node4 root, CancellationToken token)
    {
        ISheetReference sheetReference = null;
        Node4 node;
        var pending = new List<Task>();
        for (node = root; node != null; node = NextNode(root, node))
        {
            sheetReference = node as ISheetReference;

            if (sheetReference == null)
                continue;

            if (!(sheetReference.Sheet is ResolvedResource resource))
                continue;

            if (resource.IsReady)
                continue;

            var ready = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Each unready resource gets a callback that completes its own completion source.
            resource.OnReady = () => ready.TrySetResult(true);
            pending.Add(ready.Task);
        }

        if (pending.Count == 0)
            return Task.FromResult(true);

        return WaitAllAsync(pending, token);
    }

    private static async Task WaitAllAsync(List<Task> pending, CancellationToken token)
    {
        var all = Task.WhenAll(pending);
        if (token.CanBeCanceled)
        {
            var tcsCancel = new TaskCompletionSource<bool>();
            using var _ = token.Register(() => tcsCancel.TrySetCanceled());
            // Awaiting the winner rethrows its outcome: cancellation if the token fired first,
            // otherwise any failure from the pending tasks.
            var winner = await Task.WhenAny(all, tcsCancel.Task).ConfigureAwait(false);
            await winner.ConfigureAwait(false);
        }
        else
        {
            await all.ConfigureAwait(false);
        }
    }

    /// Returns the next node of a depth-first traversal, or null when back at the top node.
    private static Node4 NextNode(Node4 root, Node4 node)
    {
        if (node.FirstChild != null)
            return node.FirstChild;
        // Climbing stops at root, so root's siblings are never visited. For example, a root with
        // one leaf child yields root, then the child, then null.
        while (node != root)
        {
            if (node.NextSibling != null)
                return node.NextSibling;
            node = node.ParentNode;
        }
        return null;
    }

    private void OnAllCompleted(Task completed)
    {
        // Reading Exception marks a fault as observed, so it is not reported as unobserved.
        GC.KeepAlive(completed.Exception);
        this.cancellation.Dispose();
        }
    }
