/*
 * Sorts validation messages into errors and warnings and marks the result as valid only when there
 * are no errors. The constructor does the sorting and fills the arrays that the getters return.
 * Empty builds a valid result with no messages.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Provides file validation results.
/// </summary>
internal sealed class ValidationResult
{
    private ErrorMessage[] _errors;
    private ValidationWarning[] _warnings;
    private bool _isValid;

    public ValidationResult(NamedValue[] results)
    {
        // Passes results to ArgumentGuard.ThrowIfNull before it is used.
        ArgumentGuard.ThrowIfNull((object) results, StringTable.GetTagName(-510154426));

        var errors = new List<ErrorMessage>();
        var warnings = new List<ValidationWarning>();
        foreach (var validationResult in results)
        {
            // Each message goes to the list for its severity. Any severity other than Error or
            // Warning throws InvalidOperationException, with the unknown kind appended to the
            // message.
            switch (validationResult.Kind())
            {
                case MessageSeverity.Error:
                    errors.Add(validationResult as ErrorMessage);
                    break;
                case MessageSeverity.Warning:
                    warnings.Add(validationResult as ValidationWarning);
                    break;
                default:
                    throw new InvalidOperationException(StringTable.GetTagName(-510154414) + validationResult.Kind().ToString());
            }
        }
        SetErrors(errors.ToArray());
        SetWarnings(warnings.ToArray());
        // Warnings do not count against validity, so a result that holds only warnings is still
        // valid.
        SetIsValid(GetErrors().Length == 0);
    }

    /// <summary>
    /// Gets list of validation errors.
    /// </summary>
    public ErrorMessage[] GetErrors()
    {
        return _errors;
    }

    private void SetErrors(ErrorMessage[] value)
    {
        _errors = value;
    }

    /// <summary>
    /// Gets list of validation warnings.
    /// </summary>
    public ValidationWarning[] GetWarnings()
    {
        return _warnings;
    }

    private void SetWarnings(ValidationWarning[] value)
    {
        _warnings = value;
    }

    public bool GetIsValid()
    {
        return _isValid;
    }

    private void SetIsValid(bool value)
    {
        _isValid = value;
    }

    public static ValidationResult Empty()
    {
        // A zero-length input passes the guard and gives empty error and warning arrays, so the
        // result is valid.
        NamedValue[] results = new NamedValue[0];
        return new ValidationResult(results);
    }
}
