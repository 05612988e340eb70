internal interface INumericParser
{
    /// <summary>
    /// What happens with text that is not a number is up to the implementation.
    /// </summary>
    double ParseDouble(string text);
}
