/// <summary>
/// Sixteen int fields, Left0 to Left15, stored inline rather than in an array. Assignment copies
/// all sixteen, and each slot is reached by name, not by index.
/// </summary>
internal struct GridMetrics
{
    public int Left0;
    public int Left1;
    public int Left2;
    public int Left3;
    public int Left4;
    public int Left5;
    public int Left6;
    public int Left7;
    public int Left8;
    public int Left9;
    public int Left10;
    public int Left11;
    public int Left12;
    public int Left13;
    public int Left14;
    public int Left15;
}
