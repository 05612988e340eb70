using System;
using System.Text;
using DraneZo.Sanitization;

// ReSharper disable once CheckNamespace
namespace DraneZo.Security;

/// <summary>
/// Signature verification result.
/// </summary>
public sealed class VerificationResult
{
    private readonly VerificationState _state;
    private readonly bool _isCompromised;
    private readonly string _message;
    private readonly Exception _exception;

    private VerificationResult(VerificationState state, string message, bool isCompromised,
        Exception verificationException = null)
    {
        _state = state;
        _message = message;
        _isCompromised = isCompromised;
        _exception = verificationException;
    }

    /// <summary>
    /// A valid result carries an empty message, no exception and no compromised flag.
    /// </summary>
    internal static VerificationResult CreateValid()
    {
        return new VerificationResult(VerificationState.Valid, string.Empty, false);
    }

    /// <summary>
    /// An invalid result carries a message but never an exception and is never marked compromised.
    /// </summary>
    internal static VerificationResult CreateInvalid(string message)
    {
        return new VerificationResult(VerificationState.Invalid, message, false);
    }

    internal static VerificationResult CreateUndefined(string message, Exception exception)
    {
        // The result is marked compromised only when the exception is a SanitizationException.
        var isCompromised = exception != null && exception is SanitizationException;

        var messageBuilder = new StringBuilder(message);
        // The given text and the exception message are joined by a newline, which is left out when
        // the text is empty. For example, "Skipped" with an exception message "Bad range" gives
        // "Skipped\nBad range".
        if (message != string.Empty && exception != null)
        {
            messageBuilder.Append('\n');
        }
        if (exception != null)
        {
            messageBuilder.Append(exception.Message);
        }
        
        return new VerificationResult(VerificationState.Undefined, messageBuilder.ToString(), 
            isCompromised, exception);
    }
    
    /// <summary>
    /// Stores verification handling state. If State equals to Undefined, <see cref="Message"/> property contains description of the reason why
    /// operation was skipped.
    /// </summary>
    public VerificationState State
    {
        get { return _state; }
    }

    /// <summary>
    /// Indicates whether the signature is compromised.
    /// </summary>
    public bool IsCompromised
    {
        get { return _isCompromised; }
    }

    /// <summary>
    /// Detailed message of the verification result.
    /// </summary>
    public string Message
    {
        get { return _message; }
    }

    /// <summary>
    /// Exception details.
    /// </summary>
    public Exception  VerificationException
    {
        get { return _exception; }
    }
}
