/// <summary>
/// A PairBase holding two ints; CreateResult packs them with four inherited values and a fixed 1
/// into a new PairResult.
/// </summary>
internal sealed class IntPair : PairBase
{
    private int firstValue;
    private int secondValue;

    public int GetFirstValue()
    {
        return firstValue;
    }

    public int GetSecondValue()
    {
        return secondValue;
    }

    public PairResult CreateResult()
    {
        var d = new PairResult(amqs, amqt, amqr, amqq, 1, firstValue, secondValue);
        return d;
    }

    public void SetFirstValue(int a)
    {
        firstValue = a;
    }

    public void SetSecondValue(int a)
    {
        secondValue = a;
    }
}
