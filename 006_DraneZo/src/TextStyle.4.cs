/// <summary>
/// Mutable struct of five string slots named ValueOne through ValueFive.
/// </summary>
internal struct TextStyle
{
    public string ValueOne;

    public string ValueTwo;

    public string ValueThree;

    public string ValueFour;

    public string ValueFive;
}
