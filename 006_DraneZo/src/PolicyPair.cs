/// <summary>
/// Holds two mpw values fixed at construction and returns them unchanged through its two getters.
/// </summary>
internal sealed class PolicyPair
{
    mpw first;
    mpw second;

    public PolicyPair(mpw first, mpw second)
    {
        this.first = first;
        this.second = second;
    }

    public mpw GetFirst() => 
        this.first;

    public mpw GetSecond() => 
        this.second;
}
