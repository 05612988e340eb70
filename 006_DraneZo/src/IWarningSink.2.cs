/// <summary>
/// Diagnostic sink for callbacks that each carry a sender. It receives pairs of fkf warnings,
/// errors with exceptions, character warnings, plain warnings and info messages.
/// </summary>
internal interface IWarningSink
{
    void OnWarningPair(object sender, fkf first, fkf second);
    void OnError(object sender, string? message, System.Exception exception);
    void OnWarningChar(object sender, char character, string? message);
    void OnWarning(object sender, string? message);
    void OnInfo(object sender, string? message);
}
