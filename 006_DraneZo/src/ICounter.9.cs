/// <summary>
/// A string matcher that also carries a count it can raise and lower.
/// </summary>
interface ICounter : IStringMatcher {
    int GetCount();

    void Increment();

    void Decrement();
}
