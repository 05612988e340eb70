/*
 * Create builds an error report with code ResourceLoadFailed, a message, a CipherHeader context
 * and the exception that caused it. GetMessage returns the context's text, not the message passed
 * to Create.
 */
using System;

internal sealed class ErrorReport2 : ErrorBase
{
    private Exception innerException;

    internal static ErrorReport2 Create(string message, CipherHeader context, Exception innerException)
    {
        ErrorReport2 report = new ErrorReport2();
        report.SetCode(ErrorCode3.ResourceLoadFailed);
        report.SetMessage(message);
        report.SetContext(context);
        report.innerException = innerException;
        return report;
    }

    public Exception GetInnerException()
    {
        return this.innerException;
    }

    public string GetMessage()
    {
        return this.GetContext().GetText();
    }
}
