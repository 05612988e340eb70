/*
 * Runs a chain of stages, each on its own worker threads. SetFirstStage must be called before
 * Execute, and AddStage calls add later stages in call order. Execute gives each stage a
 * QueueWorker cache sized by that stage's maximum. Every stage after the first reads from the
 * previous stage's cache through a BlockingPool. Each cache is told its own worker and the next
 * stage's worker as writers. After every worker has been started and joined, the first recorded
 * error is rethrown; otherwise the elapsed time is logged and the last cache's values are
 * returned. Abort records an error once and interrupts the workers.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
internal class PipelineRunner<T> : IDisposable where T : class {
    private volatile System.Boolean aborted;
    /// <summary>
    /// syncRoot is static, so it is shared by all runners with the same T. This means concurrent
    /// aborts in different runners of that type serialise on one lock.
    /// </summary>
    private static System.Object syncRoot = new System.Object ();
    private BoundedPool<T> firstStage;
    private System.Collections.Generic.List<WorkerHost<T>> workers;
    private readonly System.Collections.Generic.List<System.Exception> errors = new System.Collections.Generic.List<System.Exception> ();
    private System.Collections.Generic.List<BoundedPool<T>> stages = new System.Collections.Generic.List<BoundedPool<T>> ();
    public void SetFirstStage ( IGenericStore<T> store, System.Int32 minSize, System.Int32 maxSize ) {
        firstStage = new BoundedPool<T> ( store, minSize, maxSize );
    }

    public void AddStage ( ICollectionHolder<T> holder, System.Int32 minSize, System.Int32 maxSize ) {
        stages.Add ( new BoundedPool<T> ( holder, minSize, maxSize ) );
    }

    public System.Collections.Generic.IList<T> Execute () {
        if ( firstStage == null ) {
            throw new System.InvalidOperationException ( StringDecoder2.GetString( 1580923505 ) );
        }
        System.Collections.Generic.List<BoundedPool<T>> allStages = new System.Collections.Generic.List<BoundedPool<T>> ();
        allStages.Add ( firstStage );
        allStages.AddRange ( stages );
        System.Collections.Generic.List<BoundedCache<T>> caches = new System.Collections.Generic.List<BoundedCache<T>> ();
        foreach ( var stage in allStages ) {
            caches.Add ( new QueueWorker<T> ( stage.GetMaxSize (), this ) );
        }
        workers = new System.Collections.Generic.List<WorkerHost<T>> ();
        // Only the first stage reads directly from its store. Every later stage is fed from the
        // previous stage's cache.
        workers.Add ( new ManagedHandle<T> ( ( IGenericStore<T> )allStages [ 0 ].GetStore (), caches [ 0 ] ) );
        for ( System.Int32 index = 1; index < allStages.Count; index++ ) {
            workers.Add ( new PairedHandler<T> ( ( ICollectionHolder<T> )allStages [ index ].GetStore (), new BlockingPool<T> ( ( QueueWorker<T> )caches [ index - 1 ] ), caches [ index ] ) );
            // Cache index-1 gets the previous worker as its own writer and the current worker as
            // the next stage's flusher. This wiring needs workers[index] to exist, so it runs
            // after the Add.
            caches [ index - 1 ].SetWriters ( ( IReferenceStore<T> )workers [ index - 1 ], ( CacheFlusher<T> )workers [ index ] );
        }
        // The last cache has no next stage, so it receives null as its flusher.
        caches [ allStages.Count - 1 ].SetWriters ( ( IReferenceStore<T> )workers [ allStages.Count - 1 ], null );
        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch ();
        stopwatch.Start ();
        // Every worker is started before any is joined, so the stages run concurrently. Each stage
        // starts with its minimum size as the thread count.
        for ( System.Int32 index = 0; index < workers.Count; index++ ) {
            workers [ index ].StartThreads ( allStages [ index ].GetMinSize () );
        }
        for ( System.Int32 index = 0; index < workers.Count; index++ ) {
            workers [ index ].JoinThreads ();
        }
        // Errors are checked only after every worker has joined. Only the first error is thrown,
        // and the elapsed-time log is skipped in that case.
        if ( errors.Count > 0 ) {
            throw errors [ 0 ];
        }
        stopwatch.Stop ();
        System.String format = StringDecoder2.GetString( 1580923454 );
        System.TimeSpan elapsed = stopwatch.Elapsed;
        // The elapsed time is passed to the format as hours, minutes, seconds and milliseconds.
        System.Object[] parts = new System.Object[ ] { elapsed.Hours, elapsed.Minutes, elapsed.Seconds, elapsed.Milliseconds };
        TraceLog.WriteEntry ( System.String.Format ( format, parts ), this );
        return caches [ caches.Count - 1 ].GetValues ();
    }

    internal void Abort ( System.Exception error ) {
        TraceLog.WriteEntry ( StringDecoder2.GetString( 1580923611 ), this );
        while ( true ) {
            // The volatile flag lets a repeated call return without taking the lock. The flag is
            // checked again inside the lock, so only the first caller records its error.
            if ( aborted ) {
                return;
            }
            try {
                lock ( syncRoot ) {
                    if ( aborted ) {
                        break;
                    }
                    errors.Add ( error );
                    foreach ( var worker in workers ) {
                        var store = worker as IReferenceStore<T>;
                        if ( store != null ) {
                            // A worker whose flag is already set is skipped without being
                            // interrupted. Workers that are not IReferenceStore are always
                            // interrupted.
                            if ( store.GetFlagB () ) {
                                continue;
                            }
                            store.SetFlagB ( true );
                        }
                        worker.InterruptWaiting ();
                    }
                    // The flag is set only after every worker has been handled, so a later call
                    // still finds the complete error record.
                    aborted = true;
                    break;
                }
            }
            catch ( System.Threading.ThreadInterruptedException ) {
            }
        }
    }

    public void Dispose () {
        // If Execute never ran, there are no workers to dispose.
        if ( workers == null ) {
            return;
        }
        foreach ( var worker in workers ) {
            worker.DisposeSource ();
        }
    }
}
#pragma warning restore
