/*
 * Carries an error's code, HTTP status and description as freely settable properties with no
 * checks; an unset status is the enum's default value 0, and unset strings are null.
 */
using System.Net;

internal sealed class ErrorResponse
{
    public string Code
    {
        get
        {
            return this.code;
        }
        set
        {
            this.code = value;
        }
    }
    public HttpStatusCode HttpStatusCode
    {
        get
        {
            return this.httpStatusCode;
        }
        set
        {
            this.httpStatusCode = value;
        }
    }
    public string Description
    {
        get
        {
            return this.description;
        }
        set
        {
            this.description = value;
        }
    }


    private string code;


    private HttpStatusCode httpStatusCode;


    private string description;
}
