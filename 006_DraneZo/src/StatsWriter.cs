/// <summary>
/// Derives a chain of timing values from elapsed ticks, stores them on the encoder state and writes
/// them as tagged records. Each setter reads the value set just before it, so the order fixes the
/// chain. The deadline follows the last tick count and the minimum follows the deadline. The
/// baseline follows the minimum, or is 0 when there is no current source.
/// </summary>
internal sealed class StatsWriter : RecordWriterBase
{
    protected override void WriteState(EncoderState state, long startTicks)
    {
        long now = TickClock.GetTicks();
        long elapsed = now - startTicks;
        long lastTicks = TimingSettings.StartOffset + elapsed + TimingSettings.EndOffset + 100L;
        state.SetLastTicks(lastTicks);
        state.SetDeadlineTicks(state.GetLastTicks() + TimingSettings.DeadlineOffset);
        state.SetMinValue(state.GetDeadlineTicks() + TimingSettings.MinOffset);
        if (TimingSettings.Source.GetCurrent() != null)
        {
            state.SetBaseline(state.GetMinValue() + TimingSettings.BaselineOffset);
        }
        else
        {
            state.SetBaseline(0L);
        }
        state.SetMaxValue(TimingSettings.MaxTicks);
        // Tags 16, 15 and 17 are written only when their value is not the default. Max and
        // baseline are always written together as ints under tag 18, truncated by the casts.
        if (state.GetLastTicks() != 0L)
        {
            WriteLongValue(state.GetLastTicks(), 16, false);
        }
        if (state.GetDeadlineTicks() != 0L)
        {
            WriteLongValue(state.GetDeadlineTicks(), 15, false);
        }
        if (state.GetMinValue() != -9223372036854775808L)
        {
            WriteLongValue(state.GetMinValue(), 17, false);
        }
        WriteIntValues(new int[]
        {
            (int)state.GetMaxValue(),
            (int)state.GetBaseline()
        }, 18, false);
    }
}
