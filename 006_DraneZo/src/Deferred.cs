/*
 * Holds the result of a computation run through the Completion base class. ExecuteCore runs the
 * stored Callback, either with no arguments or with State, and writes its return into Value.
 * GetResult blocks until completion, rethrows through ThrowIfExceptional when the run did not
 * finish normally, and otherwise returns Value. Peek reads Value without waiting. The ContinueWith
 * overloads all forward to ContinueWithCore, using CancellationToken.None and ContinueOption.None
 * wherever an argument is not given.
 */
using System;
using System.Threading;

internal class Deferred<TResult> : Completion
{
    /// <summary>
    /// Starts as the constructor's value and is overwritten only when ExecuteCore finds a matching
    /// callback, so Peek may return this initial value.
    /// </summary>
    internal TResult Value;

    internal Deferred(int options, TResult value) : base(options)
    {
        this.Value = value;
    }

    protected override void ExecuteCore()
    {
        // The callback is tested against both delegate shapes in turn; if it matches neither,
        // Value keeps its constructor value.
        Func<TResult> function = ((object) this.Callback as Func<TResult>);
        if (function != null)
        {
            this.Value = function();
        }

        Func<object, TResult> stateFunction = ((object) this.Callback as Func<object, TResult>);
        if (stateFunction != null)
        {
            this.Value = stateFunction(this.State);
        }
    }

    internal TResult GetResult()
    {
        return this.GetResultCore();
    }

    internal TResult Peek()
    {
        return this.Value;
    }

    private TResult GetResultCore()
    {
        if (!base.IsCompleted)
        {
            // A timeout of -1 means waiting with no limit, so this call returns only once the work
            // has finished.
            this.Wait(-1, CancellationToken.None);
        }

        if (!this.IsRanToCompletion())
        {
            this.ThrowIfExceptional(true);
        }

        return this.Value;
    }

    public Completion ContinueWith(Action<Deferred<TResult>> continuation)
    {
        Completion completion = this.ContinueWithCore<TResult>(continuation, CancellationToken.None, ContinueOption.None);
        return completion;
    }

    public Completion ContinueWith(Action<Deferred<TResult>> continuation, ContinueOption option)
    {
        Completion completion = this.ContinueWithCore<TResult>(continuation, CancellationToken.None, option);
        return completion;
    }

    public Completion ContinueWith(Action<Deferred<TResult>> continuation, CancellationToken token)
    {
        Completion completion = this.ContinueWithCore<TResult>(continuation, token, ContinueOption.None);
        return completion;
    }

    public Completion ContinueWith(Action<Deferred<TResult>> continuation, CancellationToken token, ContinueOption option)
    {
        Completion completion = this.ContinueWithCore<TResult>(continuation, token, option);
        return completion;
    }

    private string DescribeValue()
    {
        // When the result did not run to completion, a fixed text from the string table stands in
        // for the value.
        if (!this.IsRanToCompletion())
        {
            return StringTable5.Lookup(-845072100);
        }

        TResult value = this.Value;

        return value.ToString();
    }
}
