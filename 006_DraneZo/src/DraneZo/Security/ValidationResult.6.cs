namespace DraneZo.Security;

/// <summary>
/// Represents the result of the revocation validation.
/// </summary>
public sealed class ValidationResult
{
    private ValidationStatus status;

    private string message;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.Security.ValidationResult" /> class.
    /// </summary>
    internal ValidationResult()
    {
        // Message starts as an empty string rather than null.
        SetStatus(ValidationStatus.Undefined);
        SetMessage(string.Empty);
    }

    /// <summary>
    /// Gets the validation result.
    /// </summary>
    public ValidationStatus Status => status;

    internal void SetStatus(ValidationStatus value)
    {
        status = value;
    }

    /// <summary>
    /// Gets the validation result message.
    /// </summary>
    public string Message => message;

    internal void SetMessage(string value)
    {
        message = value;
    }
}
