using System;

/// <summary>
/// Represents a class that describes the error message with fault code.
/// </summary>
sealed internal class CodedException : Exception
{
    /// <summary>
    /// Defines fault code.
    /// </summary>
    int _code;

    /// <summary>
    /// Initializes a new instance of the <see cref="CodedException" /> class.
    /// </summary>
    public CodedException()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CodedException" /> class with a specified error message.
    /// </summary>
    /// <param name="message">A message that describes the error.</param>
    public CodedException(string message)
        : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CodedException" /> class with a fault code and a specified error message.
    /// </summary>
    /// <param name="code">The fault code.</param>
    /// <param name="message">A message that describes the error.</param>
    public CodedException(int code, string message)
        : base(message)
    {
        // Only this constructor sets a code; the other two leave it 0 until SetErrorCode is
        // called.
        _code = code;
    }

    /// <summary>
    /// Gets the fault code associate with exception.
    /// </summary>
    public int GetErrorCode()
    {
        // Returns 0 unless a code came through the constructor or SetErrorCode.
        return _code;
    }

    /// <summary>
    /// Sets a fault code associate with exception.
    /// </summary>
    /// <param name="value">The fault code.</param>
    public void SetErrorCode(int value)
    {
        // Overwrites any code given to the constructor.
        _code = value;
    }
}
