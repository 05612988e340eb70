/*
 * An exception that carries an integer code next to its message; the code can be read and replaced
 * after construction.
 */
using System;
internal sealed class CodedException : System.Exception
{
    private int code;
    public CodedException(int code, string message) : base(message)
    {
        this.code = code;
    }
    public int GetCode()
    {
        return code;
    }
    public void SetCode(int value)
    {
        code = value;
    }
}
