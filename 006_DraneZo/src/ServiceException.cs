/*
 * Exception that carries a service error code, HTTP status and description next to its message,
 * filled from an error object or from separate values.
 */
using System;
using System.Net;

/// <summary>
/// Represents errors returned by the service.
/// </summary>
internal sealed class ServiceException : Exception
{
    private string code;
    private HttpStatusCode httpStatusCode;
    private string description;

    public ServiceException(string message,ErrorInfo3 error)
        : base(message)
    {
        Code = error.Code;
        HttpStatusCode = error.HttpStatusCode;
        Description = error.Description;

    }

    public ServiceException(string message, string errorCode, HttpStatusCode statusCode, string errorMessage) 
        : base(message)
    {
        Code = errorCode;
        HttpStatusCode = statusCode;
        // The description is kept as given only when it contains a fixed marker text; otherwise,
        // including for null or empty input, a fixed prefix is put in front of it.
        Description = !String.IsNullOrEmpty(errorMessage) && errorMessage.Contains(StringDecoder2.GetString(1579551552)) ? errorMessage : StringDecoder2.GetString(1579551593) + errorMessage;
    }

    public string Code { get => code; set => code = value; }
    public HttpStatusCode HttpStatusCode { get => httpStatusCode; set => httpStatusCode = value; }
    public string Description { get => description; set => description = value; }
}
