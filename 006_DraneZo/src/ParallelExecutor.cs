/*
 * Runs an action over each item of a sequence as jobs made by a JobFactory, one job per item, each
 * created with the cancellation token. All jobs are created first, besw is then called on each in
 * creation order, and the factory's WhenAll over all of them is returned. The token given to the
 * constructor is used when the caller passes none.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class ParallelExecutor
{
    private readonly JobFactory jobFactory;
    private readonly CancellationToken cancellationToken;

    public ParallelExecutor(JobFactory factory, CancellationToken ct)
    {
        this.jobFactory = factory;
        this.cancellationToken = ct;
    }

    public CompletionArgs ForEachParallel<TSource>(IEnumerable<TSource> source, Action<TSource> body)
    {
        return this.ForEachParallel<TSource>(source, body, cancellationToken);
    }

    public CompletionArgs ForEachParallel<TSource>(IEnumerable<TSource> source, Action<TSource> body, CancellationToken ct)
    {
        // Both null checks run before enumeration, so no job is created when either argument is
        // null.
        if (source == null) throw new ArgumentNullException(StringDecoder2.GetString(1580262666));
        if (body == null) throw new ArgumentNullException(StringDecoder2.GetString(1580262687));

        return this.RunAll(source, body, ct);
    }

    private CompletionArgs RunAll<TSource>(IEnumerable<TSource> source, Action<TSource> body, CancellationToken ct)
    {
        var tasks = new List<CompletionArgs>();

        foreach (var item in source)
        {
            // Each lambda captures curItem, the item of its own iteration.
            var curItem = item;

            var task = jobFactory.Create(() => body(curItem), ct);

            tasks.Add(task);
        }

        // The source is fully enumerated before besw is called on any job, and an empty source
        // gives WhenAll an empty array.
        int count = tasks.Count;
        for (int i = 0; i < count; i++)
            tasks[i].besw();

        return this.jobFactory.WhenAll(tasks.ToArray());
    }
}
