/// <summary>
/// Declared as an interface despite its name. It returns long and int arrays, three object slots
/// and a root, adds decimal amounts and long values through overloads with an optional bool, and
/// has Take methods that return a decimal and a long.
/// </summary>
internal interface ObjectBase
{
    long[] GetOffsets();
    long[] GetLengths();
    int[] GetGenerations();
    long[] GetPositions();
    object GetFirst();
    object GetSecond();
    object GetThird();
    long[] GetSizes();
    object GetRoot();
    void AddAmount(decimal p0);
    void AddValue(long p0);
    void AddValue(long p0, bool p1);
    void AddAmount(decimal p0, bool p1);
    decimal TakeAmount();
    long TakeValue();
}
