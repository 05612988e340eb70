/*
 * Exception carrying an integer status code beside its message. The code is set at construction
 * and can be replaced through SetCode.
 */
using System;

internal sealed class ValidationException3 : Exception
{
    int statusCode;

    public ValidationException3(int statuscode, string message)
        : base(message)
    {
        statusCode = statuscode;
    }

    public int GetCode()
    {
        return statusCode;
    }
    public void SetCode(int statusCode)
    {
        this.statusCode = statusCode;
    }
}
