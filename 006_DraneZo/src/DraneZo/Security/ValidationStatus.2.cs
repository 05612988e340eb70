namespace DraneZo.Security;

/// <summary>
/// Specifies the result validation status.
/// </summary>
public enum ValidationStatus
{
    /// <summary>
    /// The result is undefined.
    /// </summary>
    Undefined,
    /// <summary>
    /// Successful validation.
    /// </summary>
    Success,
    /// <summary>
    /// Validation failed.
    /// </summary>
    Failed
}
