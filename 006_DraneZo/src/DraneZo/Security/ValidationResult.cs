// ReSharper disable once CheckNamespace
namespace DraneZo.Security;

/// <summary>
/// Represents references to the results of signature validation.
/// </summary>
public sealed class ValidationResult
{
    /// <summary>
    /// The status starts as Undefined and the message as an empty string, never null, until they
    /// are set.
    /// </summary>
    internal ValidationResult()
    {
        SetStatus(ValidationStatus.Undefined);
        SetMessage(string.Empty);
    }

    /// <summary>
    /// Result of signed document validation as a <see cref="ValidationStatus"/> type.
    /// </summary>
    public ValidationStatus Status
    {
        get;
        private set;
    }

    internal void SetStatus(ValidationStatus status)
    {
        Status = status;
    }

    /// <summary>
    /// Contains information about errors occured during verification.
    /// </summary>
    public string Message
    {
        get;
        private set;
    }

    internal void SetMessage(string message)
    {
        Message = message;
    }
}
