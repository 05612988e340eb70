internal sealed partial class ResultToken : FillStyle4
{
    /// <summary>
    /// Uses the table reader's fhsc result when the context's clig value is non-default, otherwise
    /// the classic reader's bhja result.
    /// </summary>
    public static ResultToken Create(ReaderStream validationArguments)
    {
        if (validationArguments.GetContext().clig() != default)
        {
            return new ResultToken(validationArguments.CreateTableReader().fhsc());
        }
        return new ResultToken(validationArguments.CreateClassicReader().bhja());
    }
}
