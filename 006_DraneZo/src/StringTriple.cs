/// <summary>
/// Holds three independent strings, each with a getter and a setter and no validation; each value
/// starts null and each setter simply replaces it.
/// </summary>
internal sealed class StringTriple
{
    private string firstValue;

    private string secondValue;

    private string thirdValue;

    public string GetFirstValue()
    {
        return firstValue;
    }

    public void SetFirstValue(string value)
    {
        firstValue = value;
    }

    public string GetSecondValue()
    {
        return secondValue;
    }

    public void SetSecondValue(string value)
    {
        secondValue = value;
    }

    public string GetThirdValue()
    {
        return thirdValue;
    }

    public void SetThirdValue(string value)
    {
        thirdValue = value;
    }
}
