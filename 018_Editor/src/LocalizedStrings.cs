/// <summary>
/// Holds six separate string slots, each read and written only through its own internal get and set
/// pair. The public constructor assigns nothing, so every slot returns null until its setter runs.
/// Setters overwrite without checks and accept null, and no slot depends on another, so callers may
/// fill them in any order.
/// </summary>
internal sealed class LocalizedStrings
{
    private string firstText;
    private string secondText;
    private string thirdText;
    private string fourthText;
    private string fifthText;
    private string sixthText;
    public LocalizedStrings()
    {
    }
    internal string GetFirstText()
    {
        return firstText;
    }
    internal void SetFirstText(string value)
    {
        firstText = value;
    }
    internal string GetSecondText()
    {
        return secondText;
    }
    internal void SetSecondText(string value)
    {
        secondText = value;
    }
    internal string GetThirdText()
    {
        return thirdText;
    }
    internal void SetThirdText(string value)
    {
        thirdText = value;
    }
    internal string GetFourthText()
    {
        return fourthText;
    }
    internal void SetFourthText(string value)
    {
        fourthText = value;
    }
    internal string GetFifthText()
    {
        return fifthText;
    }
    internal void SetFifthText(string value)
    {
        fifthText = value;
    }
    internal string GetSixthText()
    {
        return sixthText;
    }
    internal void SetSixthText(string value)
    {
        sixthText = value;
    }
}
