internal sealed partial class ChoiceOption
{
    public static ChoiceOption FirstChoice = new ChoiceOption(ConversionResultStatusCode.OK);
    public static ChoiceOption SecondChoice = new ChoiceOption(ConversionResultStatusCode.Failed);
    public static ChoiceOption ThirdChoice = new ChoiceOption(ConversionResultStatusCode.Cancelled);
    public static ChoiceOption FourthChoice = new ChoiceOption(ConversionResultStatusCode.Unknown);

    private ConversionResultStatusCode status;

    /// <summary>
    /// Private, so only code inside this class can create instances; callers reuse the four shared
    /// static options instead.
    /// </summary>
    private ChoiceOption(ConversionResultStatusCode code)
    {
        SetStatus(code);
    }
}
