/*
 * Holds one error report as a code string, an HTTP status code and a description, each behind a
 * plain read-write property with no validation, so unset values stay null or zero.
 */
using System.Net;

internal sealed class ErrorInfo4
{
    #region Fields
    private string code;
    private HttpStatusCode httpStatusCode;
    private string description;
    #endregion

    #region Properties
    public string Code
    {
        get
        {
            return code;
        }
        set
        {
            code = value;
        }
    }

    public HttpStatusCode HttpStatusCode
    {
        get
        {
            return httpStatusCode;
        }
        set
        {
            httpStatusCode = value;
        }
    }

    public string Description
    {
        get
        {
            return description;
        }
        set
        {
            description = value;
        }
    }
    #endregion
}
