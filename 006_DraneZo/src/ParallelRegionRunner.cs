/*
 * Runs work over integer ranges and rectangles in parallel, and after the work ends it rethrows
 * cancellation as an exception. Rectangles are split by row: rows run in parallel, and each row
 * runs its columns in order on one thread. The task-based method starts one task per index and
 * waits for all of them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal sealed class ParallelRegionRunner : LoopBase
{
    public void ForEachInRectangle(Rectangle area, Action<int, int> body, CancellationToken cancellationToken)
    {
        // Top is inclusive and Bottom exclusive, so a rectangle at Y 10 with height 3 runs rows
        // 10, 11 and 12.
        this.ForEachInRange(area.Top, area.Bottom, (int y) =>
        {
            for (int x = area.Left; x < area.Right; x++)
                body(x, y);
        }, cancellationToken);
    }

    public void ForEachInRange(int start, int end, Action<int> body, CancellationToken cancellationToken)
    {
        Parallel.For(start, end, new ParallelOptions { CancellationToken = cancellationToken }, body);
        // Parallel.For stops starting new iterations once the token is cancelled; this check still
        // throws if cancellation arrived after the loop finished.
        cancellationToken.ThrowIfCancellationRequested();
    }

    public void RunTasksInRange(int start, int end, int top, int bottom, Action<int> body, CancellationToken cancellationToken)
    {
        Action<object> invoke;
        // Each index is boxed as the task's state, so every task sees its own value rather than
        // the shared loop variable.
        invoke = (state) => { body((int)state); };

        cancellationToken.ThrowIfCancellationRequested();
        Task task;
        TaskFactory factory = new TaskFactory();
        List<Task> tasks = new List<Task>();
        for (int index = start; index < end; index++)
        {
            task = factory.StartNew(invoke, index, cancellationToken);
            tasks.Add(task);
        }
        // This blocks until every started task has ended; a faulted or cancelled task makes
        // WaitAll throw an AggregateException.
        Task.WaitAll(tasks.ToArray());
        cancellationToken.ThrowIfCancellationRequested();
    }
}
