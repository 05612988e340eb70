internal sealed partial class ChoiceOption
{
    /// <summary>
    /// Each field holds one shared instance per status code; the constructor is private, so code
    /// outside this class uses these fields instead of creating instances.
    /// </summary>
    public static ChoiceOption Ok = new ChoiceOption(ConversionResultStatusCode.OK);
    public static ChoiceOption Failed = new ChoiceOption(ConversionResultStatusCode.Failed);
    public static ChoiceOption Cancelled = new ChoiceOption(ConversionResultStatusCode.Cancelled);
    public static ChoiceOption Unknown = new ChoiceOption(ConversionResultStatusCode.Unknown);

    private ConversionResultStatusCode status;

    private ChoiceOption(ConversionResultStatusCode code)
    {
        // The constructor records the code through SetStatus, not by assigning the field directly.
        SetStatus(code);
    }
}
