/*
 * Cancels a CancellationTokenSource once after a delay, keeping one timer per source in a
 * ConditionalWeakTable so that calling again for the same source reschedules its existing timer
 * instead of starting a second one. The table holds the timer only as long as the source is alive.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

internal static class CancellationTokenSourceExtensions
{
    private static ConditionalWeakTable<CancellationTokenSource, Timer> timers = new ConditionalWeakTable<CancellationTokenSource, Timer>();

    public static void CancelAfter(this CancellationTokenSource source, TimeSpan delay)
    {
        Timer existing;
        if (timers.TryGetValue(source, out existing))
        {
            // A period of -1 milliseconds disables repeating, so the rescheduled timer fires at
            // most once.
            existing.Change(delay, TimeSpan.FromMilliseconds(-1d));
            return;
        }
        CancelAfterState state = new CancelAfterState();
        state.Source = source;
        Timer timer = new Timer(new TimerCallback(state.OnTimer), null, delay, TimeSpan.FromMilliseconds(-1d));
        // Add rejects duplicate keys, so a source already in the table is rescheduled above instead.
        timers.Add(state.Source, timer);
    }

    private sealed class CancelAfterState
    {
        public CancellationTokenSource Source;

        internal void OnTimer(object state)
        {
            // Runs on a thread-pool thread when the timer fires.
            Source.Cancel();
        }
    }
}
