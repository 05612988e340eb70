internal partial class KeywordOperator : StyledElement2
{
    /// <summary>
    /// Stores the given int in alka and, when written, emits a fixed token ahead of the base
    /// output.
    /// </summary>
    internal KeywordOperator(int value)
        : this()
    {
        alka = value;
    }

    internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
    {
        writer.cgwc(StringDecoder2.GetString(1580719636));
        base.__nedb8f75d360c8feb0eb887e6(writer);
    }

}
