/*
 * An application exception that carries an integer error code beside its message. The code can be
 * read and also changed after the exception is built.
 */
using System;

internal sealed class ParseException2 : System.ApplicationException
{
    private int errorCode;

    public ParseException2(int code, string innererrormessage)
        : base(innererrormessage)
    {
        this.errorCode = code;
    }

    public int GetErrorCode()
    {
        return this.errorCode;
    }

    public void SetErrorCode(int value)
    {
        this.errorCode = value;
    }
}
