/*
 * Holds a failure's message, a fatal flag and a cause exception. A failure built from a message
 * gets a new Exception with the same text as its cause; one built from an exception copies that
 * exception's message and is never fatal.
 */
using Aspose;
using System;
using System.Runtime.CompilerServices;
using System.Resources;

internal class Failure2
{
    private bool fatal;
    private string message;
    private System.Exception cause;
    public Failure2(string a, bool b)
    {
        SetMessage(a);
        SetFatal(b);
        SetCause(new System.Exception(a));
    }
    public Failure2(System.Exception a)
    {
        SetCause(a);
        SetMessage(a.Message);
        SetFatal(false);
    }
    private Failure2()
    {
        SetMessage(string.Empty);
        SetFatal(true);
    }
    /// <summary>
    /// Shared instance with an empty message, the fatal flag set and no cause.
    /// </summary>
    public static readonly Failure2 Empty = new Failure2();
    internal bool CheckFatal()
    {
        return fatal;
    }
    protected void SetFatal(bool a)
    {
        fatal = a;
    }
    internal string GetMessage()
    {
        return message;
    }
    internal void SetMessage(string a)
    {
        message = a;
    }
    internal System.Exception GetCause()
    {
        return cause;
    }
    private void SetCause(System.Exception a)
    {
        cause = a;
    }
}
