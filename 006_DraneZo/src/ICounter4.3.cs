/// <summary>
/// Counter contract whose Add takes an amount and returns an int, alongside position, capacity and
/// step setters and read-only totals.
/// </summary>
internal interface ICounter4
{
    void Reset();
    int Add(int amount);
    int Count();
    int Limit();
    void Position(int value);
    void Position();
    void Capacity(int value);
    void Step(int value);
    int Total();
    string Label();
}
