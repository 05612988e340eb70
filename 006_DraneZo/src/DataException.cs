/*
 * Exception that carries a caller-supplied text; Message returns that text, or null when none was
 * given.
 */
using System;

internal class DataException : Exception
{
    public string Text;
    public DataException(string cause)
    {
        this.Text = cause;
    }

    public override string Message
    {
        get
        {
            if (this.Text != null)
            {
                return this.Text;
            }
            return null;
        }
    }
}
