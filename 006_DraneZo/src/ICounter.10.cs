/// <summary>
/// Counter that reports its count and whose Increment takes an int amount and returns an int.
/// </summary>
interface ICounter
{
    int Count();
    int Increment(int p0);
}
