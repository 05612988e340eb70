/*
 * Abstract visitor whose internal entry points Dispatch, Evaluate and CanSkip forward to protected
 * cores. Subclasses must supply Visit, EvaluateCore and GetChildren. By default nothing is
 * skippable and Priority is Int32.MaxValue.
 */
using System.Collections.Generic;
using System;

internal abstract class ItemVisitor
{
    protected abstract void Visit(CompletionArgs args);
    protected abstract bool EvaluateCore(CompletionArgs args, bool flag);
    protected abstract IEnumerable<CompletionArgs> GetChildren();

    /// <summary>
    /// A shared ThreadedNotifier instance, exposed as the no-op visitor.
    /// </summary>
    public static readonly ItemVisitor NoOp = new ThreadedNotifier();

    internal void Dispatch(CompletionArgs args)
    {
        Visit(args);
    }

    internal bool Evaluate(CompletionArgs args, bool flag)
    {
        return EvaluateCore(args, flag);
    }

    internal bool CanSkip(CompletionArgs args)
    {
        return CanSkipCore(args);
    }

    protected bool IsMarked(CompletionArgs args)
    {
        return args.IsMarked();
    }

    protected virtual bool CanSkipCore(CompletionArgs args)
    {
        return false;
    }

    public virtual int Priority()
    {
        return Int32.MaxValue;
    }
}
