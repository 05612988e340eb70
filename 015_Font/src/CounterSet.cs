/// <summary>
/// Keeps three separate integer tallies that callers grow with the AddTo methods, read back with
/// the matching getters and zero one at a time with the Reset methods; Rotate zeroes all three
/// together rather than moving values between them.
/// </summary>
internal sealed class CounterSet {
    private int first;

    private int second;

    private int third;

    public int GetFirst() {
        return first;
    }

    public int GetSecond() {
        return second;
    }

    public int GetThird() {
        return third;
    }

    public void Rotate() {
        third = 0;
        second = 0;
        first = 0;
    }

    public void AddToFirst(int value) {
        first += value;
    }

    public void AddToSecond(int value) {
        second += value;
    }

    public void AddToThird(int value) {
        third += value;
    }

    public void ResetFirst() {
        first = 0;
    }

    public void ResetSecond() {
        second = 0;
    }

    public void ResetThird() {
        third = 0;
    }
}
