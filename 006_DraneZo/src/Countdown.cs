/// <summary>
/// Counts down from a starting value: Decrement lowers it by one and returns the new value, so
/// Countdown(2) yields 1, then 0, then 0 on every later call.
/// </summary>
internal sealed class Countdown {
    private int remaining;
    public Countdown(int count) {
        remaining = count;
    }
    public int GetRemaining() => remaining;
    public int Decrement() {
        if (remaining > 0) {
            int result = (remaining = remaining - 1);
            return result;
        }
        return 0;
    }
}
