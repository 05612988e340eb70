/// <summary>
/// Turns phase start and end notices into progress callbacks for a job of maxValue phases, each
/// phase worth 100/maxValue percent. Notices arrive through the DocumentOwner method and go to
/// HandleProgress. HandleProgress emits phase counts and a percentage through Notify and advances
/// the phase only on phase_end. Subscribers are added and removed with lock-free compare-and-swap
/// loops on the two delegate fields.
/// </summary>
internal sealed class ProgressReporter : DocumentOwner
{
    /// <summary>
    /// A starting phase reports 78 percent of its share as already done.
    /// </summary>
    private const decimal CheckRatio = 0.78m;

    private readonly decimal delta_percent = 0;
    private readonly decimal _check;
    private readonly int _maxValue;
    private ProgressNotifier.StateChangedHandler _progressEvent;
    private ProgressHandler _progressPageEvent;
    /// <summary>
    /// Last percentage sent, so a repeated equal percentage is skipped; -1 lets the first one
    /// through.
    /// </summary>
    private int _prevProgress = -1;
    private int _phase = 1;

    internal ProgressReporter(int maxValue, ProgressNotifier.StateChangedHandler progressEvent)
    {
        // Checked before the division below, so a zero count never reaches it.
        if (maxValue <= 0)
        {
            throw new System.ApplicationException(StringDecoder2.GetString(1580217946));
        }

        _maxValue = maxValue;

        AddProgressCallback(progressEvent);

        delta_percent = 100m / _maxValue;

        _check = CheckRatio * delta_percent;
    }

    protected internal void AddProgressCallback(ProgressNotifier.StateChangedHandler progressEvent)
    {
        ProgressNotifier.StateChangedHandler event_next;

        ProgressNotifier.StateChangedHandler event_holder = _progressEvent;
        // Retries when another thread replaced the delegate between the read and the exchange, so
        // no concurrent add or remove is lost.
        do
        {
            event_next = event_holder;
            var event_new = (ProgressNotifier.StateChangedHandler)System.Delegate.Combine(event_next, progressEvent);
            event_holder = System.Threading.Interlocked.CompareExchange(ref _progressEvent, event_new, event_next);

        } while (event_holder != event_next);
    }

    protected internal void RemoveProgressCallback(ProgressNotifier.StateChangedHandler processEvent)
    {
        ProgressNotifier.StateChangedHandler event_next;

        ProgressNotifier.StateChangedHandler event_holder = _progressEvent;
        do
        {
            event_next = event_holder;
            var event_new = (ProgressNotifier.StateChangedHandler)System.Delegate.Remove(event_next, processEvent);
            event_holder = System.Threading.Interlocked.CompareExchange(ref _progressEvent, event_new, event_next);
        } while (event_holder != event_next);
    }

    internal void AddCompletedCallback(ProgressHandler progressPageEvent)
    {
        ProgressHandler event_next;

        ProgressHandler event_holder = _progressPageEvent;
        do
        {
            event_next = event_holder;
            var event_new = (ProgressHandler)System.Delegate.Combine(event_next, progressPageEvent);
            event_holder = System.Threading.Interlocked.CompareExchange(ref _progressPageEvent, event_new, event_next);
        } while (event_holder != event_next);
    }

    internal void RemoveCompletedCallback(ProgressHandler progressPageEvent)
    {
        ProgressHandler event_next;

        ProgressHandler event_holder = _progressPageEvent;
        do
        {
            event_next = event_holder;
            var event_new = (ProgressHandler)System.Delegate.Remove(event_next, progressPageEvent);
            event_holder = System.Threading.Interlocked.CompareExchange(ref _progressPageEvent, event_new, event_next);
        } while (event_holder != event_next);
    }

    void DocumentOwner.__n3b9d9dbc378d622660aa6eff(Range progressArgs)
    {
        HandleProgress(progressArgs);
    }

    private void HandleProgress(Range progressArgs)
    {
        // Example with maxValue 4: the share is 25 and _check is 19.5. Phase 1 start reports
        // Round(19.5) = 20 and its end 25, while phase 2 start reports Round(44.5) = 44, since
        // decimal Math.Round rounds midpoints to even.
        decimal prevPercent = (_phase - 1) * delta_percent;

        // Kinds other than phase_start and phase_end are ignored.
        switch (progressArgs.GetKind())
        {
            case Range.RangeKind.phase_start:
                {
                    int phase_check = (int)System.Math.Round(prevPercent + _check);
                    Notify(jbk.event_start, _phase, _maxValue);
                    Notify(jbk.event_progress, phase_check, 100);
                    break;
                }
            case Range.RangeKind.phase_end:
                {
                    int phase_percent = (int)System.Math.Round(prevPercent + delta_percent);
                    Notify(jbk.event_end, _phase, _maxValue);
                    Notify(jbk.event_progress, phase_percent, 100);
                    _phase++;
                    break;
                }
        }
    }

    private void Notify(jbk type, int value, int maxValue)
    {
        // Copied to a local so a concurrent removal cannot null it between the check and the call.
        var progressEvent = _progressEvent;
        if (progressEvent != null)
        {
            // Only percentage events are de-duplicated; start and end events always go out.
            if (type == jbk.event_progress)
            {
                if (_prevProgress == value)
                    return;
                _prevProgress = value;
            }

            var event_args = new SpanInfo();

            event_args.bown = type;

            event_args.bowo = value;
            event_args.bowp = maxValue;

            progressEvent(event_args);
        }

        var progressPageEvent = _progressPageEvent;
        // The page callback fires only on phase start, with the phase number, and does not depend
        // on the main callback being set.
        if (type == jbk.event_start && progressPageEvent != null)
        {
            var val = value;
            progressPageEvent(val);
        }
    }

    internal delegate void ProgressHandler(int page);
}
