using System;

/// <summary>
/// Exception which carries an error code.
/// </summary>
internal sealed class ErrorCodeException : ApplicationException
{
    #region 'Private Fields'

    /// <summary>
    /// Zero when a constructor without a code is used.
    /// </summary>
    int errorCode;

    #endregion

    #region 'Constructors'

    /// <summary>
    /// Initializes a new instance of the <see cref = "ErrorCodeException" />
    /// class.
    /// </summary>
    public ErrorCodeException() : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref = "ErrorCodeException" />
    /// class with a specified error message.
    /// </summary>
    /// <param name = "message">
    /// A message that describes the error.
    /// </param>
    public ErrorCodeException(string message) : base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref = "ErrorCodeException" />
    /// class with a specified error code and a specified error message.
    /// </summary>
    /// <param name = "errorCode">
    /// The code of the error.
    /// </param>
    ///
    /// <param name = "message">
    /// A message that describes the error.
    /// </param>
    public ErrorCodeException(int errorCode , string message) : base(message)
    {
        this.errorCode = errorCode;
    }

    #endregion

    #region 'Public Instance Methods'

    /// <summary>
    /// Gets the code of the error.
    /// </summary>
    public int GetErrorCode()
    {
        return this.errorCode;
    }

    /// <summary>
    /// Sets the code of the error.
    /// </summary>
    public void SetErrorCode(int value)
    {
        this.errorCode = value;
    }

    #endregion
}
