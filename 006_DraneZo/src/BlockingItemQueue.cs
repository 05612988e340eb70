/*
 * Hands out items one at a time, each paired with a running sequence number, and blocks the
 * calling thread on a gate obtained from the source factory when nothing is ready. The pair (-1,
 * null) is returned once gysl reports true with no items left. A thread interrupt at any wait
 * point is logged and turns into a fresh pass of the loop instead of escaping to the caller.
 */
using System.Collections.Generic;

internal sealed class BlockingItemQueue<T> : IndexedPageQueue<T> where T : class {
    public BlockingItemQueue(SourceFactory<T> a) : base(a) {
        gate = a.gfun();
    }

    public override System.Collections.Generic.KeyValuePair<int, T>
        TakeNext() {
        while (true) {
            try {
                // Taking the lock makes the count check, the counter increment and the fetch one
                // step for competing takers.
                lock (syncRoot) {
                    if (gysg() > 0) {
                        // Pre-increment, so the first item taken gets 1 and the second gets 2; a
                        // real item never carries the -1 end marker.
                        int b = ++counter;
                        return new System.Collections.Generic.KeyValuePair<int, T>(b, gysf());
                    }

                    if (gysl())
                        return new System.Collections.Generic.KeyValuePair<int, T>(-1,
                            default(T));
                }
            } catch (System.Threading.ThreadInterruptedException) {
                TraceLog.Write(
                    StringTable5.Lookup(-844418859),
                    this);
                continue;
            }

            try {
                // Waits outside the lock, so other takers are not held out while this thread is
                // blocked.
                gate.bkjd();
            } catch (System.Threading.ThreadInterruptedException) {
                TraceLog.Write(
                    StringTable5.Lookup(-844418859),
                    this);
                continue;
            }

            if (gysg() > 0)
                gate.bkje();
            else if (gysk()) {
                gate.bkje();
                gysh();
            } else {
                gate.bkje();
                gysh();
                TraceLog.Write(
                    StringTable5.Lookup(-844418829),
                    this);
                try {
                    // A timeout of -1 sleeps forever; only an interrupt ends it, after which the
                    // loop checks the queue again.
                    System.Threading.Thread.Sleep(-1);
                } catch (System.Threading.ThreadInterruptedException) {
                    TraceLog.Write(
                        StringTable5.Lookup(-844418859),
                        this);
                }
            }
        }
    }

    private readonly Gate gate;
    private volatile int counter;
    private object syncRoot = new object();
}
